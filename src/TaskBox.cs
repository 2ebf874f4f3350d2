/*
 * Fills a dialog that shows a task description, an icon built from copies of sprite parts, and
 * confirm and cancel callbacks, and then animates itself closed. SetupTask orders the parts by
 * SpriteRenderer sortingOrder using an insertion sort, clones each into leftIcon as a UI Image at
 * its source local position, and stores the two actions. RunConfirmTask and RunCancelTask invoke
 * their action and then close the box. CloseTaskBox grows the box to 1.2 scale over 0.2 seconds,
 * shrinks it to zero over 0.3 seconds, and destroys it half a second after that.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class TaskBox : MonoBehaviour {
	public GameObject leftIcon;
	public Text task_Describe;
	System.Action confirmAction;
	System.Action cancelAction;
	GameObject[] cloneObjs;


	/// <summary>
	/// A null parts array skips the icon but still sets the text and actions; every part used in
	/// sorting needs a SpriteRenderer.
	/// </summary>
	public void SetupTask(GameObject[] LeftParts,string taskDescibe,System.Action _confirmAction,System.Action _cancelAction){
		if (LeftParts != null) {
			Dictionary<int, Vector3> newDic = new Dictionary<int, Vector3> ();

			List<GameObject> SortingList = new List<GameObject> ();

			for (int i = 0; i < LeftParts.Length;i++) {
				//如果規定順序的List沒東西 塞第一個
				if (SortingList.Count <= 0) {
					SortingList.Add (LeftParts [i]);
				}
				//如果規定順序的List有東西 塞入這個東西的SPRITE
				else {
					// Equal orders go before existing ones; for example, orders 5, 2, 2 become
					// [5], then [2,5], then [2,2,5].
					for (int j = 0; j < SortingList.Count; j++) {
						//如果目前有東西在List中的話 塞在這個東西比較小的SORT上
						if (LeftParts [i].GetComponent<SpriteRenderer> ().sortingOrder <= SortingList [j].GetComponent<SpriteRenderer> ().sortingOrder) {
							SortingList.Insert (j, LeftParts [i]);
							break;
						} else { //如果都比較大的話 才塞在最後面
							if (j == SortingList.Count - 1) {
								SortingList.Add (LeftParts [i]);
							}
						}
					}
				}
			}



			//接著把所有的系列順序進新的Dic
			for (int i = 0; i < SortingList.Count; i++)
			{
				// A failing part is logged by index and name, and the loop continues with the
				// rest.
				try{
					//呼叫部件順序系統記下來原本的位置
					newDic.Add (i, SortingList[i].transform.localPosition);

					//接著複製實體 放入左方顯示
					GameObject obj = Instantiate (SortingList [i]);
					//因為要顯示在UI上所以套IMAGE就好了
					if (obj.GetComponent<Image> () == null) {
						Image currentImg = obj.AddComponent<Image> ();

						currentImg.sprite = obj.GetComponent<SpriteRenderer> ().sprite;
					}
					//接著窮算相對位置 先接在左HOLDER上
					obj.transform.parent = leftIcon.transform;
					//設置原本的LOCATION位置
					obj.transform.localPosition = SortingList [i].transform.localPosition;
					//再來把他縮放到1比1
					obj.transform.localScale = new Vector3 (1f, 1f, 1f);
					//因為是零件比例不正確 所以把他整個hold縮到45倍左右
					leftIcon.transform.localScale = new Vector3 (45f, 45f, 45f);
				}catch(Exception e){
					Debug.LogError (e);
					Debug.LogError ("Part : " + i +" - " + SortingList [i].name);
				}
			}

		}
		task_Describe.text = taskDescibe;
		confirmAction = _confirmAction;
		cancelAction = _cancelAction;
	}

	public void RunConfirmTask(){
		// Throws if the action passed to SetupTask was null, and in that case the box does not
		// close.
		confirmAction();
		CloseTaskBox ();
	}

	public void RunCancelTask(){
		cancelAction ();
		CloseTaskBox ();
	}

	public void CloseTaskBox(){
		LeanTween.scale (this.gameObject, new Vector3 (1.2f, 1.2f, 1.2f), 0.2f).setOnComplete(()=>{
			LeanTween.scale (this.gameObject, new Vector3 (0.0f, 0.0f, 0.0f), 0.3f).setOnComplete(()=>{
				// The delay runs after the shrink finishes, so the object is destroyed about one
				// second after closing starts.
				Destroy(this.gameObject,0.5f);
			});
		});
	}
}
