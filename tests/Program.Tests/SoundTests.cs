/*
 * Checks the sound controller's volumes and switches: values set at run time must survive a
 * restart over the same save, and background music must refuse to play while music is off.
 */
using UnityEngine;
using Xunit;

public class SoundTests
{
	[Fact]
	public void VolumesAreKeptAcrossARestart()
	{
		var save = Game.NewSaveFolder();
		Game.Start(save);
		var sound = SoundController.Instance();
		Assert.True(sound.playBGMusic && sound.playSound);

		sound.SetMusicVal(0.25f);
		// An effect volume of 0 is expected to turn effect sound off after the restart, while
		// music at 0.25 keeps music on; both are also checked on the Wave sources.
		sound.SetSoundVal(0);
		Game.Restart(save);

		sound = SoundController.Instance();
		Assert.Equal(0.25f, sound.musicVal);
		Assert.True(sound.playBGMusic);
		Assert.False(sound.playSound);
		Assert.Equal(0.25f, sound.Wave[0].volume);
		Assert.Equal(0f, sound.Wave[(int)SoundController.WaveIndex.Effect].volume);
	}

	[Fact]
	public void BackgroundMusicPlaysOnlyWhenMusicIsOn()
	{
		Game.Start(Game.NewSaveFolder());
		var sound = SoundController.Instance();
		Assert.True(sound.PlayBGMusicWithClip(SoundController.BGClipIndex.Music_Tower_CoreBGM));
		Assert.True(sound.IsPlaying(SoundController.WaveIndex.BackGround));

		sound.SetMusic(false);
		Assert.False(sound.IsPlaying(SoundController.WaveIndex.BackGround));
		Assert.False(sound.PlayBGMusicWithClip(SoundController.BGClipIndex.Music_Tower_CoreBGM));
		Assert.False(sound.IsPlaying(SoundController.WaveIndex.BackGround));
	}
}
