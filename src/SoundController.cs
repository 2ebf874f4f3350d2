/*
 * Plays background music, game effects and actor speech through one persistent MonoBehaviour that
 * holds a list of AudioSource channels and three groups of parallel lists (clips, paths, names).
 * Play calls map an enum value or a name to a channel, resolve the clip by name, and load it
 * lazily from Resources into the clip list on first use. The enum's numeric value is tried as an
 * index into the name list before a linear search. Music and effect on/off flags follow the two
 * stored volume floats in PlayerPrefs. Setters update the channel volumes, the flags and the
 * stored prefs together. The Clear methods size each clip list to its name list, which the
 * index-based load methods rely on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SoundController : MonoBehaviour {
    // ===============================================================
    // Enum values.

    // Background music clip index.
    public enum BGClipIndex {
        // Main background.
        Music_Tower_CoreBGM = 0,
    }

    // Clip index values.
    public enum ClipIndex {
        // Exception values.
        NULLMapSound = -2,
        NULL = -1,

        // UI clip.
        ButtonClick = 0,

        // UI clip.
        ButtonClick2,

        // UI clip.
        ButtonClick3,

        // UI clip.
        LevelUp,

        /// <summary>
        /// From ButtonClick on, each member's numeric value is tried first as an index into
        /// SoundEffectName, so this order should match that list. For example, ClickItem is 4.
        /// </summary>
        ClickItem,

        ClickItem2,

        SelectFloor,

        SelectMonster,

        BuildingLevelUp,

        GetCoin,

        GetItem,

        GetRes,

        Note,

        UnLockPageBox,

        Error,

        KO,

        SelectFloorNull,

        SelectFloorBuilding,

        ShowEditorBox,

        // Push Continue Show WinGameUI.
        WinGame,

        LoseGame,

        // Actor Attack Voice Clips.
        Attack1,
        Attack2,
        Attack3,
        Attack4,

        // Muisc Note  do, re, mi, fa, sol, la, si.
        M_do,
        M_re,
        M_mi,
        M_fa,
        M_sol,
        M_la,
        M_si,

        Build,

        // Task done.
        CompleteTask,

        // EventMap Npc open treasure box.
        OpenTreasure,

        // Sword
        Sword1,
        Sword2,
        Sword3,
        Sword4,
    }

    // Wave index, used with AudioSourceController.AudioSource.
    public enum WaveIndex {
        /// <summary>
        /// Each value is an index into Wave. Several methods use the literal indexes 0 through 9
        /// directly, for example 0 for BackGround and 5 for MapSound.
        /// </summary>
        BackGround = 0,
        // UI.
        Effect = 1,
        // Actor hit sound only.
        Actor = 2,
        // Actor Contral UI.
        UI = 3,
        Specker = 4,
        // Door Object Action sound only.
        MapSound = 5,
        // Actor do some thing can say.
        ActorSay = 6,
        // Monster withe floor only.
        Effect2 = 7,
        Effect3 = 8,
        Effect4 = 9,
    }

    // The actor speak Sounds, Force update index must change value with SoundController.ActorSoundEffectPath AND ClearActorEffectSoundPrefab().
    public enum ActorSpeakIndex {
        // You are here.
        Actor_New = 0,
    }

    // ===============================================================
    // Static field values.
    public const string PLAYERPREFS_MUSIC_VALUE = @"MUSIC";
    /// <summary>
    /// MUSIC stores the music volume and SONG stores the effect volume, and 0 in either means off.
    /// SaveSoundState overwrites both with exactly 1 or 0.
    /// </summary>
    public const string PLAYERPREFS_SONG_VALUE = @"SONG";

    // Static AssetBundle path.
    public static string PATH_SOUND = @"Sound/";
    public static string PATH_MUSIC = @"Music/";

    // ===============================================================
    // Static.
    public static SoundController soundController;

    /// <summary>
    /// Both flags are rewritten as volume &gt; 0 by UpdateMusicVal and UpdateSoundVal, so at Awake
    /// the stored volumes decide them and any inspector value is replaced.
    /// </summary>
    public bool playBGMusic;
    public bool playSound;

    // ===============================================================
    // Non-static.

    // Note muisc index.
    private int muiscNoteIndex;

    // Audio Source List.
    public List<AudioSource> Wave;

    // ---------------------------------------------------------------
    // Backgroud music clip.
    [Header("BackGround")]
    public List<AudioClip> SoundBG;
    /// <summary>
    /// Index i in the clip, path and name lists refers to the same background track. Each path has
    /// "Assets/", "Resources/", ".mp3" and ".wav" removed before Resources.Load.
    /// </summary>
    public List<string> SoundBGPath;
    public List<string> SoundBGName;

    // ---------------------------------------------------------------
    // Game Effect sound, Must Update Index with ClipIndex and SoundEffectPath Count, Must Call ClearGameEffectSoundPrefab().
    [Header("Game Sound")]
    public List<AudioClip> SoundEffect;
    /// <summary>
    /// Parallel to SoundEffect and SoundEffectName in the same way as the background lists.
    /// </summary>
    public List<string> SoundEffectPath;
    public List<string> SoundEffectName;

    // ---------------------------------------------------------------
    // Actor Sound, Must Update Index with ActorSpeakIndex and ActorSoundEffectPath Count, Must Call ClearActorEffectSoundPrefab().
    [Header("Actor Sound")]
    public List<AudioClip> ActorSoundEffect;
    /// <summary>
    /// Parallel to ActorSoundEffect and ActorSoundEffectName in the same way as the background
    /// lists.
    /// </summary>
    public List<string> ActorSoundEffectPath;
    public List<string> ActorSoundEffectName;

    /// <summary>
    /// Last effect and music volumes that were applied; SetSoundVal and SetMusicVal also write them
    /// to PlayerPrefs.
    /// </summary>
    public float soundVal = 1.0f;
    public float musicVal = 1.0f;

    /// <summary>
    /// The first instance registers itself and survives scene loads. Any later instance destroys
    /// its own GameObject, so one controller remains. InitSoundState touches Wave[0] through
    /// Wave[9], so the list needs at least ten sources.
    /// </summary>
    void Awake() {
        if (soundController != null) {
            Destroy(this.gameObject);
            return;
        }

        soundController = this;
        DontDestroyOnLoad(this.gameObject);
        // Test.
        if (Wave.Count <= 0) {
            Debug.Log(@"Wave is null!!!!");
        }


        InitSoundState();
    }

    // Sound controller instance.
    static public SoundController Instance() {
        // Unity's object-to-bool conversion also treats a destroyed controller as missing, so this
        // returns null in that case too.
        if (soundController) {
            return soundController;
        }
        return null;
    }

    void Start () {
    }

    /// <summary>
    /// Only the background-music paths use this guard; the other methods index Wave directly.
    /// </summary>
    bool HasWave( WaveIndex _index ) {
        int index = ( int )_index;
        return ( index < Wave.Count && Wave[index] != null );
    }

    public void ClearSoundController() {
        ClearBackGroundMuiscPrefab();
        ClearGameEffectSoundPrefab();
        ClearActorEffectSoundPrefab();
    }

    // Play background sound.
    public bool PlayBGMusicWithClip(BGClipIndex _clip) {
        // Resets the global listener volume to full on every call. When music is on and a clip
        // with the enum's name is already playing, it returns true without restarting. Otherwise
        // it resolves the clip with the enum value as an index hint, for example
        // "Music_Tower_CoreBGM" at index 0, then loops and plays it. When music is off, the clip
        // is only assigned, so a later PlayBGMusicPrev can start it.
        AudioListener.volume = 1.0f;
        if (playBGMusic) {
            if (HasWave(WaveIndex.BackGround)) {
                if (Wave[0].clip != null && Wave[0].clip.name == _clip.ToString() && Wave[0].isPlaying) {
                    return true;
                }
                Wave[0].Stop();
                Wave[0].clip = SelectBGClipWithName(_clip.ToString(), (int)_clip);
                Wave[0].loop = true;
                Wave[0].Play();
                return true;
            }
        }
        else {
            if (HasWave(WaveIndex.BackGround)) {
                Wave[0].Stop();
                Wave[0].clip = SelectBGClipWithName(_clip.ToString(), (int)_clip);
                Wave[0].loop = true;
            }
        }
        
        return false;
    }

    // Set the background muisc, and return true if playBGMuisc is playing.
    public bool PlayBGMusic( string _name ) {
        // Same flow as PlayBGMusicWithClip but without an index hint, so the clip is found by a
        // linear name search.
        if (playBGMusic) {
            if (HasWave(WaveIndex.BackGround)) {
                // Returns false when the same clip is already set and playing. Only a change or a
                // restart reports true.
                if (Wave[0].clip == null || Wave[0].clip.name != _name || !Wave[0].isPlaying) {
                    Wave[0].clip = SelectBGClipWithName(_name);
                    Wave[0].loop = true;
                    Wave[0].Play();
                    return true;
                }
            }
        }
        else {
            if (HasWave(WaveIndex.BackGround)) {
                Wave[0].clip = SelectBGClipWithName(_name);
                Wave[0].loop = true;
                Wave[0].Stop();
            }
        }
        return false;
    }

    // Play the current bg muisc.
    public void PlayBGMusicPrev() {
        // Starts whatever clip Wave[0] already holds, and does nothing while it is playing or when
        // the channel is absent.
        if (HasWave(WaveIndex.BackGround)) {
            if (!Wave[0].isPlaying) {
                Wave[0].Play();
            }
        }
    }

    // Stop playing the Background sound.
    [ContextMenu("[StopBGMusic]")]
    public bool StopBGMusic() {
        // Returns true whether or not the background channel exists.
        if (HasWave(WaveIndex.BackGround)) {
            Wave[0].Stop();
            return true;
        }
        return true;
    }

    // --------
    // Play effect sound.
    public void PlayButtonSound() {
        PlaySoundWithClip(ClipIndex.ButtonClick);
    }


    public void PlayButtonSound2() {
        PlaySoundWithClip(ClipIndex.ButtonClick2);
    }




    public void PlayButtonSound3() {
        PlaySoundWithClip(ClipIndex.ButtonClick3);
    }


    /// <summary>
    /// Always uses the Effect channel and replaces its clip, which cuts off any effect playing
    /// there. It returns true even when sound is off and nothing plays.
    /// </summary>
    public bool PlaySoundWithName( string _name ) {
        if (!playSound) {
            return true;
        }

        var index = WaveIndex.Effect;
        Wave[( int )index].clip = SelectEffectClipWithName(_name);
        Wave[( int )index].Play();

        return true;
    }

    public bool PlaySoundWithObject( string _object, int _index = -1 ) {
        if (!playSound) {
            return true;
        }

        return false;
    }

    public void PlaySoundWithClip( ClipIndex _clip, bool _replease = true ) {
        if (!playSound) {
            return;
        }

        var wave = WaveIndex.Effect;

        // The Effect channel's volume is reset from the stored SONG value on each call, before the
        // switch picks the final channel. Other channels keep the volume set by UpdateSoundVal.
        Wave[( int )wave].volume = PlayerPrefs.GetFloat(PLAYERPREFS_SONG_VALUE);

        // Routes each clip group to its own channel, so sounds from different groups overlap while
        // sounds on the same channel replace each other. For example, GetCoin (value 9) goes to
        // Effect2, channel 7, and the name "GetCoin" is checked at SoundEffectName[9] first.
        // Values not listed, such as NULL, stay on Effect.
        switch (_clip) {
            case ClipIndex.ButtonClick:
            case ClipIndex.ButtonClick2:
            case ClipIndex.ButtonClick3:
            case ClipIndex.ClickItem:
            case ClipIndex.ClickItem2:
            case ClipIndex.SelectFloor:
            case ClipIndex.SelectMonster:
            case ClipIndex.UnLockPageBox:
            case ClipIndex.Error:
            case ClipIndex.SelectFloorNull:
            case ClipIndex.SelectFloorBuilding:
            case ClipIndex.ShowEditorBox:
            case ClipIndex.M_do:
            case ClipIndex.M_re:
            case ClipIndex.M_mi:
            case ClipIndex.M_fa:
            case ClipIndex.M_sol:
            case ClipIndex.M_la:
            case ClipIndex.M_si:
                wave = WaveIndex.UI;
                break;
            case ClipIndex.BuildingLevelUp:
            case ClipIndex.LevelUp:
            case ClipIndex.Note:
            case ClipIndex.WinGame:
            case ClipIndex.LoseGame:
            case ClipIndex.CompleteTask:
            case ClipIndex.OpenTreasure:
                wave = WaveIndex.Effect;
                break;
            case ClipIndex.GetCoin:
            case ClipIndex.GetItem:
                wave = WaveIndex.Effect2;
                break;
            case ClipIndex.GetRes:
                wave = WaveIndex.Effect3;
                break;
            case ClipIndex.KO:
            case ClipIndex.Attack1:
            case ClipIndex.Attack2:
            case ClipIndex.Attack3:
            case ClipIndex.Attack4:
                wave = WaveIndex.Actor;
                break;
            case ClipIndex.Build:
            case ClipIndex.NULLMapSound:
                wave = WaveIndex.MapSound;
                break;
            case ClipIndex.Sword1:
            case ClipIndex.Sword2:
            case ClipIndex.Sword3:
            case ClipIndex.Sword4:
                // Sword clips stay on the Effect channel at 40% of the stored volume; a stored 0.5
                // gives 0.2 until the next call resets it.
                Wave[( int )wave].volume = PlayerPrefs.GetFloat( PLAYERPREFS_SONG_VALUE ) * 0.4f;
                break;
            default:
                break;
        }

        // NULLMapSound does not play anything: it empties and stops the map channel.
        if (_clip == ClipIndex.NULLMapSound) {
            Wave[5].clip = null;
            Wave[5].Stop();
            return;
        }

        // With _replease false, a clip already playing on its channel is left running. The check
        // compares against the cached clip at the enum's index, so it only matches once that clip
        // has been loaded.
        if (!_replease) {
            if (IsPlayingSoundWithWave( wave, _clip )) {
                return;
            }
        }

        // Set clip with WaveIndex.
        Wave[( int )wave].clip = SelectEffectClipWithName(_clip.ToString(), (int)_clip);
        Wave[( int )wave].Play();
    }

    // Stop the sound with chosed wave value.
    public void StopSoundWith( WaveIndex _index ) {
        // Stops the channel only if it is playing; an index outside Wave throws in IsPlaying.
        if (IsPlaying(_index)) {
            Wave[( int )_index].Stop();
        }
    }

    public void StopRunningSound() {

    }

    // Play actor speak sound.
    public void PlaySoundWithSpecker( ActorSpeakIndex _clip ) {
        // Uses the actor speech lists and the Specker channel, with the enum value as the index
        // hint.
        if (!playSound) {
            return;
        }

        // Set clip with WaveIndex.
        var wave = WaveIndex.Specker;
        Wave[( int )wave].clip = SelectActorEffectClipWithName(_clip.ToString(), (int)_clip);
        Wave[( int )wave].Play();
    }

    // Stop actor speaking sound.
    public void StopActorSpecker() {
        // Stops only when a clip is assigned and playing; the clip stays assigned.
        var wave = WaveIndex.Specker;
        if (Wave[( int )wave].clip != null) {
            if (Wave[( int )wave].isPlaying) {
                Wave[( int )wave].Stop();
            }
        }
    }

    /// <summary>
    /// The caller chooses the channel, and the clip is resolved by name from the game effect list.
    /// </summary>
    public void PlaySoundWithTarget(WaveIndex _index, string _clip ) {
        if ( !playSound ) {
            return;
        }

        var wave = _index;
        Wave[( int )wave].clip = SelectEffectClipWithName(_clip);
        Wave[( int )wave].Play();
    }

    // Stop all playing sound.
    public void StopALLSound() {
        // Includes the background channel and skips null entries. Unlike SetSound(false), it
        // leaves the flags unchanged, so later play calls still sound.
        for (int i = 0; i < Wave.Count; i ++ ) {
            if (Wave[i] != null) {
                if (Wave[i].isPlaying) {
                    Wave[i].Stop();
                }
            }
        }
    }

    // Play map sound.
    public void PlayMapSound( AudioClip _clip ) {
    }

    // Stop playing map sound.
    public void StopMapSound() {
        // Stops the map channel and clears its clip, the same state the NULLMapSound case
        // produces.
        Wave[5].Stop();
        Wave[5].clip = null;
    }

    // ---------------------------------------------------------------
    // Backgroud music clips.
    public AudioClip SelectBGClipWithName( string _name, int _tryIndex  = -1 ) {
        // Fast path: if the name at the hint index matches, that slot is loaded. Otherwise the
        // first matching name in a linear scan wins, and null comes back when nothing matches. The
        // hint must be a valid index into SoundBGName.
        if (_tryIndex != -1) {
            if (SoundBGName[_tryIndex] == _name) {
                return LoadBackGroundMusic(_tryIndex);
            }
        }

        int i = 0;
        foreach (var item in SoundBGName) {
            if (item == _name) {
                return LoadBackGroundMusic(i);
            }
            ++i;
        }

        return null;
    }

    // ---------------------------------------------------------------
    // Game effect sound. 
    public AudioClip SelectEffectClipWithName(string _name, int _tryIndex = -1) {
        // Same lookup as SelectBGClipWithName over the game effect names, and it logs the name
        // when no match is found.
        if (_tryIndex != -1) {
            if (SoundEffectName[_tryIndex] == _name) {
                return LoadGameEffectSound(_tryIndex);
            }
        }

        int i = 0;
        foreach (var item in SoundEffectName) {
            if (item == _name) {
                return LoadGameEffectSound(i);
            }
            ++i;
        }

        Debug.Log(@"Miss Clip : " + _name);

        return null;
    }

    // Actor Game effect sound.
    public AudioClip SelectActorEffectClipWithName( string _name, int _tryIndex = -1 ) {
        // Same lookup over the actor speech names, and it logs the name when no match is found.
        if (_tryIndex != -1) {
            if (ActorSoundEffectName[_tryIndex] == _name) {
                return LoadActorGameEffectSound(_tryIndex);
            }
        }

        int i = 0;
        foreach (var item in ActorSoundEffectName) {
            if (item == _name) {
                return LoadActorGameEffectSound(i);
            }
            ++i;
        }

        Debug.Log(@"Miss Clip : " + _name);

        return null;
    }

    // Select note sound with key(-1 is the next note in sequence.)
    AudioClip SelectMuiscNote(int _key) {
        // A key of -1 steps through the names mnote0 to mnote7. The counter wraps once it exceeds
        // 7: after "mnote7" it becomes 8 and is reset to 0.
        string name = string.Empty;
        if (_key == -1) {
            name = @"mnote" + muiscNoteIndex;
            ++muiscNoteIndex;
            if (muiscNoteIndex > 7) {
                muiscNoteIndex = 0;
            }
        }
        else {
            name = @"mnote" + _key;
        }

        // The first guess assumes the note for key k sits at effect index k+1; otherwise it falls
        // back to a name scan.
        if (SoundEffectName[_key + 1] == name) {
            return LoadGameEffectSound(_key + 1);
        }

        int i = 0;
        foreach (var item in SoundEffectName) {
            if (item == name) {
                return LoadGameEffectSound(i);
            }
            ++i;
        }

        return null;
    }

    // Load background music with reference.
    public AudioClip LoadBackGroundMusic( int _index ) {
        // Loads only when the slot is empty and caches the result. For example,
        // "Assets/Resources/Music/Theme.mp3" becomes "Music/Theme". Replace removes every
        // occurrence, not just a prefix. A failed load caches null, so the next call tries again.
        if (SoundBG[_index] == null) {
            var path = SoundBGPath[_index];
            path = path.Replace(@"Assets/", string.Empty);
            path = path.Replace(@"Resources/", string.Empty);
            path = path.Replace(@".mp3", string.Empty);
            path = path.Replace(@".wav", string.Empty);
            AudioClip clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
            SoundBG[_index] = clip;
        }

        return SoundBG[_index];
    }

    // Load Game effect soundl with reference.
    public AudioClip LoadGameEffectSound( int _index ) {
        // Same lazy load and path trimming as LoadBackGroundMusic, applied to the effect lists.
        if (SoundEffect[_index] == null) {
            var path = SoundEffectPath[_index];
            path = path.Replace(@"Assets/", string.Empty);
            path = path.Replace(@"Resources/", string.Empty);
            path = path.Replace(@".mp3", string.Empty);
            path = path.Replace(@".wav", string.Empty);
            AudioClip clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
            SoundEffect[_index] = clip;
        }

        return SoundEffect[_index];
    }

    // Load actor game effect soundl with reference.
    public AudioClip LoadActorGameEffectSound( int _index ) {
        // Same lazy load and path trimming, applied to the actor lists, and it logs when
        // Resources.Load finds nothing.
        if (ActorSoundEffect[_index] == null) {
            var path = ActorSoundEffectPath[_index];
            path = path.Replace(@"Assets/", string.Empty);
            path = path.Replace(@"Resources/", string.Empty);
            path = path.Replace(@".mp3", string.Empty);
            path = path.Replace(@".wav", string.Empty);
            AudioClip clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;

            if (clip == null) {
                Debug.Log(@"Miss Sound");
            }

            ActorSoundEffect[_index] = clip;
        }

        return ActorSoundEffect[_index];
    }

    // Check the music is playing.
    public bool IsPlaying( WaveIndex _index ) {
        // Indexes Wave directly, so it needs the channel to exist.
        return Wave[( int )_index].isPlaying;
    }

    // Check the wave is playing the same clip.
    public bool IsPlayingSoundWithWave( WaveIndex _wave, ClipIndex _index ) {
        // Compares by reference with the cached clip at the enum's numeric index, so a clip loaded
        // into another slot does not match.
        if (Wave[( int )_wave].clip == null) {
            return false;
        }
        return (Wave[( int )_wave].clip == SoundEffect[( int )_index] && Wave[( int )_wave].isPlaying);
    }

    // Check the played wave is same to this clip index.
    public bool IsPlayingSoundWith(ClipIndex _index) {
        // Always checks the Actor channel (2), so it only reflects KO and Attack clips, which the
        // switch routes there.
        if (Wave[2].clip == null) {
            return false;
        }
        return (Wave[2].clip == SoundEffect[( int )_index] && Wave[2].isPlaying);
    }

    // Check the played wave is same to this clip index.
    public bool IsPlayingRunningSoundWith(ClipIndex _index) {
        return false;
    }

    // Clear the backgroudn sound controller used clips.
    [ContextMenu("0 Clear BGMuisc Pref")]
    public void ClearBackGroundMuiscPrefab() {
        // Replaces the list with nulls, one per name. This drops cached clips so they reload on
        // next use, and it makes the counts match for CheckState.
        SoundBG = new List<AudioClip>();
        for (int i = 0; i < SoundBGName.Count; i ++ ) {
            SoundBG.Add(null);
        }
    }

    // Clear the sound controller used clips.
    [ContextMenu("1 Clear GameEffectSound Pref")]
    public void ClearGameEffectSoundPrefab () {
        // Same reset for the game effect cache, sized to SoundEffectName.
        SoundEffect = new List<AudioClip>();
        for (int i = 0; i < SoundEffectName.Count; i ++ ) {
            SoundEffect.Add(null);
        }
    }

    // Clear the actor sound controller used clips.
    [ContextMenu("2 Clear ActorEffectSound Pref")]
    public void ClearActorEffectSoundPrefab() {
        // Same reset for the actor speech cache, sized to ActorSoundEffectName.
        ActorSoundEffect = new List<AudioClip>();
        for (int i = 0; i < ActorSoundEffectName.Count; i++) {
            ActorSoundEffect.Add(null);
        }
    }

    // Get the sound state.
    static public bool GetSoundState() {
        // A missing key defaults to 1, so a first run counts as on.
        return PlayerPrefs.GetFloat(PLAYERPREFS_SONG_VALUE, 1) > 0;
    }

    // Get the music state.
    static public bool GetMusicState() {
        return PlayerPrefs.GetFloat(PLAYERPREFS_MUSIC_VALUE, 1) > 0;
    }

    // Get song value.
    static public float GetSongValue() {
        // Returns the stored effect volume, or 1.0 when the key is missing.
        return PlayerPrefs.GetFloat(PLAYERPREFS_SONG_VALUE, 1.0f);
    }

    // Get muisc value.
    static public float GetMuiscValue() {
        return PlayerPrefs.GetFloat(PLAYERPREFS_MUSIC_VALUE, 1.0f);
    }

    // Save current sound state.
    public void SaveSoundState() {
        // Writes 1 or 0 over the stored volumes. After a volume of 0.3, SetMusic(true) stores 1,
        // so the next InitSoundState restores full volume.
        PlayerPrefs.SetFloat(PLAYERPREFS_MUSIC_VALUE, playBGMusic == true ? 1 : 0);
        PlayerPrefs.SetFloat(PLAYERPREFS_SONG_VALUE, playSound == true ? 1 : 0);
    }

    // Init current sound state.
    public void InitSoundState() {
        // Passing the stored volumes back through the setters rewrites the same prefs and derives
        // both on/off flags from them.
        SetMusicVal( GetMuiscValue() );
        SetSoundVal( GetSongValue() );

        Debug.Log(@"BGMusic : " + (playBGMusic ? @"Open" : @"Close"));
        Debug.Log(@"Sound : " + (playSound ? @"Open" : @"Close"));
    }

    // Set music state.
    public void SetMusic( bool _open ) {
        // Changes the flag and the prefs but not Wave[0].volume, so a zero volume stays silent
        // even while the flag is on.
        playBGMusic = _open;
        SaveSoundState();

        if (_open) {
            PlayBGMusicPrev();
        }
        else {
            StopBGMusic();
        }
    }

    // Set music volume.
    public void SetMusicVal(float _value) {
        // A value of 0 turns the flag off and stops the music. A value of 0.5 keeps it on and
        // resumes the current track if it is stopped.
        UpdateMusicVal(_value);

        PlayerPrefs.SetFloat(PLAYERPREFS_MUSIC_VALUE, musicVal);

        if (playBGMusic) {
            PlayBGMusicPrev();
        }
        else {
            StopBGMusic();
        }
    }

    // Update BG music volume.
    public void UpdateMusicVal(float _value) {
        musicVal = _value;
        // Unlike SetMusicVal, this writes nothing to PlayerPrefs.
        playBGMusic = _value > 0.0f;
        Wave[0].volume = _value;
    }

    // Set sound state.
    public void SetSound( bool _open ) {
        // Stops channels 1 through 9 and leaves the music channel alone.
        playSound = _open;
        SaveSoundState();

        if (!_open) {
            Wave[1].Stop();
            Wave[2].Stop();
            Wave[6].Stop();
            Wave[3].Stop();
            Wave[4].Stop();
            Wave[5].Stop();
            Wave[7].Stop();
            Wave[8].Stop();
            Wave[9].Stop();
        }
    }

    // Set sound volume.
    public void SetSoundVal(float _value) {
        // Persists the volume, then stops channels 1 through 9 when it is zero.
        UpdateSoundVal(_value);

        PlayerPrefs.SetFloat(PLAYERPREFS_SONG_VALUE, soundVal);

        if (!playSound) {
            Wave[1].Stop();
            Wave[2].Stop();
            Wave[6].Stop();
            Wave[3].Stop();
            Wave[4].Stop();
            Wave[5].Stop();
            Wave[7].Stop();
            Wave[8].Stop();
            Wave[9].Stop();
        }
    }

    // Update sound valume.
    public void UpdateSoundVal(float _value) {
        // Covers channels 1 through 9, since channel 0 carries the music volume. PlaySoundWithClip
        // later overrides the Effect channel's volume on each call.
        soundVal = _value;
        playSound = _value > 0.0f;
        Wave[1].volume = _value;
        Wave[2].volume = _value;
        Wave[6].volume = _value;
        Wave[3].volume = _value;
        Wave[4].volume = _value;
        Wave[5].volume = _value;
        Wave[7].volume = _value;
        Wave[8].volume = _value;
        Wave[9].volume = _value;
    }

    // Check static info state.
    [ContextMenu("CheckState")]
    public bool CheckState() {
        // Returns true when any problem is found. It compares each clip list's count with its path
        // and name counts, and only when those match does it flag empty paths by index. It logs
        // each issue and goes on, so all three groups are always checked.
        bool error = false;
        if (SoundBG.Count != SoundBGPath.Count || SoundBG.Count != SoundBGName.Count) {
            Debug.Log(@"Different BackGroundMusic Count!!!");
            error = true;
        }
        else {
            for (int i = 0; i < SoundBGPath.Count; i++ ) {
                if (SoundBGPath[i] == string.Empty) {
                    Debug.Log(@"Miss BackGroundMusic Path!(" + i + ")");
                    error = true;
                }
            }
        }

        // -------------
        if (SoundEffect.Count != SoundEffectPath.Count || SoundEffect.Count != SoundEffectName.Count) {
            Debug.Log(@"Different EffectSound Count!!!");
            error = true;
        }
        else {
            for (int i = 0; i < SoundEffectPath.Count; i++) {
                if (SoundEffectPath[i] == string.Empty) {
                    Debug.Log(@"Miss EffectSound Path!(" + i + ")");
                    error = true;
                }
            }
        }

        // -------------
        if (ActorSoundEffect.Count != ActorSoundEffectPath.Count || ActorSoundEffect.Count != ActorSoundEffectName.Count) {
            Debug.Log(@"Different ActorSound Count!!!");
            error = true;
        }
        else {
            for (int i = 0; i < ActorSoundEffectPath.Count; i++) {
                if (ActorSoundEffectPath[i] == string.Empty) {
                    Debug.Log(@"Miss ActorSound Path!(" + i + ")");
                    error = true;
                }
            }
        }

        return error;
    }
}
