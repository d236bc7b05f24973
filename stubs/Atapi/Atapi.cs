// Stand-in for the JulMar.Atapi telephony library (a wrapper of Windows' tapi32): only the members
// Brarovo.TAPI calls. The lines and calls come from the stand-in device, TapiDevice.
namespace JulMar.Atapi
{
    using System;
    using System.Linq;

    public enum CallState
    {
        None, Offering, Accepted, Dialtone, Dialing, Ringback, Busy, SpecialInfo, Connected, Proceeding,
        OnHold, Conferenced, OnHoldPendingConference, OnHoldPendingTransfer, Disconnected, Idle, Unknown
    }

    public sealed class TapiManager
    {
        public TapiManager(string appName)
        {
            Lines = new TapiLine[0];
        }

        public event EventHandler<CallStateEventArgs> CallStateChanged;

        public TapiLine[] Lines { get; private set; }

        public bool Initialize()
        {
            Lines = TapiDevice.Attach(this).Select((name, id) => new TapiLine(id, name)).ToArray();
            return true;
        }

        public void Shutdown()
        {
            TapiDevice.Detach(this);
            Lines = new TapiLine[0];
        }

        internal bool Raise(int lineId, TapiCall call, CallState oldState)
        {
            var line = Lines.FirstOrDefault(l => l.Id == lineId && l.IsMonitored);
            if (line == null)
            {
                return false;
            }

            call.Line = line;
            call.Address = line.Address;
            CallStateChanged?.Invoke(this, new CallStateEventArgs(call, oldState));
            return true;
        }
    }

    public sealed class TapiLine
    {
        internal TapiLine(int id, string name)
        {
            Id = id;
            // PermanentId is always the index plus one here, whereas JulMar.Atapi takes it from
            // the device's line capabilities.
            PermanentId = id + 1;
            Name = name;
            Address = new TapiAddress { Address = name };
        }

        public int Id { get; }

        public int PermanentId { get; }

        public string Name { get; }

        internal TapiAddress Address { get; }

        internal bool IsMonitored { get; private set; }

        /// <summary>
        /// Monitor only sets the flag that lets TapiManager.Raise pass this line's calls on; in
        /// JulMar.Atapi it opens the line through TAPI with monitor privileges.
        /// </summary>
        public void Monitor()
        {
            IsMonitored = true;
        }
    }

    public sealed class TapiAddress
    {
        public string Address { get; internal set; }
    }

    public sealed class TapiCall
    {
        public int Id { get; internal set; }

        public CallState CallState { get; internal set; }

        public TapiLine Line { get; internal set; }

        public TapiAddress Address { get; internal set; }

        public string CallerId { get; internal set; }

        public string CallerName { get; internal set; }

        public string CalledId { get; internal set; }

        public string CalledName { get; internal set; }

        public string ConnectedId { get; internal set; }

        public string ConnectedName { get; internal set; }
    }

    public sealed class CallStateEventArgs : EventArgs
    {
        internal CallStateEventArgs(TapiCall call, CallState oldCallState)
        {
            Call = call;
            OldCallState = oldCallState;
        }

        public TapiCall Call { get; }

        public CallState CallState => Call.CallState;

        public CallState OldCallState { get; }
    }
}
