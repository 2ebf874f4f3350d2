/*
 * Acts as one front for a building's animation parts. animType chooses which component lists Init,
 * Play and Stop forward to, and each call is passed to every entry of those lists. Two combined
 * types drive two lists at once: display plus active, or display plus actor texture. Click plays
 * every click sprite animation once, while HadClickSound asks only the first one. SearchALLAnim is
 * an editor helper that refills the move and grow lists from children and empties four other
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingAnimation : MonoBehaviour
{
	/// <summary>
	/// NULL matches no case below, so Init, Play and Stop do nothing for it.
	/// </summary>
	public enum AnimType
	{
		NULL,
		Move,
		Grow,
		Pet,
		Battle,
		Display,
		Active,
		DisplayAndActive,
		DisplayActor
	}

	[Header("Anim")]
	public BuildingAnimation.AnimType animType;
	public List<BMoveAnim> moveAnims;
	public List<BGrowAnim> growAnims;
	public List<BPetAnim> petAnims;
	public List<BBattleAnim> battleAnims;
	public List<BDisplayAnim> displayAnims;
	public List<BActiveAnim> activeAnims;
	/// <summary>
	/// Used only by DisplayActor, the one type whose Play passes its two int arguments on.
	/// </summary>
	public List<BActorMaterialTexture> actorMaterialTextures;
	[Header("ClickAnim")]
	public List<SpriteAnim3DUI> spriteAnim3DUI;

	[ContextMenu("SearchALLAnim")]
	public void SearchALLAnim()
	{
		this.moveAnims = new List<BMoveAnim>();
		// Passing true also finds components on inactive children.
		BMoveAnim[] componentsInChildren = base.GetComponentsInChildren<BMoveAnim>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			this.moveAnims.Add(componentsInChildren[i]);
		}
		this.growAnims = new List<BGrowAnim>();
		BGrowAnim[] componentsInChildren2 = base.GetComponentsInChildren<BGrowAnim>(true);
		for (int j = 0; j < componentsInChildren2.Length; j++)
		{
			this.growAnims.Add(componentsInChildren2[j]);
		}
		// The pet, battle, display and active lists are cleared, not searched, so their entries
		// must come from the inspector or from AddPetAnim. actorMaterialTextures is left as it is.
		this.petAnims = new List<BPetAnim>();
		this.battleAnims = new List<BBattleAnim>();
		this.displayAnims = new List<BDisplayAnim>();
		this.activeAnims = new List<BActiveAnim>();
	}

	public void AddPetAnim(BPetAnim _petAnim)
	{
		// There is no null check here, so the list must already exist, for example from the
		// inspector or SearchALLAnim.
		this.petAnims.Add(_petAnim);
	}

	[ContextMenu("Init")]
	public void Init(int _enumNum = 0)
	{
		switch (this.animType)
		{
		case BuildingAnimation.AnimType.Move:
			for (int i = 0; i < this.moveAnims.Count; i++)
			{
				this.moveAnims[i].Init();
			}
			break;
		case BuildingAnimation.AnimType.Grow:
			for (int j = 0; j < this.growAnims.Count; j++)
			{
				this.growAnims[j].Init();
			}
			break;
		case BuildingAnimation.AnimType.Pet:
			for (int k = 0; k < this.petAnims.Count; k++)
			{
				this.petAnims[k].Init();
			}
			break;
		case BuildingAnimation.AnimType.Battle:
			for (int l = 0; l < this.battleAnims.Count; l++)
			{
				this.battleAnims[l].Init();
			}
			break;
		case BuildingAnimation.AnimType.Display:
			for (int m = 0; m < this.displayAnims.Count; m++)
			{
				this.displayAnims[m].Init();
			}
			break;
		case BuildingAnimation.AnimType.Active:
			for (int n = 0; n < this.activeAnims.Count; n++)
			{
				this.activeAnims[n].Init();
			}
			break;
		case BuildingAnimation.AnimType.DisplayAndActive:
			// DisplayAndActive runs the display parts first and then the active parts. Play and
			// Stop keep the same order.
			for (int num = 0; num < this.displayAnims.Count; num++)
			{
				this.displayAnims[num].Init();
			}
			for (int num2 = 0; num2 < this.activeAnims.Count; num2++)
			{
				this.activeAnims[num2].Init();
			}
			break;
		case BuildingAnimation.AnimType.DisplayActor:
			for (int num3 = 0; num3 < this.displayAnims.Count; num3++)
			{
				this.displayAnims[num3].Init();
			}
			for (int num4 = 0; num4 < this.actorMaterialTextures.Count; num4++)
			{
				this.actorMaterialTextures[num4].Init();
			}
			break;
		}
	}

	[ContextMenu("Play")]
	public void Play(int _enumVal1 = 0, int _enumVal2 = 0)
	{
		switch (this.animType)
		{
		case BuildingAnimation.AnimType.Move:
			for (int i = 0; i < this.moveAnims.Count; i++)
			{
				this.moveAnims[i].Play();
			}
			break;
		case BuildingAnimation.AnimType.Grow:
			for (int j = 0; j < this.growAnims.Count; j++)
			{
				this.growAnims[j].Play();
			}
			break;
		case BuildingAnimation.AnimType.Pet:
			for (int k = 0; k < this.petAnims.Count; k++)
			{
				this.petAnims[k].Play();
			}
			break;
		case BuildingAnimation.AnimType.Battle:
			for (int l = 0; l < this.battleAnims.Count; l++)
			{
				this.battleAnims[l].Play();
			}
			break;
		case BuildingAnimation.AnimType.Display:
			for (int m = 0; m < this.displayAnims.Count; m++)
			{
				this.displayAnims[m].Play();
			}
			break;
		case BuildingAnimation.AnimType.Active:
			for (int n = 0; n < this.activeAnims.Count; n++)
			{
				this.activeAnims[n].Play();
			}
			break;
		case BuildingAnimation.AnimType.DisplayAndActive:
			for (int num = 0; num < this.displayAnims.Count; num++)
			{
				this.displayAnims[num].Play();
			}
			for (int num2 = 0; num2 < this.activeAnims.Count; num2++)
			{
				this.activeAnims[num2].Play();
			}
			break;
		case BuildingAnimation.AnimType.DisplayActor:
			for (int num3 = 0; num3 < this.displayAnims.Count; num3++)
			{
				this.displayAnims[num3].Play();
			}
			for (int num4 = 0; num4 < this.actorMaterialTextures.Count; num4++)
			{
				// The two arguments go on as actor id and sort order. For example, Play(3, 10)
				// loads actor 3 at order 10. Other types ignore both arguments.
				this.actorMaterialTextures[num4].Play(_enumVal1, _enumVal2);
			}
			break;
		}
	}

	[ContextMenu("Stop")]
	public void Stop()
	{
		switch (this.animType)
		{
		case BuildingAnimation.AnimType.Move:
			for (int i = 0; i < this.moveAnims.Count; i++)
			{
				this.moveAnims[i].Stop();
			}
			break;
		case BuildingAnimation.AnimType.Grow:
			for (int j = 0; j < this.growAnims.Count; j++)
			{
				this.growAnims[j].Stop();
			}
			break;
		case BuildingAnimation.AnimType.Pet:
			for (int k = 0; k < this.petAnims.Count; k++)
			{
				this.petAnims[k].Stop();
			}
			break;
		case BuildingAnimation.AnimType.Battle:
			for (int l = 0; l < this.battleAnims.Count; l++)
			{
				this.battleAnims[l].Stop();
			}
			break;
		case BuildingAnimation.AnimType.Display:
			for (int m = 0; m < this.displayAnims.Count; m++)
			{
				this.displayAnims[m].Stop();
			}
			break;
		case BuildingAnimation.AnimType.Active:
			for (int n = 0; n < this.activeAnims.Count; n++)
			{
				this.activeAnims[n].Stop();
			}
			break;
		case BuildingAnimation.AnimType.DisplayAndActive:
			for (int num = 0; num < this.displayAnims.Count; num++)
			{
				this.displayAnims[num].Stop();
			}
			for (int num2 = 0; num2 < this.activeAnims.Count; num2++)
			{
				this.activeAnims[num2].Stop();
			}
			break;
		case BuildingAnimation.AnimType.DisplayActor:
			for (int num3 = 0; num3 < this.displayAnims.Count; num3++)
			{
				this.displayAnims[num3].Stop();
			}
			for (int num4 = 0; num4 < this.actorMaterialTextures.Count; num4++)
			{
				this.actorMaterialTextures[num4].Stop();
			}
			break;
		}
	}

	[ContextMenu("Click")]
	public void Click()
	{
		// A null list just means there is no click animation.
		if (this.spriteAnim3DUI != null)
		{
			for (int i = 0; i < this.spriteAnim3DUI.Count; i++)
			{
				this.spriteAnim3DUI[i].PlayOneTime();
			}
		}
	}

	public bool HadClickSound()
	{
		// Short-circuits, so a null or empty list returns false without indexing. Only the first
		// entry decides the result.
		return this.spriteAnim3DUI != null && this.spriteAnim3DUI.Count > 0 && this.spriteAnim3DUI[0].HadClickSound();
	}
}
