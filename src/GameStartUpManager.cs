using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Passes resource changes on to the labels that show them (ResourcLabel subscribes in Start).
/// One per scene; GetInstance creates it when the scene has none.
/// </summary>
public class GameStartUpManager : MonoBehaviour {

	static GameStartUpManager instance;

	List<IResourceListener> resourceListeners = new List<IResourceListener>();

	public static GameStartUpManager GetInstance(){
		if (instance == null) {
			instance = new GameObject("GameStartUpManager").AddComponent<GameStartUpManager>();
		}
		return instance;
	}

	void Awake(){
		instance = this;
	}

	public void SubscribeResourceUpdate(IResourceListener _listener){
		if (!resourceListeners.Contains(_listener)) {
			resourceListeners.Add(_listener);
		}
	}

	/// <summary>
	/// Tells every listener the new amount of _resType; listeners destroyed since they subscribed
	/// are dropped.
	/// </summary>
	public void UpdateResourceListeners(ResourceType _resType, ObscuredDouble _value){
		resourceListeners.RemoveAll(_l => _l is Object && (Object)_l == null);
		foreach (IResourceListener listener in resourceListeners.ToArray()) {
			listener.UpdateResourcesLabel(_resType, _value);
		}
	}
}
