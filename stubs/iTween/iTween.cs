// Stand-in for iTween (a tweening library for Unity): MoveTo, ScaleTo and RotateTo with the arguments
// the game passes (position/scale/rotation or x/y/z, time, islocal, easetype, oncomplete,
// oncompletetarget). As in iTween, each call adds an iTween component to the target, which starts on
// the target's next frame, brings the value to its end over "time" seconds of Time.deltaTime, then
// sends "oncomplete" to "oncompletetarget" (or the target) and removes itself; a new tween of the same
// kind on the same object replaces the one running.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only four of iTween's ease types exist in this stub. Ease gives linear, easeOutBack and
    /// easeInOutQuart their own curves and runs every other value as easeOutExpo.
    /// </summary>
    public enum EaseType
    {
        easeInOutQuart,
        easeOutExpo,
        linear,
        easeOutBack,
    }

    enum Kind { Move, Scale, Rotate }

    Kind kind;
    Hashtable args;
    bool isLocal;
    float time;
    EaseType easeType;
    float elapsed;
    bool running;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2)
            table.Add(args[i], args[i + 1]);
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        foreach (var old in target.GetComponents<iTween>())
            if (old.kind == kind)
            {
                old.running = false;
                Destroy(old);
            }
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        // iTween also honors keys such as delay, speed, looptype, onstart and onupdate, but this
        // stub ignores them. It reads only islocal, time and easetype here, and the target and
        // oncomplete keys later.
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
    }

    void Start()
    {
        from = Current();
        string whole = kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "rotation";
        to = from;
        if (args.Contains(whole))
        {
            var transformTarget = args[whole] as Transform;
            to = transformTarget == null ? (Vector3)args[whole]
                : kind == Kind.Move ? transformTarget.position : kind == Kind.Scale ? transformTarget.localScale : transformTarget.eulerAngles;
        }
        else
        {
            if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
            if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
            if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
        }
        if (kind == Kind.Rotate)
            to = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
        running = true;
        if (time <= 0f)
            Finish();
    }

    void Update()
    {
        if (!running)
            return;
        elapsed += Time.deltaTime;
        if (elapsed >= time)
        {
            Finish();
            return;
        }
        float t = Ease(elapsed / time);
        Apply(new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t));
    }

    void Finish()
    {
        running = false;
        Apply(to);
        if (args.Contains("oncomplete"))
        {
            var receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this);
    }

    Vector3 Current()
    {
        switch (kind)
        {
            case Kind.Move: return isLocal ? transform.localPosition : transform.position;
            case Kind.Scale: return transform.localScale;
            default: return isLocal ? transform.localEulerAngles : transform.eulerAngles;
        }
    }

    void Apply(Vector3 value)
    {
        switch (kind)
        {
            case Kind.Move:
                if (isLocal) transform.localPosition = value; else transform.position = value;
                break;
            case Kind.Scale:
                transform.localScale = value;
                break;
            default:
                if (isLocal) transform.localEulerAngles = value; else transform.eulerAngles = value;
                break;
        }
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.linear:
                return t;
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            case EaseType.easeInOutQuart:
                t *= 2f;
                if (t < 1f)
                    return 0.5f * t * t * t * t;
                t -= 2f;
                return 1f - 0.5f * t * t * t * t;
            default:
                return 1f - Mathf.Pow(2f, -10f * t);
        }
    }
}
