/*
 * Holds references to one die's instance, animation, effects, sound control and parent so they can
 * be looked up together.
 */
using UnityEngine;

public sealed class CachingDice
{
    public Animation Animation { get; set; }

    public GameObject Instance { get; set; }

    public GameObject DiceEffect { get; set; }

    public GameObject GroundEffect { get; set; }

    public AudioSourceControl AudioSourceControl { get; set; }

    public Transform DiceParent { get; set; }
}
