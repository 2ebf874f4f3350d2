using UnityEngine;

/// <summary>
/// The level-up sign of a building: it shows the new level over the plot, rises and removes
/// itself.
/// </summary>
public class LevelUpObj : MonoBehaviour
{
	public TextMesh txtLevel;

	public void Init(Transform _point, int _level)
	{
		transform.position = _point.position;
		txtLevel.text = string.Format("{0}{1}", GameText.getInstance().GetOther(0), _level);

		float endY = transform.localPosition.y + 1.5f;
		transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, Vector3.one, 0.2f).setOnComplete(() =>
		{
			LeanTween.moveLocalY(gameObject, endY, 1f).setOnComplete(() =>
			{
				Destroy(gameObject);
			});
		});
	}
}
