/*
 * Places an actor model under a child transform and can swap two textures on a set of renderers.
 * Play stores the actor id when it is not negative and then loads that actor, replacing any model
 * loaded before. Init and Stop do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BActorMaterialTexture : MonoBehaviour
{
	public Transform tranChild;
	public ActorModel actorModel;
	public List<Renderer> renderers;
	public int actorID;

	public void Init()
	{
	}

	[ContextMenu("Play")]
	public void Play()
	{
		this.Play(0, 0);
	}

	public void Play(int _actorID, int _orderLayer)
	{
		// A negative id is not stored in actorID, but it is still passed on to LoadActor.
		if (_actorID >= 0)
		{
			this.actorID = _actorID;
		}
		this.LoadActor(_actorID, _orderLayer);
	}

	[ContextMenu("Stop")]
	public void Stop()
	{
	}

	[ContextMenu("Test_SetMeshRendererTexture")]
	public void Test_SetMeshRendererTexture()
	{
		this.SetMeshRendererTexture(IconLoader.GetActorMaterialTexture(0, string.Empty), IconLoader.GetActorMaterialAlphaTexture(0, string.Empty));
	}

	public void SetMeshRendererTexture(Texture _mainTexture, Texture _alphaTexture)
	{
		for (int i = 0; i < this.renderers.Count; i++)
		{
			// Both textures are set by shader property name on every renderer in the list.
			this.renderers[i].material.SetTexture("_MainTex", _mainTexture);
			this.renderers[i].material.SetTexture("_AlphaTex", _alphaTexture);
		}
	}

	public void LoadActor(int _actorID = 0, int _orderLayer = 0)
	{
		if (this.actorModel != null)
		{
			// The previous model is destroyed before the new one is loaded, so repeated calls
			// replace the model instead of stacking copies under tranChild.
			UnityEngine.Object.Destroy(this.actorModel.gameObject);
		}
		GameObject gameObject = ActorObjectLoader.ResLoadInWaterActor(_actorID);
		gameObject.name = string.Format("ActorInWater", new object[0]);
		gameObject.transform.SetParent(this.tranChild);
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localEulerAngles = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		gameObject.SetActive(true);
		// The loaded object must carry an ActorModel component. The sort order is applied only
		// after the object is reparented and activated.
		this.actorModel = gameObject.GetComponent<ActorModel>();
		this.actorModel.SetOrderLayer(_orderLayer);
	}
}
