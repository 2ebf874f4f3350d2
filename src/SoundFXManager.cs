/// <summary>
/// Menu sounds for the page switcher (BigUIScript), played through the SoundController.
/// </summary>
public class SoundFXManager {

	static SoundFXManager instance;

	public static SoundFXManager GetInstance() {
		if (instance == null) {
			instance = new SoundFXManager();
		}
		return instance;
	}

	public void PlayMenuClick() {
		SoundController.Instance().PlayButtonSound();
	}

	public void PlayMenuExitLoad() {
		SoundController.Instance().PlayButtonSound2();
	}
}
