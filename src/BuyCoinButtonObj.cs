/*
 * Draws a shop button for buying an amount of a resource. Init stores the order ID and resource
 * type, which click handlers read back through the getters. It also shows the type's icon, the
 * amount with a plus sign, and the price prefixed by a GameText label. PlayAnim slides the content
 * in from 20 units to the left after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class BuyCoinButtonObj : MonoBehaviour {

	[Header("Layer")]
	public Transform tranSelf;				//Transform
	public RectTransform tranChild;			//RectTransform

	[Header("UI")]
	public Button btnClick;					//Button
	public Image imgIcon;					//Image
	public MainFont txtCount;				//MainFont
	public MainFont txtDollar;				//MainFont

	[Header("State")]
	public ResourceType resType = ResourceType.Coins;
	/// <summary>
	/// Stays -1 until Init sets an order.
	/// </summary>
	public int orderID = -1;

	public void Init(int _ID, ResourceType _resType, ObscuredInt _count, string _dollar){
		orderID = _ID;
		resType = _resType;
		imgIcon.sprite = IconLoader.GetResourceTypeIcon ( _resType );
		txtCount.SetText(string.Format("+{0}", FormatUtils.FormatPickCoin((int)_count)));
		txtDollar.SetText( string.Format("{0}{1}", GameText.getInstance().GetOther(2), _dollar ) );
		// Native size is applied after the sprite swap, so each resource icon keeps its own
		// dimensions.
		imgIcon.SetNativeSize ();
	}

	public void PlayAnim(float _delay){
		LeanTween.pause (tranChild.gameObject);
		LeanTween.cancel (tranChild.gameObject);
		tranChild.anchoredPosition3D = new Vector3(-20, 0, 0);
		LeanTween.delayedCall (_delay, () => {
			// After _delay, x tweens from -20 to 0 in 0.1 s through MoveCanvasRenderer, and the
			// final callback snaps it exactly to zero.
			LeanTween.value(	tranChild.gameObject, MoveCanvasRenderer, -20.0f, 0.0f, 0.1f).setEase (LeanTweenType.easeOutQuad).setOnComplete( ()=>{
				tranChild.anchoredPosition3D = new Vector3(0, 0, 0);
			});
		});
	}
	public void MoveCanvasRenderer(float _val){
		tranChild.anchoredPosition3D = new Vector3(_val, 0, 0);
	}

	public ResourceType GetResourceType(){
		return resType;
	}
	public int GetOrderID(){
		return orderID;
	}
	public Button GetButton(){
		return btnClick;
	}
}
