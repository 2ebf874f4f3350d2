// The host's part: the main world's objects and the prefab templates it loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using AssemblyCSharp;

public static partial class Scenes
{
	/// <summary>The tile (also the adventure map's), and the pick-ups the main UI's item layer copies
	/// (GameItemController.itemObj and advGiftBoxObj).</summary>
	public static FloorBox floorBoxTemplate;
	public static GameObjItem itemTemplate;
	public static GameObjAdvGiftBox advGiftBoxTemplate;
	static Cloud cloudTemplate;

	/// <summary>
	/// Actor types made as monsters; the order matters, because a war building picks from it by
	/// index.
	/// </summary>
	static readonly GameData_Actor.ActorType[] monsterTypes = { GameData_Actor.ActorType.Mummy, GameData_Actor.ActorType.Ghost, GameData_Actor.ActorType.Spider };

	/// <summary>
	/// Called from Register once the inactive prefab holder exists, which Template parents every
	/// template to; the tile template is built last, after the floor, building, pet, monster and
	/// actor resources.
	/// </summary>
	static void RegisterWorldPrefabs()
	{
		// Floor types 0 through Floor23 inclusive, each under Floor plus its number: n = 5
		// registers Floor5 with the template of type 5.
		for (int n = 0; n <= (int)Floor.FloorType.Floor23; n++)
			Host.RegisterResource(FloorObjectLoader.PATH_FLOOR + "Floor" + n, FloorTemplate((Floor.FloorType)n).gameObject);
		foreach (Building.BuildingType type in Enum.GetValues(typeof(Building.BuildingType)))
			Host.RegisterResource(FloorObjectLoader.PATH_BUILDING + type, BuildingTemplate(type.ToString(), type).gameObject);
		// The build animation uses the empty building type under another name, so name differs
		// from type.ToString() and the template skips the farm, war and adventure parts.
		Host.RegisterResource(FloorObjectLoader.PATH_BUILDING + Building.BuildType.BUILD_ANIM_DEFINE_0, BuildingTemplate(Building.BuildType.BUILD_ANIM_DEFINE_0.ToString(), Building.BuildingType._0_NULL_0_NULL_0_0).gameObject);
		// Every pet but NULL; a rabbit gets three templates, RABBIT1 to RABBIT3, the others one
		// named after the type, each a Model sprite with the grey effect over it.
		foreach (FarmPet.FarmPetType pet in Enum.GetValues(typeof(FarmPet.FarmPetType)))
			if (pet != FarmPet.FarmPetType.NULL)
				foreach (var name in pet == FarmPet.FarmPetType.RABBIT ? new[] { "RABBIT1", "RABBIT2", "RABBIT3" } : new[] { pet.ToString() })
					Host.RegisterResource(FloorObjectLoader.PATH_BUILDING_OBJ + name, Template<FarmPet>(name, p => Greying(p, Look(p, "Model", "Sprites/BuildingObj/" + name))).gameObject);
		foreach (Monster.MonsterType type in Enum.GetValues(typeof(Monster.MonsterType)))
			Host.RegisterResource(FloorObjectLoader.PATH_MONSTER + type, Template<Monster>(type.ToString(), m =>
			{
				m.monsterType = type;
				// The monster template holds no tile; Drop destroys the wired blank and leaves
				// null.
				m.floorBox = Drop(m.floorBox);
				m.tranModel.SetParent(m.tranChild, false);
				m.sprMonster = new[] { Look(m.tranModel, "Sprite", "Sprites/Monster/" + type) };
				m.spriteHighlightEffect = Greying(m, m.sprMonster[0]);
			}).gameObject);
		// Each actor type gets two resources: the full actor and an in-water model that shows only
		// its IDLE_0 picture.
		foreach (GameData_Actor.ActorType type in Enum.GetValues(typeof(GameData_Actor.ActorType)))
		{
			Host.RegisterResource(ActorObjectLoader.PATH_ACTOR + type, ActorTemplate(type).gameObject);
			Host.RegisterResource(ActorObjectLoader.PATH_INWATER_ACTOR + type + "_INWATER", Template<ActorModel>(type + "_INWATER", m => Look(m, "Model", "Sprites/Character/" + type + "/IDLE_0")).gameObject);
		}
		// Built after the loop above; BuildWorld and BuildAdventure read it later.
		floorBoxTemplate = FloorBoxTemplate();
		cloudTemplate = Template<Cloud>("Cloud", c => { c.tranSelf = c.transform; Look(c.tranMain, "Sprite", "Sprites/Cloud"); });
		itemTemplate = Template<GameObjItem>("GameObjItem", i => PickUp(i, RayCastCall_Item.ItemType.ITEM));
		advGiftBoxTemplate = Template<GameObjAdvGiftBox>("GameObjAdvGiftBox", i => PickUp(i, RayCastCall_Item.ItemType.ADVGIFTBOX));
	}

	/// <summary>
	/// Runs first among the main scene's builders after the manager and sound objects, so these
	/// controllers exist before the UI and adventure builders refer to them.
	/// </summary>
	static void BuildWorld()
	{
		Make<GameController>("GameController", null, game =>
		{
			// Three clouds on a diagonal: i = 0 at (-6, 2), i = 1 at (-1, -1), i = 2 at (4, -4),
			// all at z -2.
			for (int i = 0; i < 3; i++)
				Child<CloudObj>(game.cloudObjController, "CloudObj" + i, c => { c.transform.localPosition = new Vector3(-6f + i * 5f, 2f - i * 3f, -2f); Look(c, "Sprite", "Sprites/Cloud"); });
			game.cloudObjController.SearchALLCloud();
		});
		Make<FloorController>("FloorController", null, floors => { floors.floorBoxObj = floorBoxTemplate.gameObject; floors.cloudObj = cloudTemplate.gameObject; });
		Make<ActorController>("ActorController");
		// An EventSystem already current is reused; otherwise one is made.
		var events = EventSystem.current != null ? EventSystem.current : Make<EventSystem>("EventSystem");
		// The custom input module is added only where absent, so the EventSystem never holds two.
		if (events.GetComponent<CustomStandaloneInputModule>() == null) events.gameObject.AddComponent<CustomStandaloneInputModule>();
		Make<CameraMove>("Main Camera", null, camera =>
		{
			camera.selfCamera = camera.gameObject.AddComponent<Camera>();
			camera.tranCamera = camera.transform;
			camera.eventSystem = events;
			camera.moveRange = new Vector2(5f, 3f);
		});
	}

	// ---------------------------------------------------------------- templates
	/// <summary>One tile: the ground, the building and actor layers, state icons, signs, fences and label.</summary>
	static FloorBox FloorBoxTemplate()
	{
		return Template<FloorBox>("FloorBox", fb =>
		{
			fb.self = fb;
			// Floor, building and monster are dropped to null, so a fresh tile holds none until
			// the game places them.
			fb.floor = Drop(fb.floor);
			fb.building = Drop(fb.building);
			fb.monster = Drop(fb.monster);
			fb.tranSelf = fb.transform;
			// The tile's own tap handler, which the edit icons below forward to.
			fb.rayCastCall = fb.gameObject.AddComponent<RayCastCall>();
			fb.tranFloor.SetParent(fb.tranChild, false);
			fb.tranBuilding.SetParent(fb.tranChild, false);
			fb.tranStatePointY.SetParent(fb.tranState, false);
			// Five signs under the state layer, each a sprite named after the sign, all hidden at
			// first.
			foreach (var sign in new[] { fb.tranArrow, fb.tranSubmit, fb.tranMonsterIcon, fb.tranLuckDropIcon, fb.tranRequire })
			{
				sign.SetParent(fb.tranState, false);
				Look(sign, "Sprite", "Sprites/State/" + sign.name);
				sign.gameObject.SetActive(false);
			}
			// The request icon starts with no sprite; a null path skips the load.
			fb.sprRequire = Look(fb.tranRequire, "Icon", null);
			fb.scaleRequire = fb.tranRequire.gameObject.AddComponent<ScaleOnce3DUI>();
			for (int i = 0; i < 4; i++)
				fb.fences.Add(Look(fb.tranChild, "Fence" + i, "Sprites/Fence" + i));
			fb.txtFloorBox = fb.tranFloorBoxText.gameObject.AddComponent<TextMesh>();
			fb.tranTextBG.SetParent(fb.tranFloorBoxText, false);
			fb.tranFloorBoxText.gameObject.SetActive(false);
			// Wired again so the components added above get their fields filled; the two lines
			// after it then set the scale effect's transforms.
			Host.Wire(fb.gameObject);
			fb.scaleRequire.tranSelf = fb.tranRequire;
			fb.scaleRequire.tranChild = fb.sprRequire.transform;

			var icon = fb.stateIcon;
			icon.transform.SetParent(fb.tranStatePointY, false);
			icon.stateUISize.transform.SetParent(icon.transform, false);
			icon.tranEditor.SetParent(icon.stateUISize.transform, false);
			// One node per state icon type; flip, move and delete go under the editor layer, the
			// rest under the sized layer.
			foreach (FloorBoxStateIcon.StateIconType type in Enum.GetValues(typeof(FloorBoxStateIcon.StateIconType)))
			{
				bool edit = type == FloorBoxStateIcon.StateIconType.FLIP_BUILDING || type == FloorBoxStateIcon.StateIconType.MOVE_BUILDING || type == FloorBoxStateIcon.StateIconType.DELETE_BUILDING;
				var state = Part(edit ? icon.tranEditor : icon.stateUISize.transform, type.ToString());
				var look = Look(state, "Sprite", "Sprites/State/" + type);
				StateTimer timer = null;
				// Only build and wait-working get a bar timer; every other type adds null to
				// stateTimers, so stateIcons and stateTimers keep the same length and enum order.
				if (type == FloorBoxStateIcon.StateIconType.BUILD || type == FloorBoxStateIcon.StateIconType.WAIT_WORKING)
				{
					timer = state.gameObject.AddComponent<StateTimer>();
					Host.Wire(state.gameObject);
					timer.timerType = StateTimer.TimerType.Bar;
					timer.tranSelf = state;
					timer.tranTimeBar.SetParent(timer.tranTimeBarChild, false);
				}
				if (edit)
				{
					// Each edit icon forwards its tap to the tile's handler with its own caller:
					// flip, move or delete.
					var call = state.gameObject.AddComponent<RayCastCall>();
					call.rayType = RayCastCall.RayType.CHILD;
					call.caller = type == FloorBoxStateIcon.StateIconType.FLIP_BUILDING ? RayCastCall.Caller.STATE_FLIP : type == FloorBoxStateIcon.StateIconType.MOVE_BUILDING ? RayCastCall.Caller.STATE_MOVE : RayCastCall.Caller.STATE_DELETE;
					call.rayCastTarget = fb.rayCastCall;
				}
				if (type == FloorBoxStateIcon.StateIconType.FINISH_WORKING)
				{
					// The working icon moves under this node and drops its own renderer for the
					// node's sprite; sprWorkTypes gets one sprite per BuildingWorkType in enum
					// order, which WorkingIcon.SetWorkType indexes by the type's number, skipping
					// numbers past the list's end.
					icon.workingIcon.transform.SetParent(state, false);
					Drop(icon.workingIcon.sprIcon);
					icon.workingIcon.sprIcon = look;
					foreach (FloorBox.BuildingWorkType work in Enum.GetValues(typeof(FloorBox.BuildingWorkType)))
						icon.workingIcon.sprWorkTypes.Add(Resources.Load<Sprite>("Sprites/WorkType/" + work));
				}
				state.gameObject.SetActive(false);
				icon.stateIcons.Add(state);
				icon.stateTimers.Add(timer);
			}
		});
	}

	static Floor FloorTemplate(Floor.FloorType type)
	{
		return Template<Floor>(type.ToString(), floor =>
		{
			floor.floorType = type;
			floor.tranSelf = floor.transform;
			floor.tranModel.SetParent(floor.tranChild, false);
			floor.tranBuilding.SetParent(floor.tranChild, false);
			// The building layer sits 0.2 above the floor's centre.
			floor.tranBuilding.localPosition = new Vector3(0f, 0.2f, 0f);
			floor.sprFloors = new[] { Look(floor.tranModel, "Sprite", "Sprites/Floor/" + type) };
			floor.tranMovePoint.SetParent(floor.tranChild, false);
			floor.movePointer = WalkPoints(floor.tranMovePoint);
			floor.spriteHighlightEffect = Greying(floor, floor.sprFloors[0]);
			TapForward(floor, RayCastCall.Caller.FLOOR);
		});
	}

	/// <summary>A building of the type (its table row sets kind and sub type at Init), with its
	/// look per level, its walk points, and the parts its kind reads.</summary>
	static Building BuildingTemplate(string name, Building.BuildingType type)
	{
		return Template<Building>(name, building =>
		{
			building.buildingType = type;
			// The wired blanks are dropped; movePointer is made again just below, the others are
			// set only for the kinds that need them.
			building.buildingAnim = Drop(building.buildingAnim);
			building.warBuilding = Drop(building.warBuilding);
			building.adventureBuilding = Drop(building.adventureBuilding);
			building.movePointer = Drop(building.movePointer);
			building.movePointer2 = Drop(building.movePointer2);
			building.tranModel.SetParent(building.tranChild, false);
			building.tranObject.SetParent(building.tranChild, false);
			building.tranMovePoint.SetParent(building.tranChild, false);
			building.movePointer = WalkPoints(building.tranMovePoint);
			building.statePosition = new Vector3(0f, 1.5f, 0f);
			var level = building.buildingLevelObj;
			level.transform.SetParent(building.tranModel, false);
			var sprites = new List<SpriteRenderer>();
			// Three looks, for levels 1, 4 and 7, named like name_4; only level 1 starts shown,
			// and every level shares the one set of walk points.
			foreach (int from in new[] { 1, 4, 7 })
			{
				var look = Look(level, "Level" + from, "Sprites/Building/" + name + "_" + from);
				look.gameObject.SetActive(from == 1);
				sprites.Add(look);
				level.buildingObj.Add(new BuildingLevelGroup { level = from, building = look.transform });
				level.movePointer.Add(building.movePointer);
			}
			building.sprBuildings = sprites.ToArray();
			// Made with no single sprite, then aimed at all three level sprites.
			building.spriteHighlightEffect = Greying(building, null);
			building.spriteHighlightEffect.targetSpriteArray = building.sprBuildings;
			TapForward(building, RayCastCall.Caller.BUILDING);
			var kind = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(type, GameData_Building.BuildingDataEnum.FloorBoxType);
			// Only templates named after their type get kind parts, which leaves out the build
			// animation.
			if (name == type.ToString() && kind == FloorBox.FloorBoxType.FARM)
			{
				building.tranMovePoint2.SetParent(building.tranChild, false);
				building.movePointer2 = WalkPoints(building.tranMovePoint2);
			}
			if (name == type.ToString() && kind == FloorBox.FloorBoxType.WAR)
			{
				building.warBuilding = building.gameObject.AddComponent<WarBuilding>();
				building.warBuilding.building = building;
				// The war building's actor is picked by sub type modulo three: sub type 4 gives
				// index 1, Ghost.
				building.warBuilding.actorsType = new List<GameData_Actor.ActorType> { monsterTypes[GameData_Building.GetBuildingValue(type, GameData_Building.BuildingDataEnum.SubeType) % monsterTypes.Length] };
			}
			if (name == type.ToString() && kind == FloorBox.FloorBoxType.ADVENTURE)
			{
				building.adventureBuilding = building.gameObject.AddComponent<AdventureBuilding>();
				building.adventureBuilding.tranChild = building.tranObject;
			}
			// Wired after the kind components are added so their fields are filled; the adventure
			// building's wired monster is then dropped.
			Host.Wire(building.gameObject);
			if (building.adventureBuilding != null) building.adventureBuilding.monster = Drop(building.adventureBuilding.monster);
		});
	}

	/// <summary>A character or monster: the components on the root, the walking body as a child
	/// holding the sprite and the state icons.</summary>
	static ActorObject ActorTemplate(GameData_Actor.ActorType type)
	{
		return Template<ActorObject>(type.ToString(), actor =>
		{
			// An actor is a monster when its type is in monsterTypes.
			bool monster = Array.IndexOf(monsterTypes, type) >= 0;
			var go = actor.gameObject;
			var mover = go.AddComponent<ActorMovePointer>();
			var worker = go.AddComponent<ActorWorker>();
			var war = go.AddComponent<ActorWar>();
			var icons = go.AddComponent<ActorStateIcon>();
			var spriter = go.AddComponent<ActorSpriteAnimation>();
			var call = go.AddComponent<RayCastCall_Actor>();
			// All six components are added before the one Wire call, so they are filled together.
			Host.Wire(go);
			actor.actorType = monster ? ActorObject.ActorType.Monster : ActorObject.ActorType.Actor;
			actor.tranSelf = actor.transform;
			// ActorObject's own [SerializeField] references to the root's components.
			var refs = new Dictionary<string, Component> { { "actorMover", mover }, { "actorWorker", worker }, { "actorWar", war }, { "actorStateIcon", icons }, { "actorSpriter", spriter } };
			// ActorObject's private fields: each wired blank is destroyed, then the field takes
			// the root's component.
			foreach (var pair in refs)
			{
				var field = typeof(ActorObject).GetField(pair.Key, BindingFlags.Instance | BindingFlags.NonPublic);
				Drop((Component)field.GetValue(actor));
				field.SetValue(actor, pair.Value);
			}
			// Only monsters answer taps on the body as MONSTER; others get NULL.
			call.caller = monster ? RayCastCall_Actor.Caller.MONSTER : RayCastCall_Actor.Caller.NULL;

			var body = Part(actor, "Body");
			mover.tranActor = body;
			worker.tranSelf = actor.transform;
			worker.tranChild = Part(body, "Child");
			worker.tranRoation = worker.tranChild;
			// The sprite renderer starts empty; the frames below are loaded into the action list.
			spriter.sprActor = Look(worker.tranChild, "Sprite", null);
			// Each action type gets two frames, action_0 and action_1 from the type's folder, and
			// an empty up list.
			foreach (ActorSpriteAnimation.ActionType action in Enum.GetValues(typeof(ActorSpriteAnimation.ActionType)))
				spriter.actionSprites.Add(new ActorSpriteAnimation.ActionSprite { actionType = action, upSprites = new List<Sprite>(),
					sprites = new List<Sprite> { Resources.Load<Sprite>("Sprites/Character/" + type + "/" + action + "_0"), Resources.Load<Sprite>("Sprites/Character/" + type + "/" + action + "_1") } });
			war.sprs = new[] { spriter.sprActor };
			war.monster = Drop(war.monster);

			actor.tranState.SetParent(body, false);
			actor.tranStatePointY.SetParent(actor.tranState, false);
			actor.tranStatePointY.localPosition = new Vector3(0f, 1f, 0f);
			// Each state icon node forwards taps to the root's handler; TIMER is the only one kept
			// out of stateIcons and instead holds the bar timer.
			foreach (ActorStateIcon.StateIconType state in Enum.GetValues(typeof(ActorStateIcon.StateIconType)))
			{
				var node = Part(actor.tranStatePointY, state.ToString());
				Look(node, "Sprite", "Sprites/ActorState/" + state);
				var child = node.gameObject.AddComponent<RayCastCall_Actor>();
				child.rayType = RayCastCall_Actor.RayType.CHILD;
				child.caller = state == ActorStateIcon.StateIconType.TIMER ? RayCastCall_Actor.Caller.TIMER : RayCastCall_Actor.Caller.STATE_ICON;
				child.rayCastTarget = call;
				node.gameObject.SetActive(false);
				if (state != ActorStateIcon.StateIconType.TIMER) { icons.stateIcons.Add(node); continue; }
				icons.stateTimer = node.gameObject.AddComponent<StateTimer>();
				Host.Wire(node.gameObject);
				icons.stateTimer.timerType = StateTimer.TimerType.Bar;
				icons.stateTimer.tranSelf = node;
				icons.stateTimer.tranTimeBar.SetParent(icons.stateTimer.tranTimeBarChild, false);
			}
		});
	}

	static void PickUp(Component item, RayCastCall_Item.ItemType type)
	{
		item.gameObject.AddComponent<RayCastCall_Item>().itemType = type;
		Look(item, "Sprite", "Sprites/Item/" + type);
	}

	// ---------------------------------------------------------------- shared shapes
	static Transform Part(Component parent, string name)
	{
		var t = new GameObject(name).transform;
		t.SetParent(parent.transform, false);
		return t;
	}

	static SpriteRenderer Look(Component parent, string name, string path)
	{
		// Goes through Child and Make, so the sprite is set before the renderer's object is
		// active; a null path leaves it unset.
		return Child<SpriteRenderer>(parent, name, s => { if (path != null) s.sprite = Resources.Load<Sprite>(path); });
	}

	/// <summary>The grey/hue effect on the root, over the given sprite.</summary>
	static SpritesPlusHighlightButton Greying(Component root, SpriteRenderer sprite)
	{
		var effect = root.gameObject.AddComponent<SpritesPlusHighlightButton>();
		// Wired after the effect is added so its fields are filled before targetSprite is set; a
		// null sprite is allowed, as buildings use.
		Host.Wire(root.gameObject);
		effect.targetSprite = sprite;
		return effect;
	}

	/// <summary>A part's tap handler: forwards to the tile's handler, which the tile sets.</summary>
	static void TapForward(Component part, RayCastCall.Caller caller)
	{
		var call = part.gameObject.AddComponent<RayCastCall>();
		call.rayType = RayCastCall.RayType.CHILD;
		call.caller = caller;
	}

	/// <summary>Five walk points on a tile (centre, then round it), each linked to the centre and
	/// to its neighbours round the ring.</summary>
	static MovePointer WalkPoints(Transform layer)
	{
		var pointer = layer.gameObject.AddComponent<MovePointer>();
		Host.Wire(layer.gameObject);
		pointer.tranMoveLayer = layer;
		// Centre (0, 0.3), then left, top, right and bottom around it.
		var offsets = new[] { new Vector3(0f, 0.3f, 0f), new Vector3(-0.8f, 0.3f, 0f), new Vector3(0f, 0.6f, 0f), new Vector3(0.8f, 0.3f, 0f), new Vector3(0f, 0f, 0f) };
		var points = new List<MovePoint>();
		for (int i = 0; i < offsets.Length; i++)
		{
			int id = i;
			// pointID equals the point's index in offsets and in points.
			points.Add(Child<MovePoint>(layer, "Point" + id, p => { p.pointID = id; p.transform.localPosition = offsets[id]; }));
		}
		for (int i = 1; i < points.Count; i++)
		{
			points[0].nextPoints.Add(points[i]);
			// Point i links to the centre and its two ring neighbours, wrapping at the ends: point
			// 1 gets 0, 4 and 2; point 4 gets 0, 3 and 1.
			points[i].nextPoints.AddRange(new[] { points[0], points[i == 1 ? points.Count - 1 : i - 1], points[i == points.Count - 1 ? 1 : i + 1] });
		}
		foreach (var p in points)
		{
			var local = new LocalMovePoint();
			local.Init(p.transform);
			pointer.movePoints.Add(local);
		}
		return pointer;
	}
}
