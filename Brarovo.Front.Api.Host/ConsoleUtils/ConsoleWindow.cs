/*
 * On Windows, asks kernel32 for the process's console window; a zero handle means there is none,
 * and Hide hides it through user32. On other platforms a console counts as present when standard
 * output is not redirected, and Hide does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace Brarovo.Front.Api.Host.ConsoleUtils
{
    /// <summary>
    /// Console window of the process; elsewhere than on Windows the terminal stands for it.
    /// </summary>
    internal static class ConsoleWindow
    {
        public static bool Exists()
        {
            return IsWindows ? GetConsoleWindow() != IntPtr.Zero : !Console.IsOutputRedirected;
        }

        public static void Hide()
        {
            if (IsWindows)
                ShowWindow(GetConsoleWindow(), SwHide);
        }

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Win32 SW_HIDE command for ShowWindow.
        /// </summary>
        private const int SwHide = 0;
    }
}
