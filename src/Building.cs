/*
 * A Unity component for one placed building. Init reads the floor-box category and a sub-type for
 * the building's BuildingType from GameData_Building, spawns pets for farms and applies the floor
 * box's level. From then on, callers drive it through lock and hue tinting, sorting order,
 * flipping, short position tweens and the BuildingAnimation working cycle, and the sub-type is
 * passed on to pets and workers. Init must run first: the floor box it stores is needed by the
 * pets and by PlayWorkingAnim, and the sub-type only means something once floorBoxType is set.
 * Context-menu helpers are for setting up prefabs in the editor.
 */
using UnityEngine;
using DataObject;
using System.Collections.Generic;

public class Building : MonoBehaviour 
{
    /// <summary>
    /// The trailing number in each member name repeats its value. The values run from 0 to 120 with
    /// no gaps, and PrintAllBuildingType and GetBuildingTypeWithString depend on that because they
    /// cast a loop index straight to this enum. Unity serializes enum fields by number, so changing
    /// a value changes which building any saved prefab refers to.
    /// </summary>
    public enum BuildingType
    {
        _0_NULL_0_NULL_0_0 = 0,

        _1_MAIN_1_BETA_0_1 = 1,
        _1_MAIN_2_UPGRADE_1_2 = 2,
        _1_MAIN_3_FINAL_2_3 = 3,

        _2_TREE_0_NULL_0_4 = 4,
        _2_TREE_1_APPLE_1_5 = 5,
        _2_TREE_2_BANANA_2_6 = 6,
        _2_TREE_3_GRAPE_3_7 = 7,

        _3_FOOD_0_NULL_0_8 = 8,
        _3_FOOD_1_RICE_1_9 = 9,
        _3_FOOD_2_NULL_2_10 = 10,
        _3_FOOD_3_CARROT_3_11 = 11,

        _4_STORE_0_FOOD_1_12 = 12,
        _4_STORE_1_WOOD_2_13 = 13,
        _4_STORE_2_IRON_3_14 = 14,

        _5_FARM_0_NULL_0_15 = 15,
        _5_FARM_1_CHICKEN_1_16 = 16,
        _5_FARM_2_PIG_2_17 = 17,
        _5_FARM_3_SHEEP_3_18 = 18,
        _5_FARM_4_COW_4_19 = 19,

        _2_TREE_4_SNOW_4_20 = 20,

        _1_MAIN_4_BETA_3_21 = 21,
        _1_MAIN_5_UPGRADE_4_22 = 22,
        _1_MAIN_6_FINAL_5_23 = 23,

        _2_TREE_5_XMASTREE_5_24 = 24,

        _4_STORE_3_FOOD_1_25 = 25,
        _4_STORE_4_WOOD_2_26 = 26,
        _4_STORE_5_IRON_3_27 = 27,

        _5_FARM_5_SNOWMAN_5_28 = 28,

        _7_RUBBLISH_1_STONE_1_29 = 29,
        _7_RUBBLISH_2_STONE_1_30 = 30,
        _7_RUBBLISH_3_STONE_1_31 = 31,
        _7_RUBBLISH_4_TREE_2_32 = 32,

        _1_MAIN_7_UPGRADE_6_33 = 33,
        _1_MAIN_8_UPGRADE_7_34 = 34,
        _1_MAIN_9_UPGRADE_8_35 = 35,
        _1_MAIN_10_UPGRADE_9_36 = 36,
        _1_MAIN_11_UPGRADE_10_37 = 37,

        _8_SHOP_1_BIGMAC_0_38 = 38,
        _8_SHOP_2_HOTDOG_1_39 = 39,
        _8_SHOP_3_CUPNOODLE_2_40 = 40,
        _8_SHOP_4_WELL_3_41 = 41,
        _8_SHOP_5_RICECOOKER_4_42 = 42,

        _5_FARM_6_GOLDFISH_6_43 = 43,
        _5_FARM_7_RABBIT_7_44 = 44,

        _4_STORE_6_STONEORE_4_45 = 45,
        _4_STORE_7_IRONORE_5_46 = 46,
        _4_STORE_8_GOLDORE_6_47 = 47,

        _1_MAIN_12_WINDMAIL_11_48 = 48,

        _2_TREE_6_TREEC1_6_49 = 49,
        _2_TREE_7_TREEC2_7_50 = 50,
        _2_TREE_8_TREEC3_8_51 = 51,
        _2_TREE_9_TREEC4_9_52 = 52,

        _3_FOOD_4_EGGPLANT_4_53 = 53,

        _4_STORE_9_IRON_7_54 = 54,

        _8_SHOP_6_TOWEL_5_55 = 55,
        _8_SHOP_7_CAKE_6_56 = 56,
        _8_SHOP_8_ICECREAM_7_57 = 57,
        _5_FARM_8_SHELL_8_58 = 58,

        _9_CASTLE_1_FIRST_0_59 = 59,

        _6_MONSTER_1_MUMMY_0_60 = 60,
        _6_MONSTER_2_BAMBOOSNAKE_1_61 = 61,
        _6_MONSTER_3_CHICKENKING_2_62 = 62,
        _6_MONSTER_4_TURTLEGOD_3_63 = 63,
        _7_RUBBLISH_5_STONE_1_64 = 64,

        _1_MAIN_13_BAMBOOHOUSE_12_65 = 65,
        _1_MAIN_14_CORSAIR_13_66 = 66,
        _10_WAR_1_PYRAMID_0_67 = 67,
        _10_WAR_2_VOLCANIC_1_68 = 68,
        _10_WAR_3_WEBCAVE_2_69 = 69,
        _6_MONSTER_5_SPIDER_4_70 = 70,

        _4_STORE_10_WOOD_2_71 = 71,
        _4_STORE_11_IRON_3_72 = 72,
        _4_STORE_12_WOOD_2_73 = 73,
        _4_STORE_13_IRON_3_74 = 74,

        _1_MAIN_15_GUNROOM_14_75 = 75,
        _10_WAR_4_BLACKCASTLE_3_76 = 76,
        _6_MONSTER_6_ICEKING_5_77 = 77,

        _11_DEFENCE_0_SWORD_1_78 = 78,
        _11_DEFENCE_1_SHIELD_2_79 = 79,
        _11_DEFENCE_2_ARMOR_3_80 = 80,

        _1_MAIN_16_TROJANS_15_81 = 81,

        _12_LUCK_0_LUCKDROP_1_82 = 82,

        _8_SHOP_9_HOTSPRING_8_83 = 83,
        _8_SHOP_10_JEWELRY_9_84 = 84,
        _8_SHOP_11_BANK_10_85 = 85,

        _11_DEFENCE_3_BOW_4_86 = 86,

        _4_STORE_14_CRANE_8_87 = 87,

        _11_DEFENCE_4_HORSE_5_88 = 88,
        _11_DEFENCE_5_SWORD_6_89 = 89,
        _11_DEFENCE_6_SHEILD_7_90 = 90,
        _11_DEFENCE_7_ARMOR_8_91 = 91,
        _11_DEFENCE_8_ARROW_9_92 = 92,

        _1_MAIN_17_MUSHROOM_16_93 = 93,

        _8_SHOP_12_FISHING_11_94 = 94,
        _8_SHOP_13_FRUIT_12_95 = 95,

        _3_FOOD_5_MUSHROOM_5_96 = 96,

        _1_MAIN_18_CHURCH_17_97 = 97,
        _1_MAIN_19_MUSHROOMPURPLE_18_98 = 98,
        _1_MAIN_20_MUSHROOMBLUE_19_99 = 99,

        _8_SHOP_14_LUNCH_13_100 = 100,
        _8_SHOP_15_BOOK_14_101 = 101,
        _8_SHOP_16_BAR_15_102 = 102,

        _1_MAIN_21_JPTHATCHED_20_103 = 103,
        _1_MAIN_22_WATERHOUSE_21_104 = 104,
        _1_MAIN_23_DOMES_22_105 = 105,
        _1_MAIN_24_JAPAN_23_106 = 106,

        _13_ADVENTURE_1_BETA_0_107 = 107,

        _1_MAIN_25_FLOWERHOUSE_24_108 = 108,

        _8_SHOP_17_CINEMA_16_109 = 109,
        _8_SHOP_18_TELESCOPE_17_110 = 110,
        _8_SHOP_19_CIRCUS_18_111 = 111,
        _8_SHOP_20_HAPPYPRINCE_19_112 = 112,
        _1_MAIN_26_REDHOUSE_25_113 = 113,

        _1_MAIN_27_DO_26_114 = 114,
        _1_MAIN_28_RE_27_115 = 115,
        _1_MAIN_29_MI_28_116 = 116,
        _1_MAIN_30_FA_29_117 = 117,
        _1_MAIN_31_SOL_30_118 = 118,
        _1_MAIN_32_LA_31_119 = 119,
        _1_MAIN_33_TI_32_120 = 120,
    }

    public enum BuildType
    {
        BUILD_ANIM_DEFINE_0 = 0,
    }
    public enum BuildingAnim
    {
        NULL = 0,
        FADE_IN,
        FADE_OUT,

        WORKING,

        CLICK,
    }

    /// <summary>
    /// Set in the inspector or by SetBuidingTypeWithPrefName. It is the key that Init passes to
    /// GameData_Building to look up floorBoxType and subType.
    /// </summary>
    public BuildingType buildingType;
    /// <summary>
    /// How this is read depends on floorBoxType: GetFarmPetType, GetStoreType and GetWorkingType
    /// each cast it to their own enum. It stays -1 until Init, and the BuildType overload of Init
    /// sets it back to -1.
    /// </summary>
    public int subType = -1;
    public FloorBox.FloorBoxType floorBoxType;
    public BuildType buildType;

    #region Layer //------------------------------------------------------//
    [Header("Layer")]
    public Transform tranChild;
    public Transform tranModel;
    public Transform tranObject;
    /// <summary>
    /// Set only by the Init overloads. PlayWorkingAnim dereferences it without a null check, and
    /// pets created here receive it in their own Init.
    /// </summary>
    private FloorBox floorBox;
    #endregion //---------------------------- Layer ------------------------//

    #region Building //---------------------------------------------------//
    [Header("Building")]
    public SpriteRenderer[] sprBuildings;
    #endregion //---------------------------- Building ------------------------//

    #region Building //---------------------------------------------------//
    [Header("3DModel")]
    public bool use3DModel;
    /// <summary>
    /// Filled by InitALLSpriteRenderer. SetOrderLayer only writes to these renderers when
    /// use3DModel is true.
    /// </summary>
    public List<Renderer> renderBuildings;
    #endregion //---------------------------- Building ------------------------//

    #region GameObject //---------------------------------------------------//
    [Header("BuildingObj")]
    public List<FarmPet> farmPets;
    #endregion //---------------------------- GameObject ------------------------//

    #region Point //------------------------------------------------------//
    [Header("FloorPoint")]
    public FloorPoint floorPoint;

    [Header("MovePointer")]
    public Transform tranMovePoint;
    public MovePointer movePointer;

    [Header("MovePointer2")]
    public Transform tranMovePoint2;
    public MovePointer movePointer2;
    #endregion //------------------------------ Point ---------------------//

    #region Anim //---------------------------------------------------//
    [Header("BuildingAnimation")]
    public BuildingAnimation buildingAnim;
    #endregion //---------------------------- Anim ------------------------//

    #region WarBuilding //---------------------------------------------------//
    [Header("WarBuilding")]
    public WarBuilding warBuilding;
	#endregion //----------------------- WarBuilding -----------------------//

	#region AdventureBuilding //---------------------------------------------------//
	[Header("AdventureBuilding")]
	public AdventureBuilding adventureBuilding;
	#endregion //----------------------- AdventureBuilding -----------------------//

	#region BuildingLevel //---------------------------------------------------//
    [Header("BuildingLevel")]
	public BuildingLevel buildingLevelObj;
	#endregion //---------------------------- BuildingLevel ------------------------//

	#region UIButton //---------------------------------------------------//
	[Header("UIEffect")]
	public AssemblyCSharp.SpritesPlusHighlightButton spriteHighlightEffect;
	#endregion //---------------------------- UIButton ------------------------//

	#region Setting //--------------------------------------------------------//
    [Header("Setting")]
    public Vector3 statePosition;
	#endregion //------------------------- Setting ---------------------------//

	#region Sound //--------------------------------------------------------//
	[Header("Sound")]
	public AudioClip audioClip;
	#endregion //------------------------- Sound ---------------------------//

    #region Control //--------------------------------------------------------//
    public void Enter()
    {
    }

    public void Clicked()
    {
    }
    #endregion //----------------------- Control -------------------------//

    #region Init //---------------------------------------------------//
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(FloorBox _floorBox)
    {
        // The order of steps matters: floorBox must be set before CreatePet so that each pet's
        // Init gets it, and subType must be loaded before the switch because GetFarmPetType casts
        // it.
        floorBox = _floorBox;

        this.floorBoxType = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(this.buildingType, GameData_Building.BuildingDataEnum.FloorBoxType);
        this.subType = GameData_Building.GetBuildingValue(this.buildingType, GameData_Building.BuildingDataEnum.SubeType);

        this.buildType = BuildType.BUILD_ANIM_DEFINE_0;

        switch (this.floorBoxType)
        {
        case FloorBox.FloorBoxType.FARM:
            {
                this.CreatePet(this.GetFarmPetType());
            }
            break;
        }

        // A null floor box is accepted here: the building is then set up without a level and keeps
        // whatever its prefab shows.
        if (floorBox != null)
        {
            SetBuildingLevel(floorBox.level);
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(FloorBox _floorBox, BuildType _buildType)
    {
        // This overload sets the building up in the BUILD category, with no table lookup, no pets
        // and no level. buildType is kept for the caller.
        floorBox = _floorBox;
        this.floorBoxType = FloorBox.FloorBoxType.BUILD;
        this.subType = -1;

        this.buildType = _buildType;
    }

    [ContextMenu("InitALLSpriteRenderer")]
    public void InitALLSpriteRenderer()
    {
        // Passing true includes inactive children, so renderers that are switched off at the time
        // are still collected and get sorting orders later.
        this.sprBuildings = this.tranChild.GetComponentsInChildren<SpriteRenderer>(true);

		var renders = this.tranChild.GetComponentsInChildren<MeshRenderer>(true);
		this.renderBuildings = new List<Renderer> ();
		for (int i = 0; i < renders.Length; i++) {
			// Mesh renderers are moved onto the Object2D sorting layer at order 0, so
			// SetOrderLayer can put them in the same order as the sprites.
			renders [i].sortingLayerName = GameLayer.GetString (GameLayer.SortingLayers.Object2D);
			renders [i].sortingOrder = 0;

			renderBuildings.Add (renders [i]);
		}
    }
    #endregion //----------------------- Init ------------------------//

	#region  Lock //---------------------------------------------------//
	public void LockBuilding(bool _lock)
	{
		// When no highlight component was assigned, it is looked up on this GameObject once and
		// then cached in the field.
		if (spriteHighlightEffect == null) {
			spriteHighlightEffect = GetComponent<AssemblyCSharp.SpritesPlusHighlightButton>();
		}

		if (_lock) {
			spriteHighlightEffect.Lock(AssemblyCSharp.SpritesPlusHighlightButton.ColorStyle.Gray);
		} else {
			spriteHighlightEffect.UnLock(AssemblyCSharp.SpritesPlusHighlightButton.ColorStyle.Gray);
		}

		// Farm pets are separate objects, so they get the same gray lock state to match the
		// building.
		switch(floorBoxType)
		{
		case FloorBox.FloorBoxType.FARM:
			{
				if (farmPets != null)
				{
					for (int i = 0; i < farmPets.Count; i++)
					{
						farmPets [i].LockPet (_lock);
					}
				}
			}
			break;
		}
	}

	public void SetLockColor(int _index)
	{
		if (spriteHighlightEffect == null) {
			spriteHighlightEffect = GetComponent<AssemblyCSharp.SpritesPlusHighlightButton>();
		}

		// Same lazy lookup as LockBuilding. For farms, the hue index is passed on to every pet.
		spriteHighlightEffect.SetHue(_index);

		switch(floorBoxType)
		{
		case FloorBox.FloorBoxType.FARM:
			{
				if (farmPets != null)
				{
					for (int i = 0; i < farmPets.Count; i++)
					{
						farmPets [i].SetLockColor (_index);
					}
				}
			}
			break;
		}
	}
	#endregion //---------------------------- Lock ------------------------//

    #region Function //--------------------------------------------------------//
	[ContextMenu("Flip")]
    public void Flip()
    {
        // Toggles the flip. IsFliped reads the sign of tranChild's x scale, so a mirrored child
        // becomes (1,1,1) and an unmirrored one becomes (-1,1,1).
        this.Flip(!this.IsFliped());
    }
	public void Flip(bool _flip)
	{
		// This replaces the whole local scale, so any y or z scale on tranChild is reset to 1.
		this.tranChild.localScale = new Vector3(_flip ? -1 : 1, 1, 1);
	}
	#endregion //----------------------- Function -------------------------//

	#region Pet //---------------------------------------------------//
	public void CreatePet(FarmPet.FarmPetType _petType)
	{
		// A new list replaces the previous pet list on each call.
		this.farmPets = new List<FarmPet>();

		int _number = 0;

		// Sets how many pets to spawn. CHICKEN, GOLDFISH, RABBIT and SHELL get 3; PIG, SHEEP and
		// COW get 2; SNOWMAN gets 1. NULL and any type not listed here get 0.
		switch (_petType) {
		case FarmPet.FarmPetType.NULL:
			_number = 0;
			break;
		case FarmPet.FarmPetType.CHICKEN:
		case FarmPet.FarmPetType.GOLDFISH:
		case FarmPet.FarmPetType.RABBIT:
        case FarmPet.FarmPetType.SHELL:
			_number = 3;
			break;
		case FarmPet.FarmPetType.PIG:
		case FarmPet.FarmPetType.SHEEP:
		case FarmPet.FarmPetType.COW:
			_number = 2;
			break;
		case FarmPet.FarmPetType.SNOWMAN:			
			_number = 1;
			break;
		}

		for (int i = 0; i < _number; i++)
		{
			GameObject _pet = null;
			switch (_petType) {
			case FarmPet.FarmPetType.RABBIT:
				// Rabbits load numbered resources, one per index, so a rabbit farm asks for
				// RABBIT1, RABBIT2 and RABBIT3. The other types load the same resource name every
				// time.
				_pet = FloorObjectLoader.ResLoadBuildingObj (_petType.ToString () + (i + 1));
				break;
			default:
				_pet = FloorObjectLoader.ResLoadBuildingObj (_petType.ToString ());
				break;
			}
			// If a resource fails to load, that pet is skipped, so the list can end up shorter
			// than the count set above.
			if (_pet != null)
			{
				_pet.transform.name = _petType.ToString ();
				_pet.transform.SetParent (this.tranObject);

                // The pet is placed at a random point from the second move pointer, in world
                // space, after it has been parented under tranObject. Rotation and scale are then
                // reset to local identity.
                _pet.transform.position = this.GetMovePointer2().GetMovePoint(this.GetMovePointer2().GetRandomPointID(-1)).position;
				_pet.transform.localEulerAngles = Vector3.zero;
				_pet.transform.localScale = Vector3.one;

				FarmPet _farmPet = _pet.GetComponent<FarmPet> ();
				_farmPet.Init (floorBox);
				this.farmPets.Add (_farmPet);

				// The pet's BPetAnim is registered with the building animation. Pets without one
				// are ignored there.
				this.AddPetAnim (_pet.GetComponent<BPetAnim>());
			}
		}
	}

	#endregion //----------------------- Pet -------------------------//

    #region Function //--------------------------------------------------------//
    public void BuildMonster()
    {
        // Passes false to the war building. This throws if the building has no WarBuilding
        // assigned.
        this.GetWarBuilding().BuildMonster(false);
    }
    #endregion //----------------------- Function -------------------------//

    #region 動畫播放系統 //--------------------------------------------------------//
    /// <summary>
    /// 播放動畫
    /// </summary>
    public void PlayAnim(BuildingAnim _anim)
    {
        switch (_anim)
        {
            case BuildingAnim.NULL:
                break;
            case BuildingAnim.FADE_IN:
                this.FadeIn();
                break;
            case BuildingAnim.FADE_OUT:
                this.FadeOut();
                break;
            case BuildingAnim.WORKING:
                this.PlayWorkingAnim();
                break;
            case BuildingAnim.CLICK:
                this.Click();
                break;
        }
    }
    /// <summary>
    /// 淡入動畫
    /// </summary>
    public void FadeIn()
    {
        // Pauses any tween already running on the child, so that a FADE_OUT that is still playing
        // cannot fight this one.
        LeanTween.pause(this.tranChild.gameObject);

        // The child starts 1 unit above its rest position and drops back over 0.1 seconds. The
        // completion callback snaps it to exactly (0,0,0).
        this.tranChild.localPosition = new Vector3(0, 1, 0);
        LeanTween.moveLocal(this.tranChild.gameObject, new Vector3(0, 0, 0), 0.1f).setOnComplete
        (
            ()=> 
            { 
                this.tranChild.localPosition = new Vector3(0, 0, 0); 
            }
        );
    }
    /// <summary>
    /// 淡出動畫
    /// </summary>
    public void FadeOut()
    {
        LeanTween.pause(this.tranChild.gameObject);

        this.tranChild.localPosition = new Vector3(0, 0, 0);
        // The child rises 1 unit over 0.1 seconds, and then the completion callback puts it back
        // at (0,0,0). It is only moved away from rest while the tween runs.
        LeanTween.moveLocal(this.tranChild.gameObject, new Vector3(0, 1, 0), 0.1f).setOnComplete
        (
            ()=> 
            { 
                this.tranChild.localPosition = new Vector3(0, 0, 0);
            }
        );
    }

    public void Click()
    {
		if (GetBuildingAnim () != null) {
			this.buildingAnim.Click ();
		}
    }

    public void EndWorkingAnim()
    {
        this.InitWorkingAnim();
    }

	public void AddPetAnim(BPetAnim _petAnim)
	{
		if (GetBuildingAnim () != null) {
			if (_petAnim != null) {
				this.buildingAnim.AddPetAnim (_petAnim);
			}
		}
	}

    public void InitWorkingAnim()
    {
        if (GetBuildingAnim() != null)
        {
            // Index 0 is passed to the building animation's Init. EndWorkingAnim goes through here
            // too.
            this.buildingAnim.Init(0);
        }
    }
    public void PlayWorkingAnim()
    {
        if (GetBuildingAnim() != null)
        {
            // This needs floorBox to be set by Init. With a worker present, the animation gets
            // that actor's mode ID and the building's current sorting order. Without one, it plays
            // with (0,0).
            var _worker = this.floorBox.GetWorker();
            if (_worker != null)
            {
                var _actorId = _worker.GetActorID();
                var _actor = StaticHelper.GetActor(_actorId);
                this.buildingAnim.Play((int)_actor.getModeID(), GetOrderLayer());
            }
            else
            {
                this.buildingAnim.Play(0, 0);
            }
        }
    }
    public void StopWorkingAnim()
    {
		if (GetBuildingAnim () != null) {
			this.buildingAnim.Stop ();
		}
    }
    #endregion //----------------------- 動畫播放系統 -------------------------//

    #region 圖層顯示設置 //--------------------------------------------------------//
    /// <summary>
    /// 圖層顯示設置
    /// </summary>
    public void SetOrderLayer(int _orderLayer)
    {
        // The same order is written to every sprite, to every pet and, for 3D buildings, to every
        // collected mesh renderer. GetOrderLayer can therefore read it back from the first sprite
        // alone.
        if (this.sprBuildings != null)
        {
            for (int i = 0; i < this.sprBuildings.Length; i++)
            {
                this.sprBuildings[i].sortingOrder = _orderLayer;
            }
        }

        if (this.farmPets != null)
        {
            for (int i = 0; i < this.farmPets.Count; i++)
            {
                this.farmPets[i].SetOrderLayer(_orderLayer);
            }
        }

		if (this.use3DModel && this.renderBuildings != null)
		{
			for (int i = 0; i < this.renderBuildings.Count; i++)
			{
				this.renderBuildings[i].sortingOrder = _orderLayer;
			}
		}
    }

	/// <summary>
	/// 建築物件等級
	/// </summary>
	public void SetBuildingLevel(int _level)
	{
		// Only levels above 1 are applied. At level 1 or below, the level object keeps its prefab
		// state.
		if (this.buildingLevelObj != null && _level > 1) 
		{
			this.buildingLevelObj.SetLevel (_level);
		}
	}

    public SpriteRenderer[] GetSpriteRenderer()
    {
        return this.sprBuildings;
    }

    public int GetOrderLayer()
    {
        // Returns 0 when there are no sprites. For example, a 3D-only building whose order was set
        // to 5 still reports 0 here.
        if (this.sprBuildings != null && this.sprBuildings.Length > 0)
        {
            return this.sprBuildings[0].sortingOrder;
        }
        return 0;
    }
    #endregion //----------------------- 圖層顯示設置 -------------------------//

    #region 獲取數值 //--------------------------------------------------------//
    /// <summary>
    /// 獲取反轉數值
    /// </summary>
    public bool IsFliped()
    {
        // A negative x scale on the child is what Flip(true) writes, so this works as the stored
        // flip state.
        return (this.tranChild.localScale.x < 0);
    }
    /// <summary>
    /// 有建築動畫
    /// </summary>
    public bool HadBuildingAnim()
    {
        return (this.GetBuildingAnim() != null);
    }
    /// <summary>
    /// 有建築音效
    /// </summary>
    public bool HadBuildingClickSound()
    {
        if (this.HadBuildingAnim())
        {
            // Click sound is only reported for buildings with an animation component. Any other
            // building returns false.
            return this.GetBuildingAnim().HadClickSound();
        }
        return false;
    }
    /// <summary>
    /// 獲取建築類型
    /// </summary>
    public Building.BuildingType GetBuildingType()
    {
        return (Building.BuildingType)this.buildingType;
    }
    /// <summary>
    /// 獲取建築類型index
    /// </summary>
    public int GetBuildingTypeIndex()
    {
        return (int)this.buildingType;
    }
    /// <summary>
    /// 獲取建築所代表的樓層種類
    /// </summary>
    public FloorBox.FloorBoxType GetFloorBoxType()
    {
        return (FloorBox.FloorBoxType)this.floorBoxType;
    }
    /// <summary>
    /// 獲取建築所代表的樓層種類index
    /// </summary>
    public int GetFloorBoxTypeIndex()
    {
        return (int)this.floorBoxType;
    }

    /// <summary>
    /// 獲取子類型
    /// </summary>
    public int GetSubType()
    {
        return this.subType;
    }
    /// <summary>
    /// 獲取農場動物種類
    /// </summary>
    public FarmPet.FarmPetType GetFarmPetType()
    {
        // This cast only makes sense for FARM buildings, because subType holds the value from the
        // data table for whatever category this building is in.
        return (FarmPet.FarmPetType)this.subType;
    }
    /// <summary>
    /// 獲取倉庫種類
    /// </summary>
    public StoreHouse.StoreType GetStoreType()
    {
        return (StoreHouse.StoreType)this.subType;
    }
	/// <summary>
	/// 獲取工作種類
	/// </summary>
	public ActorWorker.WorkingType GetWorkingType()
	{
		// Only RUBBLISH buildings pass their sub-type on as the work type. Every other category
		// reports Work_In_Building.
		if (this.floorBoxType == FloorBox.FloorBoxType.RUBBLISH)
		{
			return (ActorWorker.WorkingType)this.subType;
		}
		else
		{
			return ActorWorker.WorkingType.Work_In_Building;
		}
	}

	/// <summary>
	/// 獲取個人移動點
	/// </summary>
	public MovePointer GetMovePointer()
	{
		// A level object, when present, supplies the move pointer instead, and the local one is
		// ignored.
		if (this.buildingLevelObj != null) 
		{
			return this.buildingLevelObj.GetMovePointer ();
		}
		// The pointer is looked up on tranMovePoint and cached on the first call. When it is
		// missing, a message is logged and null is returned.
		if (this.movePointer == null) 
		{
			movePointer = this.tranMovePoint.GetComponent<MovePointer> ();
			if (movePointer == null) 
			{
				Debug.Log ("Miss MovePointer!!! " + this.buildingType.ToString ());
			}
		}
		return this.movePointer;
	}

    public MovePointer GetMovePointer2()
    {
        if (this.movePointer2 == null)
        {
            // Same lazy lookup as GetMovePointer, with no level-object override. CreatePet uses it
            // to place pets.
            movePointer2 = this.tranMovePoint2.GetComponent<MovePointer>();
            if (movePointer2 == null)
            {
                Debug.Log("Miss MovePointer(2)!!! " + this.buildingType.ToString());
            }
        }
        return this.movePointer2;
    }
	/// <summary>
	/// 獲取建築動畫
	/// </summary>
	public BuildingAnimation GetBuildingAnim()
	{
		return this.buildingAnim;
	}
	/// <summary>
	/// 獲取戰爭建築
	/// </summary>
	public WarBuilding GetWarBuilding()
	{
		return this.warBuilding;
	}
	/// <summary>
	/// 獲取執行這件事情的樓層
	/// </summary>
	public FloorBox GetFloorBox()
	{
		return floorBox;
	}
	/// <summary>
	/// 獲取音效
	/// </summary>
	public AudioClip GetAudioClip()
	{
		return this.audioClip;
	}

	/// <summary>
	/// 獲取大冒險建築
	/// </summary>
	public AdventureBuilding GetAdventureBuilding()
	{
		return this.adventureBuilding;
	}
    #endregion //----------------------- 獲取數值 -------------------------//

    #region Test //---------------------------------------------------//
    [ContextMenu("ReNameWithBuidingType")]
    public void ReNameWithBuidingType()
    {
        this.transform.name = this.buildingType.ToString();
    }
    [ContextMenu("SetBuidingTypeWithPrefName")]
    public void SetBuidingTypeWithPrefName()
    {
        // Lets a prefab named exactly after an enum member get its type from that name, the
        // reverse of ReNameWithBuidingType.
        this.buildingType = GetBuildingTypeWithString(this.transform.name);
    }
    [ContextMenu("PrintAllBuildingType")]
    public void PrintAllBuildingType()
    {
        int _typeNumber = System.Enum.GetValues(typeof(Building.BuildingType)).Length;
        for (int i = 0; i < _typeNumber; i++)
        {
            // Logs each building type with its floor-box category from the data table. The cast
            // from i relies on the enum values running from 0 with no gaps.
            Debug.Log((Building.BuildingType)i + " " + GameData_Building.GetBuildingValue((Building.BuildingType)i, GameData_Building.BuildingDataEnum.FloorBoxType));
        }
    }

    public Building.BuildingType GetBuildingTypeWithString(string _str)
    {
        for (int i = 0; i < System.Enum.GetNames(typeof(Building.BuildingType)).Length; i++)
        {
            // Compares the name exactly, case included. Because the loop walks the values 0 to
            // 120, this only finds every member while the values stay contiguous.
            if (((Building.BuildingType)i).ToString() == _str)
            {
                return (Building.BuildingType)i;
            }
        }
        // When no name matches, the result is the value-0 member, so a misnamed prefab quietly
        // becomes the NULL type.
        return Building.BuildingType._0_NULL_0_NULL_0_0;
    }

    public void SetSODefault()
    {
        // Only sprites are changed here. The mesh renderers moved to Object2D by
        // InitALLSpriteRenderer keep that layer.
        for (int i = 0; i < this.sprBuildings.Length; i++)
        {
            this.sprBuildings[i].sortingLayerID = 0;
        }
    }

    #endregion //----------------------- Test -------------------------//
}
