/*
 * Four Inspector context-menu commands, each of which moves this object's Renderer to one
 * GameLayer.SortingLayers layer and resets its order within that layer to 0.
 */
using UnityEngine;

public class SetOrderLayer : MonoBehaviour
{
	void Start ()
	{
	}


	[ContextMenu("SetOrderLayer_BG")]	
	public void SetOrderLayer_BG ()
	{
		// Assumes a Renderer on this object. The enum member's name is used as the sorting layer
		// name, so it must match a layer defined in the project.
		Renderer _renderer = transform.GetComponent<Renderer> ();
		_renderer.sortingLayerName = GameLayer.SortingLayers.BG.ToString();
		_renderer.sortingOrder = 0;
	}	

	[ContextMenu("SetOrderLayer_Object2D")]	
	public void SetOrderLayer_Object2D ()
	{
		Renderer _renderer = transform.GetComponent<Renderer> ();
		_renderer.sortingLayerName = GameLayer.SortingLayers.Object2D.ToString();
		_renderer.sortingOrder = 0;
	}	

	[ContextMenu("SetOrderLayer_Default")]	
	public void SetOrderLayer_Default ()
	{
		Renderer _renderer = transform.GetComponent<Renderer> ();
		_renderer.sortingLayerName = GameLayer.SortingLayers.Default.ToString();
		_renderer.sortingOrder = 0;
	}	

	[ContextMenu("SetOrderLayer_Object2D_UI")]	
	public void SetOrderLayer_Object2D_UI ()
	{
		Renderer _renderer = transform.GetComponent<Renderer> ();
		_renderer.sortingLayerName = GameLayer.SortingLayers.Object2D_UI.ToString();
		_renderer.sortingOrder = 0;
	}	

}
