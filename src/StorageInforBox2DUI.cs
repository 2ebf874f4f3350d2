/*
 * Shows the player's storage use as an item count over capacity, with a short bounce on the box.
 * UpdateStorageBox reads both values from StaticHelper and re-checks floor-box missions on every
 * call. It rewrites the text only when either value differs from the cached state, and the -1
 * defaults force the first call to write. RandomKillStorageItem removes a random amount of one
 * held resource type, then saves and refreshes the UI.
 */
using System;
using UnityEngine;

public class StorageInforBox2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranMain;
    public Transform tranChild;
    public Transform tranCenterPoint;

    //Setter
    [Space(10f)]
    public Transform tranStorageBox;


    public MainFont txtTitle;
    public MainFont txtCount;
    public MainFont txtMax;
    [Header("State")]
    public long maxStorageSize = -1;
    public long userAllIItemCount = -1;

    // Use this for initialization
    private void Start()
    {
    }

    public void Init(){
        // The title is entry 16 of GameText's other strings.
        txtTitle.SetText(GameText.getInstance().GetOther(16));
    }

    public void UpdateStorageBox(bool _anim = false)
    {
        long StorageSize = StaticHelper.GetStorageSize();
        long AllItemCount = StaticHelper.GetALLItemCount();
        // Runs before the change check, so missions are re-checked even when the counts are
        // unchanged.
        FloorController.Instance().CheckALLFloorBoxMission();

        if(_anim){
            PlayAnim();
        }


        // Nothing to redraw; the bounce above still plays when requested.
        if (StorageSize == maxStorageSize && AllItemCount == userAllIItemCount){
            return;
        }
        maxStorageSize = StorageSize;
        userAllIItemCount = AllItemCount;

        // The count turns red once storage is full or over: 120 items with capacity 100 gives a
        // red 120 followed by /100.
        txtCount.SetText(string.Format(((AllItemCount >= StorageSize) ? "<color=red>{0}</color>" : "{0}") +"/{1}",
                                       AllItemCount,
                                       StorageSize));
        txtMax.SetText(string.Format("/ {0}", StorageSize));
    }


    public void RandomKillStorageItem(){
        int totalItemType = Enum.GetNames(typeof(Item.ItemType)).Length;
        System.Collections.Generic.List<int> hasResourceIDs = new System.Collections.Generic.List<int>();
        for(int i = 0;i < totalItemType;i++){
            // Resource IDs are taken as 6000 plus each ItemType position, one per enum name.
            int resourceID = 6000 + i;
            long hasCount = (long)StaticHelper.GetResourceTypeCount(resourceID);
            
            if(hasCount > 0){
                hasResourceIDs.Add(resourceID);
            }
        }


        if(hasResourceIDs.Count > 0){
            int randomResourceID = hasResourceIDs[UnityEngine.Random.Range(0, hasResourceIDs.Count)];
            long randomResourceCurCount = (long)StaticHelper.GetResourceTypeCount(randomResourceID);
            // Removes between 1 and 10 units, because the int Random.Range excludes 11, and never
            // more than are held: holding 3 and rolling 7 removes 3.
            long useResourceCount = (long)Mathf.Min(UnityEngine.Random.Range(1,11), (float)randomResourceCurCount);

            StaticHelper.UseResourceType(randomResourceID, useResourceCount);
            // Saves before refreshing the store counts and spawning the on-screen removal effect
            // at the first floor box.
            StaticHelper.SaveUserProfile_Locally(true);
            MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);
            MainGame2DUI.Instance().AddSubObjInScreen(FloorController.Instance().GetFirstFloorBox(), randomResourceID, useResourceCount, 0.75f);
        }
    }




    public void PlayAnim(){
        // Cancels any running bounce and resets to full size so overlapping calls do not leave the
        // box mis-scaled.
        LeanTween.pause(tranStorageBox.gameObject);
        LeanTween.cancel(tranStorageBox.gameObject);
        tranStorageBox.transform.localScale = Vector3.one;
        // Squashes to 0.9, overshoots to 1.1 and settles at 1, 0.05 seconds per step.
        LeanTween.scale(tranStorageBox.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.05f).setOnComplete(()=>{
            LeanTween.scale(tranStorageBox.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.05f).setOnComplete(()=>{
                LeanTween.scale(tranStorageBox.gameObject, new Vector3(1, 1, 1), 0.05f).setOnComplete(()=>{
                    tranStorageBox.transform.localScale = new Vector3(1, 1, 1);
                });
            });
        });
    }


    public Transform GetCenterPoint() {
        return tranCenterPoint;
    }
}
