/*
 * Formats an exception's message and stack trace into one log-friendly string.
 */
using System;

namespace midaRex.Pos.Synchronization
{
    public static class SyncUtils
    {
        public static string GetErrorMessage(Exception e)
        {
            return $"Error:{e.Message}; StackTrace:{e.StackTrace};";
        }
    }
}
