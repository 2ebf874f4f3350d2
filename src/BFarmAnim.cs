/*
 * Forwards grow-state changes to a list of pet animations. Init and Play set every pet to its
 * young sprites through Cuted, and Stop sets the adult sprites through Growed. AddPetAnim creates
 * the list on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class BFarmAnim : MonoBehaviour
{
	public Transform tranSelf;
	[Header("Pet")]
	public List<BPetAnim> petAnims;

	public void AddPetAnim(BPetAnim _petAnim)
	{
		if (this.petAnims == null)
		{
			this.petAnims = new List<BPetAnim>();
		}
		this.petAnims.Add(_petAnim);
	}

	public void Init()
	{
		this.Cuted();
	}

	[ContextMenu("Play")]
	public void Play()
	{
		this.Cuted();
	}

	[ContextMenu("Stop")]
	public void Stop()
	{
		this.Growed();
	}

	public void Growed()
	{
		for (int i = 0; i < this.petAnims.Count; i++)
		{
			this.petAnims[i].Growed();
		}
	}

	public void Cuted()
	{
		for (int i = 0; i < this.petAnims.Count; i++)
		{
			this.petAnims[i].Cuted();
		}
	}
}
