/*
 * Watches TAPI lines and reduces their raw call state changes to a three-state model (Offering,
 * Connected, Idle), published through CallInfoChanged. The constructor picks a line filter from
 * the settings: a regex or a case-insensitive name-to-display-name map. Initialize must run once
 * to start monitoring matching lines and attach the handler, and Dispose detaches it and shuts the
 * manager down. Tracked calls live in a dictionary keyed by TAPI call id, guarded by one lock:
 * Ringback adds an entry, Connected updates it, and Idle removes it.
 */
namespace Brarovo.TAPI {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;

    using JulMar.Atapi;

    using log4net;
    using Brarovo.Data;
    using Brarovo.Framework.Common;

    /// <summary>
    /// Subscribers get only the event args, with no sender argument.
    /// </summary>
    public delegate void CallStateChangedHandler(CallInfoEventArgs args);

    /// <summary>
    /// Offering is explicitly 0, so it is also the default value a new CallInfo starts with before
    /// its state is set.
    /// </summary>
    public enum IncomingCallState
    {
        Offering = 0,
        Connected,
        Idle
    }

    /// <summary>
    /// Tracked call whose id, formatted number, display line name and owning line PermanentId are
    /// fixed at creation, while CallState and ConnectedLine are changed by the monitor. The same
    /// instance is passed in every event for a call, so a subscriber holding it sees later changes.
    /// </summary>
    public sealed class CallInfo
    {
        private readonly int callId;

        private readonly string phoneNumber;

        private readonly string parentLineName;

        /// <summary>
        /// PermanentId of the line that first reported the call, used to reject events for the same
        /// call id from other lines.
        /// </summary>
        private readonly int parrentLineId;

        private IncomingCallState callState;

        /// <summary>
        /// Set from the TAPI ConnectedId only on the Offering to Connected transition, and null
        /// until then.
        /// </summary>
        private string connectedLine;

        public CallInfo(int callId, string phoneNumber, string parentLineName, int parrentLineId)
        {
            this.callId = callId;
            this.phoneNumber = phoneNumber;
            this.parentLineName = parentLineName;
            this.parrentLineId = parrentLineId;
        }

        public int CallId => callId;

        public string PhoneNumber => phoneNumber;

        public string ParentLineName => parentLineName;

        public int ParrentLineId => parrentLineId;

        public IncomingCallState CallState
        {
            get { return callState; }
            set { callState = value; }
        }

        public string ConnectedLine
        {
            get { return connectedLine; }
            set { connectedLine = value; }
        }
    }

    /// <summary>
    /// Wraps the live tracked CallInfo rather than a copy.
    /// </summary>
    public sealed class CallInfoEventArgs : EventArgs
    {
        private readonly CallInfo callInfo;
        
        public CallInfoEventArgs(CallInfo callInfo)
        {
            this.callInfo = callInfo;
        }

        public CallInfo CallInfo => callInfo;
    }


    public sealed class TapiMonitor : IDisposable
    {
        private static readonly ILog log = LogFactory.Instance.GetLogger(typeof(TapiMonitor));

        private readonly TapiManager tapiManager = new TapiManager(Assembly.GetExecutingAssembly().GetName().Name);

        /// <summary>
        /// Holds calls from their Ringback until their Idle, and is read and written only inside
        /// the handler's lock.
        /// </summary>
        private readonly Dictionary<int, CallInfo> currentCalls = new Dictionary<int, CallInfo>();

        private readonly object lockToEventHandler = new object();

        private readonly TapiLinesFilterType filterType;

        private readonly Regex lineFilterRegex;

        /// <summary>
        /// Maps line names to display names and is only set outside REGEX mode, while
        /// lineFilterRegex is only set in REGEX mode.
        /// </summary>
        private readonly Dictionary<string, string> observableLines;

        /// <summary>
        /// Composite format applied to the caller id with {0} as the placeholder, and a blank value
        /// leaves the number unchanged.
        /// </summary>
        private readonly string phoneFormat;

        /// <exception cref="ArgumentNullException">
        /// tapiSettings must be initialized
        /// </exception>
        /// <param name="tapiSettings">TAPI settings</param>
        public TapiMonitor(TapiSettings tapiSettings)
        {
            if (tapiSettings == null)
            {
                throw new ArgumentNullException(nameof(tapiSettings));
            }

            this.filterType = tapiSettings.FilterType;
            this.phoneFormat = tapiSettings.PhoneFormat;
            // Only one filter field is filled, and the other stays null.
            if (tapiSettings.FilterType == TapiLinesFilterType.REGEX)
            {
                this.lineFilterRegex = new Regex(tapiSettings.LinesFilterRegex, RegexOptions.Compiled);
            }
            else
            {
                // The copy uses a case-insensitive comparer, so later lookups by line name ignore
                // case.
                this.observableLines = new Dictionary<string, string>(tapiSettings.ObservableLines, StringComparer.InvariantCultureIgnoreCase);
            }
        }

        public event CallStateChangedHandler CallInfoChanged;

        public void Initialize()
        {
            try
            {
                log.Info("Start Initialize monitor");
                log.InfoFormat(
                    "Settings: FilterType = {0}, LineFilterRegex = {1}, ObservableLines = {2}, PhoneFormat = {3}",
                    this.filterType,
                    this.lineFilterRegex != null ? this.lineFilterRegex.ToString() : string.Empty,
                    this.observableLines != null
                        ? this.observableLines
                              .Select(p => $"{p.Key}/{p.Value}")
                              .Join("; ")
                        : string.Empty,
                    this.phoneFormat);

                // When the manager fails to initialize, no line is monitored and no handler is
                // attached.
                if (!this.tapiManager.Initialize())
                {
                    log.Info("Initialize failed");
                    return;
                }

                log.InfoFormat("Found {0} lines", this.tapiManager.Lines.Length);
                foreach (var line in this.tapiManager.Lines)
                {
                    log.InfoFormat(
                        "Try to handle line: Id = {0}, PermanentId = {1}, Name = {2}",
                        line.Id,
                        line.PermanentId,
                        line.Name);

                    // Lines that fail the filter are skipped, so their calls never reach the
                    // handler.
                    if (!this.NeedToMonitorLine(line))
                    {
                        log.InfoFormat("No need start monitoring line {0}", line.Name);
                        continue;
                    }

                    log.InfoFormat("Start monitoring line {0}", line.Name);
                    line.Monitor();
                }

                // The handler is attached only after every matching line is monitoring. Errors are
                // logged and not rethrown, so callers cannot tell a failed start from a good one.
                this.tapiManager.CallStateChanged += this.TapiManagerOnCallStateChanged;
                log.Info("Initialize finished.");
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Initialize failed");
                log.ErrorFormat(ex.ToString());
            }
        }

        /// <exception cref="ArgumentNullException">param cannot be null</exception>
        /// <returns>true if need else false</returns>
        private bool NeedToMonitorLine(TapiLine line)
        {
            if (line == null)
            {
                throw new ArgumentNullException(nameof(line));
            }

            if (this.filterType == TapiLinesFilterType.REGEX)
            {
                // In REGEX mode any successful match on the line name selects the line, whatever
                // the groups capture.
                var match = this.lineFilterRegex.Match(line.Name);
                return match.Success && !(match.Groups.Count < 1);
            }

            // Same case-insensitive test as a ContainsKey on the dictionary's comparer.
            return this.observableLines.Keys.Any(
                l => l.Equals(line.Name, StringComparison.InvariantCultureIgnoreCase));
        }

        // synchronous handling!
        private void TapiManagerOnCallStateChanged(
            object sender,
            CallStateEventArgs callStateEventArgs)
        {
            // The lock makes each event's lookup and update of currentCalls and CallInfo atomic
            // against other events. Subscribers run while it is held, so a slow subscriber delays
            // every later event.
            lock (this.lockToEventHandler)
            {
                var call = callStateEventArgs.Call;
                this.LogWithCallInfo(
                    call,
                    $"Call state changed - {callStateEventArgs.CallState} (old state - {callStateEventArgs.OldCallState})");
                this.LogFullCallInfo(call);

                // Events with a blank caller or called id are dropped entirely, including Ringback
                // and Idle.
                if (call.CallerId.IsNullOrWhiteSpace() || call.CalledId.IsNullOrWhiteSpace())
                {
                    this.LogWithCallInfo(call, "Can't  handle call, caller side and called side must be set.");
                    return;
                }

                CallInfo callInfo;
                // TryGetValue leaves callInfo null when the id is unknown, and the switch below
                // relies on that null.
                if (this.currentCalls.TryGetValue(call.Id, out callInfo))
                {
                    this.LogWithCallInfo(call, "Call already exists");
                    // The first line to report Ringback owns the call id. Events for that id from
                    // any other line are dropped before the state switch.
                    if (call.Line.PermanentId != callInfo.ParrentLineId)
                    {
                        log.ErrorFormat(
                            "Another line subscribed on this call, this means that settings is wrong.");
                        return;
                    }
                }
                else
                {
                    this.LogWithCallInfo(call, "Call does not exist");
                }

                switch (callStateEventArgs.CallState)
                {
                    case CallState.Ringback:

                        // A repeated Ringback for a tracked call does nothing, which also keeps
                        // Dictionary.Add from throwing on a duplicate key.
                        if (callInfo == null)
                        {
                            this.LogWithCallInfo(call, "New call will be created");
                            // For example, the format "({0})" with caller id "123" gives "(123)".
                            string phoneNumber = !this.phoneFormat.IsNullOrWhiteSpace()
                                                     ? string.Format(this.phoneFormat, call.CallerId)
                                                     : call.CallerId;

                            string lineName;
                            if (this.filterType == TapiLinesFilterType.HARDCODE)
                            {
                                // In HARDCODE mode the configured value is the display name for
                                // the line. The lookup ignores case, as NeedToMonitorLine does.
                                // When the lookup fails, the raw line name is used.
                                if (!this.observableLines.TryGetValue(call.Line.Name, out lineName))
                                {
                                    lineName = call.Line.Name;
                                }
                            }
                            else
                            {
                                var match = this.lineFilterRegex.Match(call.Line.Name);
                                // The display name is the single capture group when the pattern
                                // has exactly one. For example, "^SIP/(\d+)$" on line "SIP/101"
                                // gives "101", and a pattern with no group or two groups falls
                                // back to the full line name.
                                lineName = match.Success && match.Groups.Count == 2
                                               ? match.Groups[1].Value
                                               : call.Line.Name;
                            }

                            var newCall = new CallInfo(call.Id, phoneNumber, lineName, call.Line.PermanentId)
                            {
                                CallState = IncomingCallState.Offering
                            };

                            this.currentCalls.Add(call.Id, newCall);
                            this.RaiseCallStateChanged(newCall);
                        }

                        break;
                    case CallState.Connected:
                        // A Connected state for an unknown call, such as one whose Ringback was
                        // dropped, is logged as an error and ignored.
                        if (callInfo == null)
                        {
                            this.LogWithCallInfo(call, "Can't handle Connected state, existing call not found", true);
                            return;
                        }

                        // Only the Offering to Connected transition raises an event, so repeated
                        // Connected states produce no duplicates.
                        if (callInfo.CallState == IncomingCallState.Offering)
                        {
                            callInfo.CallState = IncomingCallState.Connected;
                            callInfo.ConnectedLine = call.ConnectedId;
                            this.RaiseCallStateChanged(callInfo);
                        }
                        else if (callInfo.CallState == IncomingCallState.Connected)
                        {
                            this.LogWithCallInfo(call, "Existing call already connected", true);
                        }
                        else
                        {
                            this.LogWithCallInfo(
                                call,
                                $"Inconsistent existing call state ({callInfo.CallState}) for new call state ({CallState.Connected})",
                                true);
                        }
                        break;
                    case CallState.Idle:
                        // An Idle state for an untracked call is ignored without logging.
                        if (callInfo == null)
                        {
                            return;
                        }
                        this.LogWithCallInfo(call, "Call will be removed");
                        // The entry is removed before subscribers run, so the id is free for a
                        // later Ringback, while the removed object still travels in the Idle
                        // event.
                        this.currentCalls.Remove(call.Id);
                        callInfo.CallState = IncomingCallState.Idle;
                        this.RaiseCallStateChanged(callInfo);
                        break;
                    case CallState.None:
                    case CallState.Offering:
                    case CallState.Accepted:
                    case CallState.Dialtone:
                    case CallState.Dialing:
                    case CallState.Busy:
                    case CallState.SpecialInfo:
                    case CallState.Proceeding:
                    case CallState.OnHold:
                    case CallState.Conferenced:
                    case CallState.OnHoldPendingConference:
                    case CallState.OnHoldPendingTransfer:
                    case CallState.Disconnected:
                    case CallState.Unknown:
                        this.LogWithCallInfo(call, "Not interesting CallState - changes will be skipped");
                        break;
                    // Values outside the listed states throw inside the handler while the lock is
                    // held.
                    default:
                        throw new IndexOutOfRangeException($"Unknown CallState {callStateEventArgs.CallState}");
                }
            }
        }

        private void RaiseCallStateChanged(CallInfo call)
        {
            // The null-conditional call skips raising when nobody is subscribed, and each raise
            // builds new args around the same CallInfo.
            this.CallInfoChanged?.Invoke(new CallInfoEventArgs(call));
        }

        /// <exception cref="ArgumentNullException">
        /// call cannot be null
        /// </exception>
        /// <param name="call">The call.</param>
        private void LogFullCallInfo(TapiCall call)
        {
            if (call == null)
            {
                throw new ArgumentNullException(nameof(call));
            }

            this.LogWithCallInfo(call, $"Info by call {call.Id} and state {call.CallState}");
            this.LogWithCallInfo(call, $"Owner Address {call.Address.Address}");
            // Null ids and names are logged as empty text.
            this.LogWithCallInfo(call, $"CalledId {call.CalledId ?? string.Empty}, CalledName {call.CalledName ?? string.Empty}");
            this.LogWithCallInfo(call, $"CallerId {call.CallerId ?? string.Empty}, CallerName {call.CallerName ?? string.Empty}");
            this.LogWithCallInfo(call, $"ConnectedId {call.ConnectedId ?? string.Empty}, ConnectedName {call.ConnectedName ?? string.Empty}");
        }

        private void LogWithCallInfo(TapiCall call, string text, bool error = false)
        {
            // The line name, call id and text go in as format arguments, so braces inside the text
            // are kept as they are.
            string logString = string.Format("{0} {1} {2}", call.Line.Name, call.Id, text);
            if (error)
            {
                log.Error(logString);
            }
            else
            {
                log.Info(logString);
            }
        }

        /// <summary>
        /// Detaching first keeps the handler off the manager while it shuts down. Removing a
        /// handler that was never attached is harmless in C#, and errors here are only logged.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.tapiManager.CallStateChanged -= this.TapiManagerOnCallStateChanged;
                this.tapiManager.Shutdown();
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error while shutdown monitor");
                log.ErrorFormat(ex.ToString());
            }
        }
    }
}
