/*
 * Holds inspector-set transform references: an array and a single centre panel.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIController : MonoBehaviour
{
    public Transform[] TrNotToBeDestroyed;
    public Transform CenterPanel;
}
