/*
 * Lets a Unity coroutine yield until a socket is ready for the chosen select mode or a real-time
 * deadline passes, checking without blocking each time keepWaiting is queried.
 */
using System.Net.Sockets;

namespace UnityHelper.Network
{
    public class Poll : UnityEngine.CustomYieldInstruction
    {
        private Socket socket;
        private SelectMode mode;
        private float timeOut;

        public bool Success { get; private set; }

        public Poll(Socket socket) : this(socket, -1f)
        {
        }

        public Poll(Socket socket, float timeOut) : this(socket, SelectMode.SelectRead, timeOut)
        {
        }

        public Poll(Socket socket, SelectMode mode, float timeOut) : base()
        {
            this.socket = socket;
            this.mode = mode;
            // The relative timeout becomes an absolute deadline on the unscaled clock: a timeout
            // of 5 at realtime 10 gives 15. Any value at or below -1 means no deadline.
            if (timeOut > -1f)
            {
                this.timeOut = UnityEngine.Time.realtimeSinceStartup + timeOut;
            }
            else
            {
                this.timeOut = -1f;
            }
        }

        public override bool keepWaiting
        {
            get
            {
                // Polls with zero wait; after the coroutine resumes, Success tells readiness apart
                // from a timeout.
                Success = socket.Poll(0, mode);
                if (Success || (timeOut > -1f && timeOut <= UnityEngine.Time.realtimeSinceStartup))
                    return false;
                return true;
            }
        }
    }
}
