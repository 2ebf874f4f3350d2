using UnityEngine;

/// <summary>
/// The "-N" sign of goods taken from a plot: it pops up over the plot, rises and removes itself.
/// </summary>
public class SubObjItem : MonoBehaviour
{
	/// <summary>
	/// Seconds between two signs shown for one hand-in, so they appear one after another.
	/// </summary>
	public const float SUBOBJITEM_ANIMATION_TIME = 0.2f;

	public SpriteRenderer sprIcon;
	public TextMesh txtCount;

	public void Init(Transform _point, int _resType, long _count, bool _add, float _delay)
	{
		transform.position = _point.position;
		sprIcon.sprite = IconLoader.GetResourceTypeIcon(_resType);
		txtCount.text = string.Format(_add ? "+{0}" : "-{0}", _count);

		float endY = transform.localPosition.y + 1f;
		transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, Vector3.one, 0.2f).setDelay(_delay).setOnComplete(() =>
		{
			LeanTween.moveLocalY(gameObject, endY, 0.8f).setOnComplete(() =>
			{
				Destroy(gameObject);
			});
		});
	}
}
