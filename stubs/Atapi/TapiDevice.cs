// Stand-in for the telephony device behind JulMar.Atapi: the caller sets its lines and moves calls
// through their states; each change reaches the managers that monitor that line.
namespace JulMar.Atapi
{
    using System.Collections.Generic;
    using System.Linq;

    public static class TapiDevice
    {
        private static readonly object sync = new object();
        private static readonly List<TapiManager> managers = new List<TapiManager>();
        private static readonly Dictionary<int, CallState> callStates = new Dictionary<int, CallState>();
        private static string[] lines = new string[0];

        public static void SetLines(params string[] names)
        {
            lock (sync)
            {
                lines = names;
                callStates.Clear();
            }
        }

        /// <returns>How many monitoring managers the change reached.</returns>
        public static int ChangeCallState(int lineId, int callId, CallState state, string callerId, string calledId, string connectedId = null)
        {
            TapiManager[] targets;
            CallState oldState;
            lock (sync)
            {
                callStates.TryGetValue(callId, out oldState);
                callStates[callId] = state;
                targets = managers.ToArray();
            }

            return targets.Count(m => m.Raise(lineId, new TapiCall
            {
                Id = callId, CallState = state, CallerId = callerId, CalledId = calledId, ConnectedId = connectedId
            }, oldState));
        }

        internal static string[] Attach(TapiManager manager)
        {
            lock (sync)
            {
                managers.Add(manager);
                return lines;
            }
        }

        internal static void Detach(TapiManager manager)
        {
            lock (sync)
            {
                managers.Remove(manager);
            }
        }
    }
}
