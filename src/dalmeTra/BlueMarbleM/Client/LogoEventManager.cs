/*
 * Plays a timed sequence of logo screens and then loads the Entry scene. Each LogoEvent sets the
 * background sprite, colour and scale and the foreground sprite and scale, then holds for its
 * duration. The sequence runs as a coroutine started in Start, and only when at least one event
 * exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace dalmeTra.BlueMarbleM.Client
{
    [Serializable]
    public sealed class LogoEvent
    {
        public Sprite spriteBackground;
        public Color backgroundColor;
        public Vector3 scaleBackground = Vector3.one;
        public Sprite spriteForeground;
        public Vector3 scaleForeground = Vector3.one;
        public float duration;
    }

    public class LogoEventManager : MonoBehaviour
    {
        public LogoEvent[] logoEvents;

        public Sprite spriteBackgroundColor;
        public SpriteRenderer spriteBackground;
        public SpriteRenderer spriteForeground;

        public void Start()
        {
            if(logoEvents != null && logoEvents.Length > 0)
            {
                StartCoroutine(ProcessEvent());
            }
        }

        private void Update()
        {
            ProcessEvent();
        }

        private IEnumerator ProcessEvent()
        {
            // A one-second pause comes before the first logo is shown.
            yield return new WaitForSeconds(1.0f);

            for (int index = 0; index < logoEvents.Length; ++index)
            {
                LogoEvent logoEvent = logoEvents[index];
                if (logoEvent == null)
                    continue;

                if (logoEvent.spriteBackground != null)
                {
                    spriteBackground.sprite = logoEvent.spriteBackground;
                }
                else
                {
                    // Events without a background image use the plain spriteBackgroundColor
                    // sprite, tinted by backgroundColor below.
                    spriteBackground.sprite = spriteBackgroundColor;
                }
                spriteBackground.material.color = logoEvent.backgroundColor;
                spriteBackground.transform.SetLocalScale(logoEvent.scaleBackground);

                spriteForeground.sprite = logoEvent.spriteForeground;
                spriteForeground.transform.SetLocalScale(logoEvent.scaleForeground);

                yield return new WaitForSeconds(logoEvent.duration);
            }

            // Runs after the last event's duration, including when every event entry is null.
            SceneManager.LoadScene("Entry");
        }
    }
}
