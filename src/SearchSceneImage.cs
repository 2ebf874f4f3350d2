/*
 * Rebuilds images from the Inspector context menu with every Image under the loaded scene roots
 * that has a sprite. Unless targetImageName is empty, it keeps only sprites with exactly that
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SearchSceneImage : MonoBehaviour {
	public List<Image> images;
	public string targetImageName = string.Empty;

	void Start () {
	}

	[ContextMenu("SearchImage")]
	public void SearchImage(){
		images = new List<Image>();

		Transform[] all =  FindObjectsOfType(typeof(Transform)) as Transform[];

		for (int i = 0; i < all.Length; i++) {
			// Starting only from roots visits each hierarchy once, and the true argument includes
			// inactive children.
			if (all[i].parent != null) continue;
			Transform[] items = all[i].GetComponentsInChildren<Transform>(true);

			foreach (Transform child in items)
			{
				Image _image = child.GetComponent<Image>() ;
				if(_image != null && _image.sprite != null){
					if(targetImageName == string.Empty){
						images.Add(_image);
					}else if(_image.sprite.name == targetImageName){
						images.Add(_image);
					}
				}
			}

		}
	}
}
