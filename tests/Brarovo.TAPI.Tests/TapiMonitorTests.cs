/*
 * Tests TapiMonitor against a scripted TAPI device. Start registers two lines, creates the
 * monitor, adds each raised CallInfo to events and then initializes it. Call drives a call-state
 * change on a line by index. The using block disposes the monitor before the assertions run over
 * the collected events. Lines are chosen either by a regex whose group gives the line name or by a
 * fixed map of line names.
 */
namespace Brarovo.TAPI.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using Brarovo.Data;
    using JulMar.Atapi;
    using Xunit;

    public class TapiMonitorTests
    {
        private readonly List<CallInfo> events = new List<CallInfo>();

        private TapiMonitor Start(TapiSettings settings)
        {
            TapiDevice.SetLines("Office: Reception", "Fax: Modem");
            var monitor = new TapiMonitor(settings);
            // The handler is attached before Initialize, so no early event is missed.
            monitor.CallInfoChanged += e => events.Add(e.CallInfo);
            monitor.Initialize();
            return monitor;
        }

        /// <summary>
        /// PhoneFormat takes the caller number at {0}; when it is null, the number is left as is.
        /// </summary>
        private static TapiSettings Regex(string format = null) =>
            new TapiSettings { FilterType = TapiLinesFilterType.REGEX, LinesFilterRegex = "^Office: (.+)$", PhoneFormat = format };

        private static void Call(int line, int id, CallState state, string caller = "4951234567") =>
            TapiDevice.ChangeCallState(line, id, state, caller, "101", "102");

        [Fact]
        public void ReportsCallOfMonitoredLineThroughItsStates()
        {
            using (Start(Regex("+7 {0}")))
            {
                Call(0, 7, CallState.Ringback);
                Call(0, 7, CallState.Connected);
                Call(0, 7, CallState.Idle);
                // The expected "+7 {495}" shows that a caller number containing braces is inserted
                // as plain text, not read as a format item.
                Call(0, 8, CallState.Ringback, "{495}");
            }

            Assert.Equal(4, events.Count);
            // The first three events are one and the same CallInfo object, so after Idle its
            // fields show the last state.
            Assert.All(events.Take(3), e => Assert.Same(events[0], e));
            Assert.Equal("+7 {495}", events[3].PhoneNumber);
            var call = events[0];
            Assert.Equal(new object[] { 7, "+7 4951234567", "Reception", 1, IncomingCallState.Idle, "102" },
                new object[] { call.CallId, call.PhoneNumber, call.ParentLineName, call.ParrentLineId, call.CallState, call.ConnectedLine });
        }

        [Fact]
        public void FixedListNamesItsLinesAndIgnoresOthers()
        {
            var settings = new TapiSettings
            {
                FilterType = TapiLinesFilterType.HARDCODE,
                ObservableLines = new Dictionary<string, string> { { "Fax: Modem", "Fax" } }
            };
            using (Start(settings))
            {
                Assert.Equal(0, TapiDevice.ChangeCallState(0, 1, CallState.Ringback, "1", "2"));
                Call(1, 2, CallState.Ringback);
            }

            // Only the listed line reports, under the name the map gives it.
            Assert.Equal(new[] { "Fax 4951234567" }, events.Select(e => e.ParentLineName + " " + e.PhoneNumber));
        }

        [Fact]
        public void SkipsStatesAndCallsItDoesNotHandle()
        {
            using (Start(Regex()))
            {
                Call(1, 1, CallState.Ringback);
                Call(0, 2, CallState.Ringback, " ");
                // Connected with no earlier Ringback, Offering, a repeated Ringback, Disconnected
                // and a repeated Connected are all expected to raise nothing. That leaves two
                // events, both for call 4.
                Call(0, 3, CallState.Connected);
                Call(0, 4, CallState.Offering);
                Call(0, 4, CallState.Ringback);
                Call(0, 4, CallState.Ringback);
                Call(0, 4, CallState.Disconnected);
                Call(0, 4, CallState.Connected);
                Call(0, 4, CallState.Connected);
            }

            Assert.Equal(new[] { 4, 4 }, events.Select(e => e.CallId));
            Assert.Equal(IncomingCallState.Connected, events[0].CallState);
        }

        [Fact]
        public void DisposeStopsEventsAndShutsTapiDown()
        {
            // The monitor is disposed right after it starts.
            Start(Regex()).Dispose();

            // A state change after disposal is expected to raise no event.
            Assert.Equal(0, TapiDevice.ChangeCallState(0, 1, CallState.Ringback, "1", "2"));
            Assert.Empty(events);
        }
    }
}
