/*
 * Manages background music for a SoundManager. A single looping AudioSource on a child GameObject
 * plays whichever clip Change assigns, while a keyed dictionary holds clips that callers Add, Get
 * and Remove. The volume is kept in a field and applied to the source both when it is set and on
 * every Change. Each playback method returns quietly when no source exists, which happens when the
 * manager is built with a null SoundManager. A GameThemeControllerBgm is created with this
 * instance as its owner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHelper.AssetBundles;
using System.Linq;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client.Theme;

namespace dalmeTra.BlueMarbleM.Client.Sound
{
    
    public class BgmManager
    {
        public const string PlayingAudioSourceName = "BGM AudioSource";
        private readonly SoundManager soundManager;
        private GameThemeControllerBgm themeController;
        private Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();
        private AudioSource playingAudio;
        private float volume = 1f;

        public BgmManager(SoundManager soundManager)
        {
            this.soundManager = soundManager;

            if (themeController == null)
            {
                // The theme controller is created before SetupAudioSource runs, so while it is
                // being constructed playingAudio is still null.
                themeController = new GameThemeControllerBgm(this);
            }

            SetupAudioSource();
        }

        public static BgmManager Instance
        {
            // Resolves through the SoundManager singleton and returns that singleton's BgmManager,
            // not a separately stored instance.
            get { return MonoSingleton<SoundManager>.Instance.BgmManager; }
        }

        public void Play(float delaySeconds = 0)
        {
            if (playingAudio == null)
            {
                return;
            }
            // Without a clip there is nothing to play. Otherwise PlayDelayed starts after
            // delaySeconds, and 0 means immediately.
            if (playingAudio.clip == null)
            {
                return;
            }
            playingAudio.PlayDelayed(delaySeconds);
        }

        public void Stop()
        {
            if (playingAudio == null)
            {
                return;
            }
            playingAudio.Stop();
        }

        public void Pause()
        {
            if (playingAudio == null)
            {
                return;
            }
            playingAudio.Pause();
        }

        public void UnPause()
        {
            if (playingAudio == null)
            {
                return;
            }
            playingAudio.UnPause();
        }

        public void Release()
        {
            if (playingAudio == null)
            {
                return;
            }
            Stop();
            // Dropping the clip makes later Play calls return early until Change assigns a new
            // one.
            playingAudio.clip = null;
        }

        public void Change(AudioClip audioClip, float delaySeconds = 0)
        {
            if (playingAudio == null)
            {
                return;
            }
            if (playingAudio.isPlaying)
            {
                // Any current playback is stopped before the clip is swapped and restarted through
                // Play.
                Stop();
            }
            // A null audioClip is accepted here, but Play then returns without starting anything.
            playingAudio.clip = audioClip;
            playingAudio.volume = Volume;

            Play(delaySeconds);
        }

        public void Add(string key, AudioClip AudioClip)
        {
            // A null or empty key, or a null clip, is ignored silently.
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            if (AudioClip == null)
            {
                return;
            }

            // An existing key is overwritten instead of throwing, as Dictionary.Add would on a
            // duplicate.
            if (audioClips.ContainsKey(key))
            {
                audioClips[key] = AudioClip;
            }
            else
            {
                audioClips.Add(key, AudioClip);
            }
        }

        public bool Remove(string key)
        {
            // A null key makes Dictionary.Remove throw ArgumentNullException.
            return audioClips.Remove(key);
        }

        public bool Remove(AudioClip AudioClip)
        {
            if (AudioClip == null)
            {
                // A null clip counts as already removed and returns true without touching the
                // dictionary.
                return true;
            }
            if (!audioClips.ContainsValue(AudioClip))
            {
                return false;
            }
            // If the same clip is stored under several keys, only the first match found by
            // enumeration is removed. The ContainsValue check guarantees that a match exists.
            var firstOrDefault = audioClips.FirstOrDefault(target => target.Value == AudioClip);
            return audioClips.Remove(firstOrDefault.Key);
        }

        public void Clear()
        {
            audioClips.Clear();
        }

        public AudioClip Get(string key)
        {
            AudioClip value;
            // A null key throws ArgumentNullException from TryGetValue, while an unknown key
            // returns null.
            return (audioClips.TryGetValue(key, out value)) ? value : null;
        }

        public AudioClip Load(string assetBundlePath, string assetName)
        {
            // The bundle path is combined with the asset name before loading. The loaded clip is
            // not stored in the dictionary, so callers must Add it themselves.
            string path = Utility.CombinePath(assetBundlePath, assetName);
            return AssetBundleManagerExtensions.LoadAudioClip(path, assetName);
        }

        public SoundManager SoundManager
        {
            get { return soundManager; }
        }

        internal GameThemeControllerBgm ThemeController
        {
            get { return themeController; }
        }

        public AudioClip[] AudioClips
        {
            get
            {
                // Returns null rather than an empty array when no clips are stored, so callers
                // must check for null.
                if (AudioClipCount > 0)
                {
                    return audioClips.Values.ToArray();
                }
                else
                {
                    return null;
                }
            }
        }

        public int AudioClipCount
        {
            get { return (audioClips != null) ? audioClips.Count : 0; }
        }

        public AudioSource PlayingAudio
        {
            get { return playingAudio; }
        }

        public float Volume
        {
            get { return volume; }
            // Setting the volume takes effect on the live source at once when one exists. The
            // field keeps the value for later Change calls.
            set
            {
                volume = value;
                if (PlayingAudio != null)
                {
                    PlayingAudio.volume = value;
                }
            }
        }

        public bool IsPlaying
        {
            get { return (PlayingAudio != null) ? PlayingAudio.isPlaying : false; }
        }

        private void SetupAudioSource()
        {
            if (soundManager == null)
            {
                return;
            }

            if (playingAudio == null)
            {
                // The source object is parented under the SoundManager's transform, so destroying
                // that GameObject destroys it too.
                GameObject audioSource = new GameObject(PlayingAudioSourceName);
                audioSource.transform.SetParent(soundManager.transform);
                playingAudio = audioSource.AddComponent<AudioSource>();
            }

            // Autoplay is off, so nothing sounds until Play or Change runs. Looping keeps the
            // track repeating until Stop or Release.
            playingAudio.playOnAwake = false;
            playingAudio.loop = true;
        }
    }
}
