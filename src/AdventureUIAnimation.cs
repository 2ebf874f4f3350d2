/*
 * Slides four HUD panels in together: one 1 s ease-out tween runs a value from 500 to 0, and
 * MoveCanvasRenderer applies it each update, vertically for the top bar and horizontally with
 * opposite signs for the others. Completion snaps all panels to zero, and Hold sets them to the
 * 500 offsets that Show starts from.
 */
using UnityEngine;




public class AdventureUIAnimation : MonoBehaviour
{
	public RectTransform tranTopBar;
	public RectTransform tranBottomLeftBar;
	public RectTransform tranTopHelpBox;
	public RectTransform tranTopLeftBtnList;

	public void Init()
	{
	}

	[ContextMenu("Show")]
	public void Show()
	{			
		LeanTween.value( tranTopBar.gameObject, MoveCanvasRenderer, 500, 0, 1f ).setEase( LeanTweenType.easeOutQuad ).setOnComplete( ()=>{
			tranTopBar.anchoredPosition3D = new Vector3( 0f, 0f, 0f );
			tranBottomLeftBar.anchoredPosition3D = new Vector3( 0f, 0f, 0f );
			tranTopHelpBox.anchoredPosition3D = new Vector3( 0f, 0f, 0f );
			tranTopLeftBtnList.anchoredPosition3D = new Vector3( 0f, 0f, 0f );
		});
	}

	public void MoveCanvasRenderer( float _val )
	{
		tranTopBar.anchoredPosition3D = new Vector3( 0, _val, 0 );
		tranBottomLeftBar.anchoredPosition3D = new Vector3( -1f * _val, 0, 0 );
		tranTopHelpBox.anchoredPosition3D = new Vector3( 1f * _val, 0, 0 );
		tranTopLeftBtnList.anchoredPosition3D = new Vector3( -1f * _val, 0, 0 );
	}

	[ContextMenu("Hold")]
	public void Hold()
	{		
		tranTopBar.anchoredPosition3D = new Vector3( 0f, 500f, 0f );
		tranBottomLeftBar.anchoredPosition3D = new Vector3( -500f, 0f, 0f );
		tranTopHelpBox.anchoredPosition3D = new Vector3( 500f, 0f, 0f );
		tranTopLeftBtnList.anchoredPosition3D = new Vector3( -500f, 0f, 0f );
	}
}
