/*
 * Describes one camera move: target position, look point, duration and DOTween easing, which
 * defaults to OutCubic. LookTime starts at 0 and can be set afterwards.
 */
using DG.Tweening;
using UnityEngine;
using UnityHelper;
using Debug = UnityEngine.Debug;

namespace dalmeTra.BlueMarbleM.Client
{
    internal class CameraMoveInfo
    {
        internal CameraMoveInfo(Vector3 pos, Vector3 look, float time, Ease easeType = Ease.OutCubic)
        {
            EaseType = easeType;
            Pos = pos;
            Look = look;
            Time = time;
            LookTime = 0.0f;
        }

        internal Ease EaseType { get; set; }

        internal Vector3 Pos { get; set; }

        internal Vector3 Look { get; set; }

        internal float Time { get; set; }

        internal float LookTime { get; set; }
    }
} // namespace dalmeTra.BlueMarbleM.Client
