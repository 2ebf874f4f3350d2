using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward box in a FinishBox: the item's icon and the amount won.
/// </summary>
public class FinishBoxReward : MonoBehaviour
{
	public Image Icon;
	public Text Amount;

	public void Setup(Item.ItemType _type, int _amount)
	{
		Icon.sprite = IconLoader.GetItemIcon(_type);
		Amount.text = "x" + _amount;
	}
}
