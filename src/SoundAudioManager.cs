/*
 * Plays music and sound effects through two AudioSources. Music volume is the product of a
 * per-track level set by BackgroundPlaySingle and the player's music setting. The effects setting
 * drives both the effect source and the global AudioListener volume, which music ignores after
 * SetupVolume.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SoundAudioManager : SingletonMono<SoundAudioManager>
{
    public AudioSource exfSource;
    public AudioSource bkgSource;

    public List<AudioClip> listBackgroundAudio = new List<AudioClip>();
    public List<AudioClip> listEffectAudio = new List<AudioClip>();

    private float bgInputSound;
    private float bgSoundVolume;
    private float exfSoundVolume;

    public float BGSoundVolume {
        get
        {
            return bgSoundVolume;
        }
        set
        {
            bgSoundVolume = value;
            bkgSource.volume = bgInputSound * value;
        }
    }

    public float ExfSoundVolume
    {
        get
        {
            return exfSoundVolume;
        }
        set
        {
            exfSoundVolume = exfSource.volume = value;
            // Lowers all audio through the listener; SetupVolume makes the music source ignore it,
            // so music follows only BGSoundVolume.
            AudioListener.volume = value;
        }
    }

    public void SetupVolume()
    {
        // Resets the track level so the music setting applies at full scale until a track is
        // played.
        bgInputSound = 1;

        BGSoundVolume = SingletonMono<DataController>.instance.PlayerDataInstance.setting.musicVolume;
        ExfSoundVolume = SingletonMono<DataController>.instance.PlayerDataInstance.setting.soundVolume;

        bkgSource.ignoreListenerVolume = true;
    }

    public void EffectSFXPlaySingle(AudioClip clip)
    {
        exfSource.clip = clip;
        exfSource.Play();
    }

    public void EffectSFXRandomize(params AudioClip[] clips)
    {
        // Random.Range with ints excludes the upper bound, so any index of clips can be picked.
        int randomIndex = UnityEngine.Random.Range(0, clips.Length);
        exfSource.clip = clips[randomIndex];
        exfSource.Play();
    }

    public void BackgroundPlaySingle(AudioClip clip, float volume, float timeFade)
    {
        bkgSource.clip = clip;
        bkgSource.Play();
        // Starts silent and fades to the track level times the music setting over timeFade
        // seconds, for example 0.8 × 0.5 = 0.4 over 5 seconds.
        bkgSource.volume = 0;

        bgInputSound = volume;
        float targetVolume = bgInputSound * BGSoundVolume;

        bkgSource.DOFade(targetVolume, timeFade);
    }

    public void BackgroundOut(float timeFade)
    {
        bkgSource.DOFade(0, timeFade);
    }

    public void BackgroundRamdomize(params AudioClip[] clips)
    {
        int randomIndex = UnityEngine.Random.Range(0, clips.Length);
        bkgSource.clip = clips[randomIndex];
        bkgSource.Play();
    }
}
