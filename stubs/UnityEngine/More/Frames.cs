// Stands in for the Unity engine: the link from this folder's parts (Animation, UnityWebRequest,
// physics triggers) to the engine's frame loop (Player).
using System;

namespace UnityEngine
{
    internal static class MoreFrames
    {
        // Runs action on the main thread at the start of the next frame (thread-safe).
        internal static void Post(Action action) { Player.Post(action); }

        // The trigger pass: every frame after FixedUpdate, before Update.
        internal static event Action PhysicsStep { add { Player.PhysicsStep += value; } remove { Player.PhysicsStep -= value; } }

        // The animation pass: every frame after Update, before LateUpdate.
        internal static event Action AnimationStep { add { Player.AnimationStep += value; } remove { Player.AnimationStep -= value; } }
    }
}
