/*
 * Plays the CHALLENGE_WIN sound as an FX type through SoundManager.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class SetAniSound : MonoBehaviour
{
    public void FXWinSoundOn()
    {
        SoundManager.Instance.PlaySound("CHALLENGE_WIN", SoundInfoData.SoundType.FX);
    }
}
