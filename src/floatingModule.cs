/*
 * Base for on-screen debug overlays, sharing a GUI style, text color and text.
 */
using UnityEngine;
using GameDefine;

public abstract class FloatingModule : MonoBehaviour 
{
	public GUIStyle style;
	public Color color = Color.white;
	public string sFPS = string.Empty;
}
