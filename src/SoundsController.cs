using System;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the game's sounds (clips of the audio bundle by AudioTypes) through its own sources, the
/// loader and main menu music, the location's ambient, and switches the mixer's snapshots: Normal,
/// Sleep, Slow, Comics, Pause and Window.
/// </summary>
public class SoundsController : MonoBehaviour
{
    /// <summary>
    /// The mixer groups sources play through; each is the mixer group of the same name.
    /// </summary>
    public enum OutputTypes
    {
        MUSIC,
        SOUNDS,
        UI,
        AMBIENT
    }

    private const string MUTED_KEY = "SoundsMuted";
    private const float SNAPSHOT_TIME = 0.5f;

    public static SoundsController instance;

    public AudioMixer mixer;
    public AudioClip loaderMusic;

    private AudioSource soundSource;
    private AudioSource secondarySource;
    private AudioSource uiSource;
    private AudioSource ambientSource;
    private AudioSource mainMenuSource;

    private Dictionary<AudioTypes, AudioClip> clips = new Dictionary<AudioTypes, AudioClip>();
    private bool adMuted;

    public bool isMuted { get; private set; }

    public SoundsController()
    {
        instance = this;
    }

    void Awake()
    {
        soundSource = CreateSource("SoundSource", OutputTypes.SOUNDS);
        secondarySource = CreateSource("SecondarySource", OutputTypes.SOUNDS);
        uiSource = CreateSource("UISource", OutputTypes.UI);
        mainMenuSource = CreateSource("MainMenuSource", OutputTypes.MUSIC);
        SetMuted(PlayerPrefs.GetString(MUTED_KEY, false.ToString()) == true.ToString());
    }

    private AudioSource CreateSource(string sourceName, OutputTypes output)
    {
        GameObject go = new GameObject(sourceName);
        go.transform.SetParent(transform, false);
        AudioSource source = go.AddComponent<AudioSource>();
        source.playOnAwake = false;
        source.outputAudioMixerGroup = GetMixerGroup(output);
        return source;
    }

    public static AudioMixerGroup GetMixerGroup(OutputTypes type)
    {
        return instance.mixer.FindMatchingGroups(type.ToString())[0];
    }

    /// <summary>
    /// Takes every clip of the audio bundle whose name is an AudioTypes name.
    /// </summary>
    public IEnumerator LoadSounds()
    {
        AssetBundleLoadAssetOperation operation = AssetBundleManager.LoadAssetsAsync<AudioClip>(AssetLoadingManager.Assets.AUDIO.GetString());
        while (!operation.IsDone())
        {
            yield return null;
        }
        yield return (operation as AssetBundleLoadAssetsOperationFull).PrepareList<AudioClip>();
        List<AudioClip> list = operation.GetList<AudioClip>();
        foreach (AudioClip clip in list)
        {
            AudioTypes type;
            if (clip != null && Enum.TryParse(clip.name, out type))
            {
                clips[type] = clip;
            }
        }
    }

    /// <summary>
    /// Null while the sound's clip is not loaded.
    /// </summary>
    private AudioClip GetClip(AudioTypes type)
    {
        AudioClip clip;
        clips.TryGetValue(type, out clip);
        return clip;
    }

    public AudioClip GetRandomSoundClip(AudioTypes[] types)
    {
        return GetClip(types[UnityEngine.Random.Range(0, types.Length)]);
    }

    private void Play(AudioSource source, AudioClip clip, bool loop, float delay)
    {
        source.clip = clip;
        source.loop = loop;
        source.PlayDelayed(delay);
    }

    public void PlaySound(AudioTypes type, bool loop = false)
    {
        Play(soundSource, GetClip(type), loop, 0f);
    }

    public void PlaySound(AudioClip clip, bool loop)
    {
        Play(soundSource, clip, loop, 0f);
    }

    public void PlaySoundSecondary(AudioTypes type)
    {
        Play(secondarySource, GetClip(type), false, 0f);
    }

    public void PlaySoundUI(AudioTypes type, float delay = 0f)
    {
        Play(uiSource, GetClip(type), false, delay);
    }

    public void SetMuted(bool muted)
    {
        isMuted = muted;
        AudioListener.volume = isMuted || adMuted ? 0f : 1f;
    }

    /// <summary>
    /// Silences the game while an ad plays.
    /// </summary>
    public void ADMute(bool mute)
    {
        adMuted = mute;
        SetMuted(isMuted);
    }

    private void TransitionTo(string snapshot, float time)
    {
        mixer.FindSnapshot(snapshot).TransitionTo(time);
    }

    public void OnWindowOrPauseOpen(bool isPause)
    {
        TransitionTo(isPause ? "Pause" : "Window", SNAPSHOT_TIME);
    }

    public void OnWindoworPauseClose(bool isPause)
    {
        TransitionTo("Normal", SNAPSHOT_TIME);
    }

    public void SleepSnapshotActive(bool sleep, bool fast)
    {
        TransitionTo(sleep ? "Sleep" : "Normal", fast ? 0f : SNAPSHOT_TIME);
    }

    public void SetSlowSound(bool slow, float time)
    {
        TransitionTo(slow ? "Slow" : "Normal", time);
    }

    public void EnableComicsSnapshot(bool enable)
    {
        TransitionTo(enable ? "Comics" : "Normal", SNAPSHOT_TIME);
    }

    public void EnableMainMenuSource()
    {
        mainMenuSource.gameObject.SetActive(true);
        mainMenuSource.enabled = true;
    }

    /// <summary>
    /// The loader's music plays on the main menu source while a location loads.
    /// </summary>
    public void StartLoaderMusic(bool start)
    {
        if (start)
        {
            Play(mainMenuSource, loaderMusic, true, 0f);
        }
        else
        {
            mainMenuSource.Stop();
        }
    }

    /// <summary>
    /// Called by name (Invoke) once a location is shown; a new source waits for the next load.
    /// </summary>
    private void DestroyMainMenuSource()
    {
        Destroy(mainMenuSource.gameObject);
        mainMenuSource = CreateSource("MainMenuSource", OutputTypes.MUSIC);
    }

    /// <summary>
    /// The location's ambient plays around target (the dog), on a new source that goes with the
    /// location's scene.
    /// </summary>
    public void StartAmbient(Transform target)
    {
        ambientSource = CreateSource("AmbientSource", OutputTypes.AMBIENT);
        ambientSource.transform.SetParent(target, false);
        Play(ambientSource, GetClip(AudioTypes.AMBIENT), true, 0f);
    }
}
