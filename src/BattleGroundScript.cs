/*
 * Builds and runs one battle scene for a chosen floor box. Awake registers the static instance and
 * hides Movable. Setup shows Movable, spawns a floor tile under each TheLand slot, stores the
 * floor box, spawns army and enemy units, readies the effects and then fills the tiles, so it must
 * run before GoFight or Closing. GoFight marches every unit and starts the effects 4.5 seconds
 * later. Closing destroys every unit of the losing side and a ratio-based share of the winner's.
 * Exit destroys the tiles and hides Movable, while Clear destroys the tiles and every unit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class BattleGroundScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so GetInstance returns null until that runs; the last object to wake replaces
    /// any earlier one.
    /// </summary>
    private static BattleGroundScript instance;

    public static BattleGroundScript GetInstance()
    {
        return instance;
    }

    public GameObject Movable;

    [Header("Item")]
    public GameObject BattleMan_pf;
    public DiceThrower diceThrower;
    public GameObject[] TheLand;
    public GameObject FloorBox_pf;
    public Transform Land;
    public AudioSource[] DiceAudio;

    [Header("Linker")]
    public Transform Army;

    /// <summary>
    /// Army units keyed from 1 to army_display. MakeMan rebuilds both dictionaries, and Closing
    /// removes entries by key.
    /// </summary>
    public Dictionary<int, BattleManScript> Man_List = new Dictionary<int, BattleManScript>();
    public Dictionary<int, BattleManScript> Enemy_List = new Dictionary<int, BattleManScript>();

    /// <summary>
    /// One tile per TheLand slot, added by makeGround and emptied by Exit and Clear. Setup appends
    /// without clearing, so tiles from an earlier Setup stay until one of those runs.
    /// </summary>
    private List<FloorBoxP> land_list = new List<FloorBoxP>();
    UserFloorBox userFloorBox;

    /// <summary>
    /// Default counts, replaced in dateInput before any unit is spawned.
    /// </summary>
    private int army_display = 10;
    private int enemy_display = 10;

    [Header("Effect")]
    public MoMoMoMo[] TheMoMo;
    public SmokeStarFlyer smokeStarFlyer;

    private bool isInited = false;

    void Awake()
    {
        instance = this;
        init();
    }

    // Use this for initialization
    void Start()
    {

    }

    void test()
    {
        Setup(StaticHelper.GetUserProfile().getUserExploreMap()[5]);
    }

    void init()
    {
        // Movable stays hidden from wake-up until Setup shows it.
        Movable.gameObject.SetActive(false);
    }

    /// <summary>
    /// Order matters: userFloorBox must be set before dateInput and setGround read it, and
    /// makeGround must fill land_list before setGround walks it.
    /// </summary>
    public void Setup(UserFloorBox _ufb)
    {
        Movable.gameObject.SetActive(true);

        makeGround();
        userFloorBox = _ufb;
        dateInput();

        setGround();

        SetVolume();
    }

    public void Opening()
    {

    }

    /// <summary>
    /// Needs the keys 1..Count that MakeMan creates. On a win, floor(Man_List.Count * winRatio)
    /// army units, at least one, are destroyed from key 1 upward and every enemy goes; on a loss
    /// the roles swap. Example: 10 men at winRatio 0.25 give 2.5, so the loop takes keys 1 and 2.
    /// </summary>
    public void Closing(bool isWin, float winRatio)
    {
        for (int i = 0; i < TheMoMo.Length; i++)
        {
            TheMoMo[i].Stop();
        }

        smokeStarFlyer.Stop();

        if (isWin)
        {
            float decrease_player_count = Man_List.Count * winRatio;
            if (decrease_player_count < 1) decrease_player_count = 1;
            for (int i = 1; i <= decrease_player_count; i++)
            {
                Destroy(Man_List[i].gameObject);
                Man_List.Remove(i);
            }

            // The count is captured first because Remove shrinks Enemy_List while the loop runs.
            var toDestroy = Enemy_List.Count;
            for (int i = 1; i <= toDestroy; i++)
            {
                Debug.Log("i = " + i);
                Destroy(Enemy_List[i].gameObject);
                Enemy_List.Remove(i);
            }
        }
        else
        {
            // Same ratio rule as the win branch, applied to enemies: 7 enemies at 0.5 give 3.5, so
            // keys 1 to 3 go.
            float decrease_monster_count = Enemy_List.Count * winRatio;
            if (decrease_monster_count < 1) decrease_monster_count = 1;

            var toDestroy = Man_List.Count;
            for (int i = 1; i <= toDestroy; i++)
            {
                Destroy(Man_List[i].gameObject);
                Man_List.Remove(i);
            }

            for (int i = 1; i <= decrease_monster_count; i++)
            {
                Destroy(Enemy_List[i].gameObject);
                Enemy_List.Remove(i);
            }
        }
    }

    /// <summary>
    /// Stops the effects, destroys the tiles and hides Movable, but leaves the unit dictionaries as
    /// they are.
    /// </summary>
    public void Exit()
    {
        smokeStarFlyer.Stop();

        for (int i = 0; i < land_list.Count; i++)
        {
            Destroy(land_list[i].gameObject);
        }
        land_list.Clear();

        Movable.gameObject.SetActive(false);
        for (int i = 0; i < TheMoMo.Length; i++)
        {
            TheMoMo[i].Stop();
        }

    }

    /// <summary>
    /// Unlike Exit, destroys units as well as tiles and empties both dictionaries, leaving Movable
    /// and the effects untouched.
    /// </summary>
    public void Clear()
    {
        foreach (FloorBoxP fb in land_list)
        {
            Destroy(fb.gameObject);
        }
        land_list.Clear();

        foreach (BattleManScript battleMan in Man_List.Values)
        {
            if (battleMan != null)
            {
                Destroy(battleMan.gameObject);
            }
        }
        Man_List.Clear();

        foreach (BattleManScript battleMan in Enemy_List.Values)
        {
            if (battleMan.gameObject != null)
            {
                Destroy(battleMan.gameObject);
            }
        }
        Enemy_List.Clear();
    }

    public UserFloorBox GetCurrentFloor()
    {
        return userFloorBox;
    }

    /// <summary>
    /// StartFight is invoked by name 4.5 seconds after the march begins, so renaming that method
    /// breaks the delayed call.
    /// </summary>
    public void GoFight()
    {
        manMarch();
        Invoke("StartFight", 4.5f);
    }

    /// <summary>
    /// The army size comes from the count of user setting 1000 and the enemy size from the floor
    /// box's monster count. Both feed MakeMan, so they are read first.
    /// </summary>
    private void dateInput()
    {
        army_display = (int)StaticHelper.GetUserProfile().getUserSettingMap()[1000].getCount();
        enemy_display = (int)userFloorBox.getMonsterCount();

        MakeMan();

        for (int i = 0; i < TheMoMo.Length; i++)
        {
            TheMoMo[i].Setup();
        }

        // Worker key 1 supplies the enemy actor ID for the effect; without it -1 is passed, as
        // MakeMan does for enemies.
        if (!userFloorBox.getUserWorker().ContainsKey(1))
        {
            smokeStarFlyer.Setup((int)MelsatixFormula.GetInstance().GetArmyManId(), -1);
        }
        else
        {
            smokeStarFlyer.Setup((int)MelsatixFormula.GetInstance().GetArmyManId(), (int)userFloorBox.getUserWorker()[1].getActorID());
        }
    }

    /// <summary>
    /// Destroys any units left from a previous Setup before spawning, so each dictionary holds only
    /// the new units under keys 1 to the display count.
    /// </summary>
    private void MakeMan()
    {
        foreach (BattleManScript battleMan in Man_List.Values)
        {
            if (battleMan != null)
            {
                Destroy(battleMan.gameObject);
            }
        }
        Man_List.Clear();

        for (int i = 0; i < army_display; i++)
        {
            GameObject bm = Instantiate(BattleMan_pf);
            bm.transform.parent = Army;

            // Keys start at 1 so Closing and manMarch can walk keys upward from 1.
            Man_List.Add(i + 1, bm.GetComponent<BattleManScript>());
            bm.GetComponent<BattleManScript>().PickChar(MelsatixFormula.GetInstance().GetArmyManId());
            bm.GetComponent<BattleManScript>().Setup_Army();
        }

        foreach (BattleManScript battleMan in Enemy_List.Values)
        {
            if (battleMan != null)
            {
                Destroy(battleMan.gameObject);
            }
        }
        Enemy_List.Clear();

        for (int i = 0; i < enemy_display; i++)
        {
            GameObject bm = Instantiate(BattleMan_pf);
            bm.transform.parent = Army;

            Enemy_List.Add(i + 1, bm.GetComponent<BattleManScript>());

            // Every enemy gets the same actor ID from worker key 1, or -1 when that key is absent.
            if (userFloorBox.getUserWorker().ContainsKey(1))
            {
                bm.GetComponent<BattleManScript>().PickEnemy((int)userFloorBox.getUserWorker()[1].getActorID());
            }
            else
            {
                bm.GetComponent<BattleManScript>().PickEnemy(-1);
            }

            bm.GetComponent<BattleManScript>().Setup_Enemy();
        }
    }


    /// <summary>
    /// Walks keys 1 to the display counts and skips missing keys, so units already removed by
    /// Closing are not touched.
    /// </summary>
    private void manMarch()
    {
        for (int i = 1; i <= army_display; i++)
        {
            if (Man_List.ContainsKey(i))
            {
                Man_List[i].MatchToFight();
            }
        }

        for (int i = 1; i <= enemy_display; i++)
        {
            if (Enemy_List.ContainsKey(i))
            {
                Enemy_List[i].MatchToFight();
            }
        }
    }

    /// <summary>
    /// Reached through Invoke from GoFight.
    /// </summary>
    void StartFight()
    {
        smokeStarFlyer.Play();
        for (int i = 0; i < TheMoMo.Length; i++)
        {
            TheMoMo[i].Ready();
        }
    }

    /// <summary>
    /// Each tile is parented to its slot with zero local position and unit scale, so it takes the
    /// slot's placement.
    /// </summary>
    void makeGround()
    {
        for (int i = 0; i < TheLand.Length; i++)
        {
            GameObject _go = Instantiate(FloorBox_pf);
            _go.transform.parent = TheLand[i].transform;
            _go.transform.localPosition = Vector3.zero;
            _go.transform.localScale = Vector3.one;

            land_list.Add(_go.GetComponent<FloorBoxP>());
        }
    }

    /// <summary>
    /// Each tile gets a fresh UserFloorBox with the current floor ID. Only indices 1, 2, 5, 8, 11,
    /// 14, 17 and 19 get a real building; the rest get -999.
    /// </summary>
    void setGround()
    {
        int count_id = 1;

        for (int i = 0; i < land_list.Count; i++)
        {
            UserFloorBox MTemp = new UserFloorBox();
            MTemp.setFloorID(userFloorBox.getFloorID());
            bool isSpecialThing = false;

            if (i == 1 || i == 2 || i == 5 || i == 8 || i == 11 || i == 14 || i == 17 || i == 19)
            {
                // Tiles 2 and 17 copy the floor's own building ID. The others read user item
                // counts from key 1 upward in tile order: tile 1 uses key 1, tile 5 key 2, and so
                // on up to tile 19 with key 6. Those keys must exist whenever land_list reaches
                // that far.
                if (i == 2 || i == 17)
                {
                    MTemp.setBuildingID(userFloorBox.getBuildingID());
                }
                else
                {
                    MTemp.setBuildingID((int)userFloorBox.getUserItem()[count_id].getCount());
                    count_id++;
                }

                // Tiles 11, 14, 17 and 19 are also marked special after setup.
                if (i == 11 || i == 14 || i == 17 || i == 19)
                {
                    isSpecialThing = true;
                }
            }
            else
            {
                MTemp.setBuildingID(-999);
            }

            // The third argument steps by 10 per tile: tile 0 gets 1000 and tile 5 gets 1050.
            land_list[i].Setup(MTemp, 0, 1000 + i * 10);

            if (isSpecialThing)
            {
                land_list[i].SpecialSO();
            }

            land_list[i].SetSODeault();
        }
    }

    /// <summary>
    /// PlayerPrefs.GetFloat returns 0 for a missing key, which mutes the dice; a stored 0.5 gives
    /// volume 0.2.
    /// </summary>
    public void SetVolume()
    {
        for (int i = 0; i < DiceAudio.Length; i++)
        {
            DiceAudio[i].volume = PlayerPrefs.GetFloat("SONG") * 0.4f;
        }
    }

    public void PressExit()
    {

    }
}
