// The host's part: the first scene (the logo and loading screen) and the data viewer scenes (the
// editor tools that list the game's tables).
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildFirst()
	{
		Make<Camera>("Main Camera");
		Make<FirstSceneView>("FirstSceneView", null, view =>
		{
			view.bgColor = new[] { Color.white, Color.black };
			view.tranMainPage.gameObject.SetActive(false);
			view.txtMsg.gameObject.SetActive(false);
		});
	}

	static void RegisterViewers()
	{
		Viewer<Printer_Main>(GameConfig.EDITOR_DISPLAYER_MAIN, p =>
		{
			Connect(p.ButtonClick, p.btnPlay, p.btnBuildingData, p.btnMissionData, p.btnMissionListData, p.btnUnLockAreaData);
			Make<Printer_Color>("Printer_Color", null, c =>
			{
				c.rowColorObj = Row<Image>(c, "RowColor").gameObject;
				c.rowTxtObj = Row<Text>(c, "RowTxt").gameObject;
			});
			Make<Printer_ALLActor>("Printer_ALLActor");
		});
		Viewer<Printer_Building>(GameConfig.EDITOR_DISPLAYER_BUILDING, p =>
		{
			Connect(p.ButtonClick, p.btnExit);
			p.rowBuildingObj = Row<PBuildingRowObj>(p, "RowBuilding", r =>
			{
				r.rowObj = Row<ResTypeAndValueRowObj>(r, "RowRes").gameObject;
				Prices(r.buyBuildingBox);
			}).gameObject;
			Make<Printer_GameData_Building>("Printer_GameData_Building");
		});
		Viewer<Printer_MissionData>(GameConfig.EDITOR_DISPLAYER_MISSIONDATA, p =>
		{
			Connect(p.ButtonClick, p.btnExit);
			p.rowMissionObj = Row<PMissionRowObj>(p, "RowMission", r => r.rowObj = Row<ResTypeAndValueRowObj>(r, "RowRes").gameObject).gameObject;
		});
		Viewer<Printer_MissionList>(GameConfig.EDITOR_DISPLAYER_MISSIONLIST, p =>
		{
			Connect(p.ButtonClick, p.btnExit);
			p.rowMissionObj = Row<PMissionListRowObj>(p, "RowMission", r => r.rowObj = Row<MissionListRowObj>(r, "RowReq").gameObject).gameObject;
		});
		Viewer<Printer_UnLockFloorBox>(GameConfig.EDITOR_DISPLAYER_UNLOCKFLOOR, p =>
		{
			Connect(p.ButtonClick, p.btnExit);
			p.rowBuildingObj = Row<PUnLockFBRowObj>(p, "RowUnLock", r => r.rowObj = Row<ResTypeAndValueRowObj>(r, "RowRes").gameObject).gameObject;
		});
	}

	/// <summary>Registers a viewer scene: a camera and the printer; setup sets the printer's row
	/// templates and buttons and adds the scene's other tools.</summary>
	static void Viewer<T>(string scene, Action<T> setup) where T : Component
	{
		Host.RegisterScene(scene, () => { Make<Camera>("Main Camera"); Make(typeof(T).Name, null, setup); });
	}

	/// <summary>A row template as a viewer scene holds it: an inactive object under the printer,
	/// wired; the printer copies it and shows the copy.</summary>
	static T Row<T>(Component parent, string name, Action<T> setup = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.SetActive(false);
		var row = go.AddComponent<T>();
		Host.Wire(go);
		if (setup != null) setup(row);
		return row;
	}

	/// <summary>Each button's onClick calls the handler with that button, as the editor sets it.</summary>
	static void Connect(Action<Button> handler, params Button[] buttons)
	{
		foreach (var button in buttons) { var b = button; b.onClick.AddListener(() => handler(b)); }
	}
}
