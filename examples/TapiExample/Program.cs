/*
 * Drives a TAPI monitor with two simulated lines and a scripted series of call-state changes,
 * printing every call-info event the monitor raises.
 */
namespace TapiExample
{
    using System;
    using Brarovo.Data;
    using Brarovo.TAPI;
    using JulMar.Atapi;

    public static class Program
    {
        public static void Main()
        {
            // Of these two line names, only the first matches the filter regex set below.
            TapiDevice.SetLines("Office: Reception", "Fax: Modem");
            var settings = new TapiSettings
            {
                FilterType = TapiLinesFilterType.REGEX, LinesFilterRegex = "^Office: (.+)$", PhoneFormat = "+7 {0}"
            };
            using (var monitor = new TapiMonitor(settings))
            {
                monitor.CallInfoChanged += e => Console.WriteLine(
                    $"call {e.CallInfo.CallId} {e.CallInfo.CallState}: {e.CallInfo.PhoneNumber} on {e.CallInfo.ParentLineName} (line {e.CallInfo.ParrentLineId}), connected {e.CallInfo.ConnectedLine}");
                // The handler is attached before Initialize, so any event raised from then on is
                // printed.
                monitor.Initialize();
                foreach (var state in new[] { CallState.Offering, CallState.Ringback, CallState.Connected, CallState.Idle })
                {
                    TapiDevice.ChangeCallState(0, 7, state, "4951234567", "101", state == CallState.Connected ? "101" : null);
                }
            }
        }
    }
}
