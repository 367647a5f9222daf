/*
 * Plays music on one AudioSource and short sound effects on a fixed pool of effect sources,
 * reachable through a static instance set in Awake. PlaySoundEffect looks up a SoundEffectName in
 * the mapping and picks a free or replaceable pool source; jingles also duck the music to about
 * 10% while they play and raise it afterwards. Music changes go through StartFade, which runs
 * FadeOutAndPlayNext, and _musicState coordinates that coroutine with PlayScheduledMusic so that a
 * track requested during a fade starts only when the fade ends. Muting is kept separately for
 * music and for effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using NLog;
using UnityEngine;


public class AudioPlayer : MonoBehaviour, IAudioPlayer
{
    /// <summary>
    /// Used as the music fade length in seconds, and as the end value of the jingle fade counters.
    /// </summary>
    private const float MUSIC_FADEOUT_DURATION = 1f;
    public AudioSource musicSource;
    /// <summary>
    /// Each entry becomes one pool slot in Awake, so this length caps how many effects can sound at
    /// once.
    /// </summary>
    public AudioSource[] fxAudioSources;

    private SoundEffectAudioSource[] _soundEffectSources;

    #region instance

    private static AudioPlayer _instance;

    public static AudioPlayer instance
    {
        get { return _instance; }
    }

    #endregion
    
    private string _nextMusicClip;
    private bool _soundEffectsMuted;

    private void Awake()
    {
        // The most recent Awake wins, because _instance is overwritten even after the error is
        // logged.
        if (_instance != null)
            Log.Error("Duplicate AudioPlayer found, only one can be set as main instance");

        _instance = this;
        // Starting in Playing means the first StartFade skips the hard-stop branch, and unmuting
        // can restart the music.
        _musicState = MusicState.Playing;

        _soundEffectSources = new SoundEffectAudioSource[fxAudioSources.Length];
        for (var i = 0; i < fxAudioSources.Length; i++)
        {
            var source = fxAudioSources[i];
            _soundEffectSources[i] = new SoundEffectAudioSource(i, source);
        }
        _soundEffectMapping = new SoundEffectMapping();
    }

    public void PlaySoundEffect(SoundEffectName soundEffect)
    {
        // Muted effects are dropped rather than queued, and names missing from the mapping are
        // silently ignored.
        if (_soundEffectsMuted || !_soundEffectMapping.ContainsKey(soundEffect))
        {
            return;
        }

        var effect = _soundEffectMapping[soundEffect];

        // This only warns; the entry still plays through the effect pool.
        if (effect.audioType == AudioType.BackgroundMusic)
        {
            Log.Warn("Background music is used as sound effect!");
        }

        if (effect.audioType == AudioType.Jingle)
        {
            StartCoroutine(PlayJingle(effect));
        }
        else
        {
            PlayEffect(effect);
        }
    }

    private SoundEffectAudioSource PlayEffect(SoundEffect effect)
    {
        var clip = Assets.GetAsset<AudioClip>(effect.resource);
        
        // This is null when no source could be taken, and then nothing plays.
        var audioSource = GetAvailableSoundEffectSource(effect.resource, effect.overrideBehavior);
        if (audioSource != null)
        {
            // Recording the resource lets AudioSourcePlayingClip find this source while the clip
            // is still sounding.
            audioSource.lastAudioClip = effect.resource;
            audioSource.audioSource.PlayOneShot(clip);
        }
        return audioSource;
    }

    private IEnumerator PlayJingle(SoundEffect effect)
    {
        // If no source was free, the jingle neither plays nor ducks the music.
        var source = PlayEffect(effect);
        if (source != null)
        {
            //fade oth to 10%
            var t = 0f;
            while (t < MUSIC_FADEOUT_DURATION)
            {
                var currentVolume = musicSource.volume;
                // The lerp starts from the current volume, so each frame closes a fraction t of
                // the remaining gap. Because t grows by deltaTime/0.15, the duck takes about 0.15
                // s, which is roughly 9 frames at 60 fps.
                musicSource.volume = Mathf.Lerp(currentVolume, 0.1f, t);
                t += Time.deltaTime / 0.15f;
                yield return null;
            }
            
            // The volume is restored only after the source stops playing.
            while (source.audioSource.isPlaying)
            {
                yield return null;
            }

            //fade back in
            t = 0f;
            while (t < MUSIC_FADEOUT_DURATION)
            {
                var currentVolume = musicSource.volume;
                musicSource.volume = Mathf.Lerp(currentVolume, 1, t);
                // The restore to full volume takes about 0.5 s.
                t += Time.deltaTime / 0.5f;
                yield return null;
            }
        }
    }

    /// <summary>
    /// If the same clip is already playing, IgnoreIfAlreadyPlaying returns null and CancelSame
    /// stops that source and reuses it. Any other override falls through to the first idle source
    /// in pool order. The method returns null when all sources are busy, so no running effect is
    /// cut.
    /// </summary>
    private SoundEffectAudioSource GetAvailableSoundEffectSource(string soundClip, SoundEffectOverride soundOverride)
    {
        var playingSourceWithClip = AudioSourcePlayingClip(soundClip);
        if (playingSourceWithClip != null)
        {
            if (soundOverride == SoundEffectOverride.IgnoreIfAlreadyPlaying)
            {
                return null;
            }
            else if (soundOverride == SoundEffectOverride.CancelSame)
            {
                playingSourceWithClip.audioSource.Stop();
                return playingSourceWithClip;
            }
        }

        for (var i = 0; i < _soundEffectSources.Length; i++)
        {
            var source = _soundEffectSources[i];
            if (!source.audioSource.isPlaying)
            {
                return source;
            }
        }

        return null;
    }

    private SoundEffectAudioSource AudioSourcePlayingClip(string soundClip)
    {
        foreach (var source in _soundEffectSources)
        {
            if (source.lastAudioClip == soundClip && source.audioSource.isPlaying)
            {
                return source;
            }
        }

        return null;
    }

    /// <summary>
    /// Fading means FadeOutAndPlayNext is running, and PlayWhenFadeDone means play was requested
    /// during that fade. FadeDone means the music is stopped, with a clip possibly loaded but not
    /// started.
    /// </summary>
    private enum MusicState
    {
        Fading,
        FadeDone,
        PlayWhenFadeDone,
        Playing
    }

    private class SoundEffectAudioSource
    {
        public string lastAudioClip;
        public AudioSource audioSource;
        public int index;

        public SoundEffectAudioSource(int index, AudioSource audioSource)
        {
            this.audioSource = audioSource;
            this.index = index;
        }
    }

    /// <summary>
    /// The clip is loaded only at the end of the fade, and PlayScheduledMusic is needed to start it
    /// unless play was already requested mid-fade.
    /// </summary>
    public void FadeOutAndScheduleNextMusic(string audioResource)
    {
        _nextMusicClip = audioResource;
        StartFade();
    }
    
    public void FadeOutMusic()
    {
        // Clearing the next clip makes the fade end in silence.
        _nextMusicClip = null;
        StartFade();
    }

    public void StartFade()
    {
        // A fade still running is cut hard and the volume reset to 1. A pending PlayWhenFadeDone
        // request is lost, because the new coroutine sets Fading.
        if (_musicState != MusicState.FadeDone && _musicState != MusicState.Playing)
        {
            Log.Info("Scheduled new music fade while old one is not finished, stopping hard.");
            StopCoroutine(_fadeCoroutine);
            musicSource.Stop();
            musicSource.volume = 1;
        }
        _fadeCoroutine = StartCoroutine(FadeOutAndPlayNext(MUSIC_FADEOUT_DURATION));
    }

    private MusicState _musicState;
    private Coroutine _fadeCoroutine;
    private SoundEffectMapping _soundEffectMapping;

    /// <summary>
    /// The volume falls linearly from 1 to 0.1 over duration seconds, which is about 60 frames for
    /// duration 1 at 60 fps. The music is then stopped and set back to full volume for the next
    /// clip.
    /// </summary>
    private IEnumerator FadeOutAndPlayNext(float duration)
    {
        //fade out old music
        _musicState = MusicState.Fading;

        var t = 0f;
        while (t < 1f)
        {
            musicSource.volume = Mathf.Lerp(1f, 0.1f, t);
            t += Time.deltaTime / duration;
            yield return null;
        }

        musicSource.Stop();
        musicSource.volume = 1;

        if (_nextMusicClip != null)
        {
            var clip = Assets.GetAsset<AudioClip>(_nextMusicClip);
            musicSource.clip = clip;

            // Checking this after the fade lets a PlayScheduledMusic call made during the fade
            // start the new clip at once.
            if (_musicState == MusicState.PlayWhenFadeDone)
            {
                musicSource.Play();
                _musicState = MusicState.Playing;
            }
            else
            {
                _musicState = MusicState.FadeDone;
            }
        }
        else
        {
            _musicState = MusicState.FadeDone;
        }
    }

    /// <summary>
    /// During a fade this only records the request; otherwise it plays whatever clip musicSource
    /// holds right away.
    /// </summary>
    public void PlayScheduledMusic()
    {
        if (_musicState == MusicState.PlayWhenFadeDone)
        {
            return;
        }
        if (_musicState == MusicState.Fading)
        {
            _musicState = MusicState.PlayWhenFadeDone;
        }
        else
        {
            musicSource.Play();
            _musicState = MusicState.Playing;
        }
    }

    public void SetMuted(bool isMuted, AudioType type)
    {
        // Any AudioType other than these two is ignored.
        switch (type)
        {
            case AudioType.BackgroundMusic:
                MuteMusicSource(isMuted, type);
                break;
            case AudioType.SoundEffect:
                _soundEffectsMuted = isMuted;
                break;
        }
    }

    private void MuteMusicSource(bool isMuted, AudioType type)
    {
        // The early return keeps repeated calls from stopping or restarting the music.
        if (musicSource.mute == isMuted)
        {
            return;
        }

        musicSource.mute = isMuted;
        if (isMuted)
        {
            musicSource.Stop();
        }
        else if (_musicState == MusicState.Playing && !musicSource.isPlaying)
        {
            // Music resumes only if the state is Playing, so music stopped by a finished fade
            // stays silent.
            musicSource.Play();
        }
    }
}
