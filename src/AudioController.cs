using System;
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// Plays the sounds tied to a character's animation clips: CharacterAnimation adds a start and an
/// end event to every clip and hands them on here by clip name.
/// </summary>
public class AudioController : MonoBehaviour
{
    [Serializable]
    public class ClipSound
    {
        public string clipName;
        public string startSound;
        public string endSound;
    }

    [SerializeField] List<ClipSound> clipSounds = new List<ClipSound>();

    public void AnimationStart(string clipName)
    {
        ClipSound clipSound = Find(clipName);
        if (clipSound != null && !string.IsNullOrEmpty(clipSound.startSound))
        {
            SoundManager.Instance.PlaySound(clipSound.startSound, SoundInfoData.SoundType.FX);
        }
    }

    public void AnimationEnd(string clipName)
    {
        ClipSound clipSound = Find(clipName);
        if (clipSound != null && !string.IsNullOrEmpty(clipSound.endSound))
        {
            SoundManager.Instance.PlaySound(clipSound.endSound, SoundInfoData.SoundType.FX);
        }
    }

    ClipSound Find(string clipName)
    {
        return clipSounds == null ? null : clipSounds.Find(item => item != null && item.clipName == clipName);
    }
}
