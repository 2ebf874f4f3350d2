/*
 * Swaps the sprites of a layered UI character by body id. SetupCharacter must run first: it fills
 * bodyParts and itemParts, one slot per enum value, with the Image of the child whose name equals
 * that value's name. ChangeBody then loads one sprite per body slot and per item slot from the
 * folder for the id. It shows each sprite it finds at native size and hides slots with none.
 * ChangeImage swaps a single body slot's sprite under the current bodyId.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharacterBodyNode : MonoBehaviour {

	public UnityEngine.UI.Image[] bodyParts;
	public UnityEngine.UI.Image[] itemParts;

	public ObscuredInt bodyId = 10000;

	public ObscuredInt skeletonId = 1;

	void Update (){
		// Pressing K reapplies bodyId, so sprites can be reloaded at runtime.
		if (Input.GetKeyUp (KeyCode.K)) {
			ChangeBody(bodyId);
		}
	}

	public void SetupCharacter(){
		bodyParts = new UnityEngine.UI.Image[System.Enum.GetValues (typeof(CharacterBodyNodeType)).Length];
		itemParts = new UnityEngine.UI.Image[System.Enum.GetValues (typeof(CharacterBodyItemType)).Length];

		// The true argument includes inactive children; if several children share a name, the last
		// one found wins.
		Transform[] bodyTransform = GetComponentsInChildren<Transform>(true);

		for(int i=0;i<bodyTransform.Length;i++){
			for(int j=0;j<bodyParts.Length;j++){

				if (bodyTransform [i].name == ((CharacterBodyNodeType)j).ToString()) {
					bodyParts [j] = bodyTransform [i].GetComponent<UnityEngine.UI.Image> ();
				}
			}

			for(int j=0;j<itemParts.Length;j++){
				
				if (bodyTransform [i].name == ((CharacterBodyItemType)j).ToString()) {
					itemParts [j] = bodyTransform [i].GetComponent<UnityEngine.UI.Image> ();
				}
			}
		}
	}

	public void ChangeBody(){
		ChangeBody (bodyId);
	}

	public void ChangeBody(ObscuredInt in_bodyId){
		string path = "Sprites/Character/" + in_bodyId;

		// The path is looked up in Resources. When that folder has no sprites, nothing
		// changes.
		if (Resources.LoadAll<Sprite> (path).Length > 0) {
			
			for(int j=0;j<bodyParts.Length;j++){

				// With bodyId 10000, each body slot is looked up at "Sprites/Character/10000/"
				// followed by its enum name, and item slots under ".../Item/".
				Sprite sprite = Resources.Load<Sprite> (path + "/" + ((CharacterBodyNodeType)j));
				if (sprite != null) {
					bodyParts [j].enabled = true;
					bodyParts [j].sprite = sprite;
					bodyParts [j].SetNativeSize ();

				} else {
					bodyParts [j].enabled = false;
				}

			}

			for(int j=0;j<itemParts.Length;j++){

				Sprite sprite = Resources.Load<Sprite> (path + "/Item/" + ((CharacterBodyItemType)j));
				if (sprite != null) {
					itemParts [j].enabled = true;
					itemParts [j].sprite = sprite;
					itemParts [j].SetNativeSize ();

				} else {
					itemParts [j].enabled = false;
				}

			}
		}
	}

	public void ChangeImage(CharacterBodyNodeType in_type, ObscuredString in_name){

		string path = "Sprites/Character/" + bodyId;

		if (Resources.LoadAll<Sprite> (path).Length > 0) {
			bodyParts [((int)in_type)].sprite = Resources.Load<Sprite> (path + "/" +(string)in_name);
		}
	}

	public void DisableAllAnimationItem(){
		for (int i = 0; i < itemParts.Length; i++) {
			// This deactivates the GameObject, whereas ChangeBody only toggles the Image, so
			// ChangeBody does not bring these back.
			itemParts [i].gameObject.SetActive (false);
		}
	}

	public int getCharacterBodyNodeTypeLength(){
		return System.Enum.GetValues (typeof(CharacterBodyNodeType)).Length;
	}

	public int getCharacterItemTypeLength(){
		return System.Enum.GetValues (typeof(CharacterBodyItemType)).Length;
	}

	public int getCharacterBodyNodeTypeIndexFromName(string in_name){
		for (int i = 0; i < getCharacterBodyNodeTypeLength (); i++) {
			// Returns the first enum value whose name is a substring of in_name, so a name
			// containing two part names maps to the lower index.
			if (in_name.Contains(((CharacterBodyNodeType)i).ToString())) {
				return i;
			}
		}
		return -1;
	}

	public void ChangeImage(ObscuredString in_name){

		string path = "Sprites/Character/" + bodyId;

		if (Resources.LoadAll<Sprite> (path).Length > 0) {
			// in_name must contain a part name, since the returned index is used directly.
			bodyParts [getCharacterBodyNodeTypeIndexFromName(in_name)].sprite = Resources.Load<Sprite> (path + "/" +(string)in_name);
		}
	}
}
