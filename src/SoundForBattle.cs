/*
 * Plays the battle music and the march sound on two AudioSources, each gated by the
 * SoundController music or sound switch. Each clip is loaded from Resources on first use and then
 * reused. CloseBattle hands playback back to the previous background music.
 */
using UnityEngine;
using UnityEngine.UI;


using CodeStage.AntiCheat.ObscuredTypes;

public class SoundForBattle : MonoBehaviour
{
	private static SoundForBattle instance;
	
	public AudioSource BattleInWin_AS;
	public AudioSource March_AS;
	private AudioClip March = null;
	
	
	private AudioClip BattleInWin;
	
	public static SoundForBattle GetInstance() { return instance; }
	private void Awake() { instance = this; }
	
	public void Setup()
	{
		
	}
	public void Opening()
	{
	}
	public void Closing()
	{
	}
	
	public void Exit()
	{
		
	}
	
	private void dataInput()
	{

	}
	
	public void PressExit()
	{
		
	}
	
	public void PlayBattle()
	{
		// Background music is stopped even when music is switched off, so the battle stays silent
		// in that case.
		SoundController.Instance().StopBGMusic();
        if (SoundController.Instance().playBGMusic)
        {
            if (BattleInWin == null)
            {
                BattleInWin = Resources.Load("Music/BIW") as AudioClip;
            }
            Debug.Log("JJJJIOO");
            BattleInWin_AS.Stop();
            // The volume is the MUSIC preference scaled by 1.5. PlayerPrefs returns 0 for a
            // missing key, which makes the source silent.
            BattleInWin_AS.volume = PlayerPrefs.GetFloat("MUSIC") * 1.5f;
            BattleInWin_AS.clip = BattleInWin;
            BattleInWin_AS.Play();
        }

	}
	
	public void CloseBattle()
	{
		// The previous background music is restored only when music is enabled, matching the
		// condition in PlayBattle.
		if(SoundController.Instance().playBGMusic)
		{
			BattleInWin_AS.Stop();
			SoundController.Instance().PlayBGMusicPrev();
		}
	}
	
	public void OpenMarch()
	{
		if(SoundController.Instance().playSound)
		{
			if(March == null){ March = Resources.Load("Sound/March") as AudioClip; }
			March_AS.Stop();
			March_AS.volume = PlayerPrefs.GetFloat ("SONG") * 0.5f;
			
			March_AS.clip = March;
			March_AS.Play();
		}
	}
	
	public void CloseMarch()
	{
		March_AS.Stop();
	}

}
