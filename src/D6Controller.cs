using UnityEngine;

/// <summary>
/// Reads which face is up by testing which local axis points along world up.
/// </summary>
public class D6Controller : DiceController {
	public override int getDiceValue() {
		// this code reads the dice surface value by detecting the normalized
		// orientation relative to world space

		var dotFwd = System.Math.Round( Vector3.Dot(transform.forward, Vector3.up), 1);
		var dotRight = System.Math.Round( Vector3.Dot(transform.right, Vector3.up), 1);
		var dotUp = System.Math.Round( Vector3.Dot(transform.up, Vector3.up), 1);


		// check against all 6 possible orientations

		if (dotFwd == 1 && dotRight == 0 && dotUp == 0)
			return 1;
		
		if (dotFwd == 0 && dotRight == 0 && dotUp == -1)
			return 2;
		
		if (dotFwd == 0 && dotRight == 1 && dotUp == 0)
			return 3;

		if (dotFwd == 0 && dotRight == -1 && dotUp == 0)
			return 4;

		if (dotFwd == 0 && dotRight == 0 && dotUp == 1)
			return 5;

		if (dotFwd == -1 && dotRight == 0 && dotUp == 0)
			return 6;

		// we should never get here
		Debug.Log("D6 - unespected value - dotFwd: "+ dotFwd + ", dotRight: "+ dotRight + ", dotUp: "+ dotUp);
		// 0 means no face matched, for example when the die is balanced on an edge.
		return 0;
	}
}
