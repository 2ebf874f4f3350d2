/*
 * Animates a cloud drifting off and then destroys its own GameObject once Delete is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cloud : MonoBehaviour
{
	public Transform tranSelf;
	public Transform tranMain;
	public Transform tranTopLeft;
	public Transform tranTopRight;
	public Transform tranDownLeft;
	public Transform tranDownRight;

	void Start()
	{

	}

	//========================================================================
	// 삭제
	public void Delete()
	{
		MoveDown();
	}
	
	public void MoveDown()
	{
		StartCoroutine(IEnumMoveDown());
	}
	/// <summary>
	/// Each step adds deltaTime times a fresh random factor from 1 to 10 to y and subtracts another
	/// from z, so the speed jitters. After more than one second of real time, unaffected by
	/// timeScale, the object is destroyed.
	/// </summary>
	IEnumerator IEnumMoveDown()
	{
		Vector3			iPoint = tranSelf.localPosition;
		float 			startTime	= 0;
		startTime = Time.realtimeSinceStartup;
		while(true)
		{
			iPoint = tranSelf.localPosition;
			iPoint.y += Time.deltaTime * UnityEngine.Random.Range(1f, 10f);
			iPoint.z -= Time.deltaTime * UnityEngine.Random.Range(1f, 10f);
			tranSelf.localPosition = iPoint;
			if((Time.realtimeSinceStartup - startTime) > 1)
			{
				break;
			}
			yield return new WaitForSeconds(0.03f);
		}

		Destroy(transform.gameObject);
		yield return null;
	}
}
