/*
 * A Unity component that, when enabled with PlayOnAwake set, asks the SoundManager singleton to
 * play a sound as UNKNOWN type. A non-empty ID is used in preference to fileName.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public sealed class AudioSourceControl : MonoBehaviour {

    public bool PlayOnAwake = true;
    public string fileName = string.Empty;
    public float volume = 1f;
    public string ID = string.Empty;

    void OnEnable()
    {
        if (PlayOnAwake)
        {
            PlaySound();
        }
    }

    public void PlaySound()
    {
        if (!string.IsNullOrEmpty(ID))
        {
            SoundManager.Instance.PlaySound(ID, SoundInfoData.SoundType.UNKNOWN);
        }
        else
        {
            SoundManager.Instance.PlaySound(fileName, SoundInfoData.SoundType.UNKNOWN);
        }
    }
}
