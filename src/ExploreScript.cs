/*
 * Builds a board of floor tiles for exploring and fills it from the user profile's explore map.
 * Setup shows the Movable root; makeIsland then puts one FloorBoxP under each FloorPoint, keyed by
 * its index. MakeRandIsland next gives each tile its map entry, a direction code, a run value and
 * an icon. RefreshLand repeats that last step on the existing tiles, and Exit destroys them and
 * hides the root. GetInstance hands out the instance stored in Awake.
 */
using System;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class ExploreScript : MonoBehaviour {
    private static ExploreScript instance;
    public GameObject Movable;

    [Header("Linker")]
    public bool fakeIsland;
    public Transform Floor_t;
    public Transform[] FloorPoint;

    [Header("Object")]
    public FloorBoxP Floor_pf;
    /// <summary>
    /// Keyed by FloorPoint index; MakeRandIsland and RefreshLand look tiles up by that key, so
    /// makeIsland must have run first.
    /// </summary>
    public Dictionary<int, FloorBoxP> theFloor = new Dictionary<int, FloorBoxP>();

    [Header("UICloser")]
    public GameObject OwnTown;
    public GameObject[] ThingToClose;

    public static ExploreScript GetInstance() {
        return instance;
    }

    void Awake() {
        instance = this;
    }

    void Start() {
        init();
    }

    void init() {
        Movable.gameObject.SetActive(false);
    }

    public void CloseThing() {
        // The hiding is queued through a zero-delay LeanTween call rather than done at once;
        // OpenThing does the same in reverse.
        LeanTween.delayedCall(0,
        () => {
            OwnTown.gameObject.SetActive(false);
            for (int i = 0; i < ThingToClose.Length; i++) {
                ThingToClose[i].SetActive(false);
            }
        });
    }

    public void OpenThing() {
        LeanTween.delayedCall(0,
        () => {
            OwnTown.gameObject.SetActive(true);
            for (int i = 0; i < ThingToClose.Length; i++) {
                ThingToClose[i].SetActive(true);
            }
        });
    }

    public void Setup() {
        Movable.gameObject.SetActive(true);
        makeIsland();
        MakeRandIsland();
    }

    public void Opening() {
        
    }

    public void Closing() {
        
    }

    public void Exit() {
        Clear();
        Movable.gameObject.SetActive(false);
    }

    /// <summary>
    /// Emptying the dictionary lets a later Setup add keys from 0 again without Add throwing on a
    /// duplicate key.
    /// </summary>
    public void Clear() {
        foreach (FloorBoxP t in theFloor.Values) {
            Destroy(t.gameObject);
        }
        theFloor.Clear();
    }

    void dataInput() {

    }

    void makeIsland() {
        for (int i = 0; i < FloorPoint.Length; i++) {
            GameObject b = Instantiate(Floor_pf.gameObject);
            b.transform.parent = FloorPoint[i];
            b.transform.localScale = Vector3.one;
            b.transform.localPosition = Vector3.zero;
            b.gameObject.SetActive(true);
            theFloor.Add(i, b.GetComponent<FloorBoxP>());
        }
    }

    void MakeRandIsland() {
        UserProfile profile = StaticHelper.GetUserProfile();
        Dictionary<ObscuredInt, UserFloorBox> userExploreMap = StaticHelper.GetUserProfile().getUserExploreMap();

        // Walks map keys 0 to Count-2, and each of those indexes must exist in both the map and
        // theFloor, or the indexer throws.
        for (int i = 0; i < userExploreMap.Count-1; i++) {
            theFloor[i].Setup(userExploreMap[i], GetDirect(i), GetSO(i));

            // The entry under key -100 is read on every pass. When it is missing it is created
            // with level Count-1 and stored, so later passes reuse it.
            UserFloorBox b = new UserFloorBox();
            if (profile.getUserExploreMap().ContainsKey(-100)) {
                b = profile.getUserExploreMap()[-100];
            } else {
                b.setLevel(userExploreMap.Count - 1);
                profile.getUserExploreMap().Add(-100, b);
            }

            // The tile whose index equals that entry's level gets icon 1. Tiles listed in its
            // items get 2, and all others get 0.
            if (i == (int)b.getLevel()) {
                theFloor[i].SetSpecialIcon(1);
                continue;
            }
                
            if (b.getUserItem().ContainsKey(i)) {
                theFloor[i].SetSpecialIcon(2);
            }
            else {
                theFloor[i].SetSpecialIcon(0);
            }
        }
    }

    public void PressExit() {
        
    }

    public void RefreshLand() {
        Dictionary<ObscuredInt, UserFloorBox> userExploreMap = StaticHelper.GetUserProfile().getUserExploreMap();

        for (int i = 0; i < theFloor.Count; i++) {
            theFloor[i].Clear();
        }
        MakeRandIsland();
    }

    // 取得入侵點
    public void GetPoint() {
        // Fills 49 slots from Floor_t's children in order, grouped in runs 0, 1-3, 4-8, 9-15,
        // 16-24, 25-35 and 36-48. The runs 4-8, 16-24 and 36-48 are stored reversed, so child 16
        // goes to slot 24 and child 24 to slot 16. Children past 48 are skipped, and missing ones
        // leave null slots.
        FloorPoint = new Transform[49];

        int hook = 0;
        foreach (Transform child in Floor_t) {
            if (hook > 3 && hook < 9 || hook > 15 && hook < 25 || hook > 35 && hook < 49) {
                if (hook >= 4 && hook <= 8) {
                    FloorPoint[8 - hook + 4] = child;
                }else if (hook >= 16 && hook <= 24) {
                    FloorPoint[24 - hook + 16] = child;
                } else if (hook >= 36 && hook <= 48) {
                    FloorPoint[48 - hook + 36] = child;
                }
            } else if (hook <= 3 || hook >= 9 && hook <= 15 || hook >= 25 && hook <= 35) {
                FloorPoint[hook] = child;
            }
            hook++;
        }
    }

    /// <summary>
    /// Returns a code from a tile's place in its run, using the same runs as GetPoint; index 0
    /// gives 9. In runs 1-3, 9-15 and 25-35, the first gives 3, the middle 8 and the last 6, while
    /// those before the middle give 4 and those after give 5. In the reversed runs the first gives
    /// 2, the middle 8 and the last 7, before the middle 5 and after it 4. For example, 10 gives 4,
    /// and anything else gives 1.
    /// </summary>
    int GetDirect(int count) {
        if (count == 0) {
            return 9;
        }else if (count <= 3 || (count >= 9 && count <= 15) 
            || (count >= 25 && count <= 35)) {
            if (count == 1 || count == 9 || count == 25) {
                return 3;
            } else if (count == 3 || count == 15 || count == 35) {
                return 6;
            } else if (count == 2 || count == 12 || count == 30) {
                return 8;
            } else if (count > 9 && count < 12 || count > 25 && count < 30) {
                return 4;
            } else if (count > 12 && count < 15 || count > 30 && count < 35) {
                return 5;
            }
        }else if (count >= 4 && count <= 8 || (count >= 16 && count <= 24) 
            || (count >= 36 && count <= 48)) {
            if (count == 4 || count == 16 || count == 36) {
                return 2;
            }else if (count == 8 || count == 24 || count == 48) {
                return 7;
            }else if (count == 6 || count == 20 || count == 42) {
                return 8;
            }else if ((count > 4 && count < 6) || (count > 16 && count < 20) 
                || (count > 36 && count < 42)) {
                return 5;
            }else if ((count > 6 && count < 8) || (count > 20 && count < 24) 
                || (count > 42 && count < 48)) {
                return 4;
            }
        }
        return 1;
    }

    /// <summary>
    /// Returns ten times the run number, counting index 0 as run 1: 4-8 gives 30 and 36-48 gives
    /// 70. Indexes outside 0-48 also give 10.
    /// </summary>
    int GetSO(int count) {
        if (count == 0) {
            return 10;
        }else if (count <= 3 && count >= 1) {
            return 20;
        }else if (count >= 4 && count <= 8) {
            return 30;
        }else if (count >= 9 && count <= 15) {
            return 40;
        }else if (count >= 16 && count <= 24) {
            return 50;
        }else if (count >= 25 && count <= 35) {
            return 60;
        }else if (count >= 36 && count <= 48) {
            return 70;
        }
        return 10;
    }

}
