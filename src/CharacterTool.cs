/*
 * Drives a viewer for one character. It spawns the prefab or adopts a preview object, lets number
 * keys 1 to 9 and GUI buttons cross-fade between the Animation's states, and moves the character
 * with DOTween to ground points clicked on the "Land" layer. Update handles keys and clicks,
 * LateUpdate toggles the menu with the back-quote key, and OnGUI draws the menu, keeps the looping
 * or idle fallback going and lists the clip's events. instance and animation are shared by all of
 * them, and each move or reset first kills all active DOTween tweens, so earlier tweens never keep
 * running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public sealed class CharacterTool : MonoBehaviour
{
    private bool looping = false;
    private bool showEvent = false;

    /// <summary>
    /// Toggled by the back-quote key in LateUpdate; OnGUI draws nothing while this is false.
    /// </summary>
    private bool menuVisible = false;

#pragma warning disable 0649
    [SerializeField] private GameObject prefab = null;
    public GameObject preview = null;
    /// <summary>
    /// Units per second, because the click move tween is speed based; a 10-unit trip at 5 takes 2
    /// seconds.
    /// </summary>
    [SerializeField, Range(0.1f, 50f)] private float moveSpeed = 5f;
    /// <summary>
    /// Seconds that the DOLookAt turn takes; unlike moveSpeed this is a duration, not a rate.
    /// </summary>
    [SerializeField, Range(0.1f, 50f)] private float rotateSpeed = 0.5f;
#pragma warning restore 0649
    private GameObject instance = null;
    private Animation animation = null;
    private AnimationClip moveClip;

    /// <summary>
    /// Filled in Start with Alpha1 to Alpha9; index i selects the i-th state of the Animation in
    /// enumeration order.
    /// </summary>
    List<KeyCode> keyCodes = new List<KeyCode>();

    /// <summary>
    /// Adopts the scene object in preview as the character, destroying any current instance first,
    /// and picks up its Animation, including one on an inactive child.
    /// </summary>
    public void ChangePreview()
    {
        if (preview == null)
        {
            return;
        }

        if (instance != null)
        {
            DestroyImmediate( instance );
        }

        instance = preview;
        animation = instance.GetComponentInChildren<Animation>(true);
    }

    void Start()
    {
        keyCodes.Add(KeyCode.Alpha1);
        keyCodes.Add(KeyCode.Alpha2);
        keyCodes.Add(KeyCode.Alpha3);
        keyCodes.Add(KeyCode.Alpha4);
        keyCodes.Add(KeyCode.Alpha5);
        keyCodes.Add(KeyCode.Alpha6);
        keyCodes.Add(KeyCode.Alpha7);
        keyCodes.Add(KeyCode.Alpha8);
        keyCodes.Add(KeyCode.Alpha9);

        // Without a preview the prefab is spawned at the origin, and Create also sets animation.
        if (preview == null)
        {
            instance = Create(prefab, Vector3.zero);
        }
        else
        {
            ChangePreview();
        }

        Config.FXVoiceVolume = 1f;
        Config.BackgroundVolume = 1;
    }

    /// <summary>
    /// Returns null and leaves animation unchanged when prefab is null; otherwise the clone is
    /// reset, placed, and turned 180 degrees about Y.
    /// </summary>
    private GameObject Create(GameObject prefab, Vector3 position)
    {
        GameObject result = null;
        if (prefab != null)
        {
            result = GameObject.Instantiate(prefab);
            result.ResetTransform();
            result.SetPosition(position);
            result.SetRotation(new Vector3(0, 180, 0));
            animation = result.GetComponentInChildren<Animation>(true);
        }
        return result;
    }

    private void Update()
    {
        if (instance == null)
        {
            return;
        }

        if (animation != null)
        {
            // Only the first released number key in a frame counts, hence the outer break; a key
            // beyond the number of states, such as 7 with five states, finds no match and changes
            // nothing.
            for (int i = 0; i < keyCodes.Count; ++i)
            {
                if (Input.GetKeyUp(keyCodes[i]))
                {
                    int j = 0;
                    foreach (AnimationState animationClip in animation)
                    {
                        if (j == i)
                        {
                            animation.clip = animationClip.clip;
                            animation.CrossFade(animationClip.name, 0.2f);
                            break;
                        }
                        ++j;
                    }
                    break;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            RaycastHit hit;
            // The ray is tested only against the "Land" layer, with no distance limit; on a hit
            // all tweens are killed so an earlier move or turn stops where it is.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, 1 << LayerMask.NameToLayer("Land")))
            {
                //Kill all active tweens in all scenes:
                DOTween.KillAll();

                // DOLookAt takes a world position to look at, so the direction is offset from the
                // character's own position.
                Vector3 dir = (hit.point - instance.transform.position).normalized;
                // Turn and move start together: the turn lasts rotateSpeed seconds while the move
                // runs at moveSpeed units per second, and on arrival the character cross-fades
                // back to "idle".
                instance.transform.DOLookAt(instance.transform.position + dir, rotateSpeed).SetEase(Ease.Linear);
                animation.CrossFade("move", 0.2f);
                instance.transform.DOMove(hit.point, moveSpeed)
                              .SetEase(Ease.Linear)
                              .SetSpeedBased()
                              .OnComplete(() =>
                              {
                                  animation.CrossFade("idle", 0.2f);
                              });
            }
        }
    }

    void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.BackQuote))
        {
            menuVisible = !menuVisible;
        }
    }

    private void OnGUI()
    {
        // OnGUI runs for each GUI event, so the playback checks below also repeat several times
        // per frame.
        if (instance == null || animation == null || !menuVisible)
        {
            return;
        }

        GUILayout.BeginHorizontal();
        // The label names the value the button will set, so "==> False" shows while looping is on.
        if (GUILayout.Button(looping ? "Toggle Looping ==> False" : "Toggle Looping ==> true", GUILayout.Height(40), GUILayout.MinWidth(100)))
        {
            looping = !looping;
        }

        if (GUILayout.Button(showEvent ? "Toggle Event ==> False" : "Toggle Event ==> true", GUILayout.Height(40), GUILayout.MinWidth(100)))
        {
            showEvent = !showEvent;
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginVertical();
        foreach (AnimationState animationClip in animation)
        {
            if (GUILayout.Button(animationClip.name, GUILayout.Height(40), GUILayout.MinWidth(100)))
            {
                animation.clip = animationClip.clip;
                animation.CrossFade(animationClip.name, 0.2f);

                // Choosing "move" only starts the clip; any other choice also kills tweens and
                // puts the character back at the origin, turned 180 degrees about Y.
                if (animationClip.name.Equals("move"))
                {
                    continue;
                }

                //Kill all active tweens in all scenes:
                DOTween.KillAll();
                moveClip = null;
                instance.ResetTransform();
                instance.SetRotation(new Vector3(0, 180, 0));
            }
        }
        GUILayout.EndVertical();

        if (GUILayout.Button("Stop", GUILayout.Height(40), GUILayout.MinWidth(100)))
        {
            // Stop halts all clips, kills tweens and resets the pose the same way as choosing a
            // clip other than "move".
            animation.Stop();

            //Kill all active tweens in all scenes:
            DOTween.KillAll();
            moveClip = null;
            instance.ResetTransform();
            instance.SetRotation(new Vector3(0, 180, 0));
        }

        GUILayout.BeginVertical("box");
        if (animation.clip != null)
        {
            GUILayout.Label(string.Format("Name: {0}, Length: {1}", animation.clip.name, animation.clip.length));

            // With looping on, a clip not marked as looping is restarted whenever it finishes;
            // otherwise a finished clip other than "idle" hands over to "idle".
            if (looping && !animation.clip.isLooping)
            {
                if (!animation.isPlaying)
                {
                    animation.Play();
                }
            }
            else if (!animation.isPlaying && !animation.clip.name.Equals("idle"))
            {
                animation.CrossFade("idle", 0.2f);
            }
        }
        GUILayout.EndVertical();

        if (showEvent && animation.clip != null)
        {
            // A column 500 pixels wide, 5 pixels from the right edge, with one row per event of
            // the current clip.
            Rect rect = new Rect(Screen.width - 505, 5, 500, Screen.height);
            GUILayout.BeginArea(rect);
            // animation.clip is null-checked above, like the info box.
            foreach (AnimationEvent evt in animation.clip.events)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Button(evt.functionName, GUILayout.MaxWidth(150));
                GUILayout.Button(evt.time.ToString(), GUILayout.MaxWidth(80));
                GUILayout.Button(evt.stringParameter, GUILayout.MaxWidth(80));
                GUILayout.Button(evt.intParameter.ToString(), GUILayout.MaxWidth(80));
                GUILayout.Button(evt.floatParameter.ToString(), GUILayout.MaxWidth(80));
                GUILayout.EndHorizontal();
            }
            GUILayout.EndArea();
        }
    }

    /// <summary>
    /// Wanders while moveClip is set: it picks a random point with x in [-5, 5] and z in [-5, 10]
    /// at the current height, walks there at 3 units per second, then waits 2 seconds before the
    /// next point.
    /// </summary>
    private IEnumerator Move()
    {
        bool moving = false;
        float waitTime = 0f;
        while (moveClip != null)
        {
            if (waitTime > 0)
            {
                yield return new WaitForSeconds(waitTime);
            }

            // moving stays true until the tween's OnComplete clears it and sets the 2-second wait,
            // so only one walk starts per leg.
            if (!moving)
            {
                //Kill all active tweens in all scenes:
                DOTween.KillAll();

                moving = true;
                waitTime = 0;
                Vector3 point = new Vector3(UnityEngine.Random.Range(-5f, 5f), instance.transform.position.y, UnityEngine.Random.Range(-5f, 10f));
                Vector3 dir = (point - instance.transform.position).normalized;
                instance.transform.DOLookAt(instance.transform.position + dir, 0.5f);
                animation.CrossFade("move", 0.2f);
                instance.transform.DOMove(point, 3f)
                              .SetEase(Ease.Linear)
                              .SetSpeedBased()
                              .OnComplete(() =>
                              {
                                  moving = false;
                                  waitTime = 2f;
                                  animation.CrossFade("idle", 0.2f);
                              });
            }

            // While a walk is in progress, the loop checks again next frame.
            yield return null;
        }
    }
}
