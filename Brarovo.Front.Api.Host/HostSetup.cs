/*
 * Turns the host's command-line arguments into a HostSetup. TryParse registers one handler per
 * option on a CommandLineParser, and each handler writes into the same setup instance. It then
 * runs Validate on the filled object. Any parse or validation problem is printed to the console
 * and becomes a null result, so the caller only has to check for null. Validate fills in a missing
 * plugin name from the assembly file name and checks that the name can be used as a file name.
 */
using System;
using System.IO;
using System.Linq;
using Brarovo.Front.Api.Host.ConsoleUtils;
using CommandLineParser = Brarovo.Front.Api.Host.ConsoleUtils.CommandLineParser;

namespace Brarovo.Front.Api.Host
{
    internal sealed class HostSetup
    {
        #region Construction

        public HostSetup()
        {}

        #endregion

        #region Public properties

        public string AssemblyPath { get; private set; }

        public string ClassName { get; private set; }

        public string PluginName { get; private set; }

        public string LogFilePath { get; private set; }

        public int LicenseModuleId { get; private set; }

        /// <summary>
        /// Запустить без консоли (если есть флаг nowindow,
        /// консоль запущена непосредственно из кода плагина)
        /// </summary>
        public bool HideWindow { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns null both when Parse reports false and when the parser or Validate throws a
        /// CommandLineException. Only a null args array throws out of this method.
        /// </summary>
        public static HostSetup TryParse(string[] args)
        {
            if (args == null)
                throw new ArgumentNullException("args");

            HostSetup setup = new HostSetup();
            
            // Each lambda captures setup, so parsing fills its properties as a side effect. The n
            // option takes no value and only sets HideWindow.
            CommandLineParser p = new CommandLineParser
            {
                { "a|assembly=", "full path to the assembly {file}",
                    a => setup.AssemblyPath = a },
                { "c|class=", "plugin class full {name}",
                    c => setup.ClassName = c },
                { "p|plugin:", "friendly name of the {plugin}",
                    p => setup.PluginName = p },
                { "l|log=", "full path to the {log} file",
                    log => setup.LogFilePath = log },
                { "m|module=", "license module {id}",
                    (int id) => setup.LicenseModuleId = id},
                { "n|nowindow", "hide console window",
                    _ => setup.HideWindow = true },
            };

            try
            {
                if (!p.Parse(args))
                    return null;
                setup.Validate();
            }
            catch (CommandLineException e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine("Try '--help' for more information.");
                return null;
            }

            return setup;
        }
        
        #endregion

        #region Private methods

        private void Validate()
        {
            if (String.IsNullOrEmpty(AssemblyPath))
                throw new CommandLineException("Missing required option '-a|--assembly'.");

            // Only null triggers the fallback. For example, -a C:\Plugins\Foo.dll with no -p gives
            // PluginName Foo.
            if (PluginName == null)
            {
                // fallback: assembly name
                try
                {
                    PluginName = Path.GetFileNameWithoutExtension(AssemblyPath);
                }
                catch (ArgumentException e)
                {
                    // Rewrapping the ArgumentException as a CommandLineException sends it down
                    // TryParse's console-message path instead of escaping to the caller.
                    throw new CommandLineException(e.Message, e);
                }
            }

            // Intersect yields each bad character once, so a name such as a/b/c reports a single
            // '/'. The name is later combined into a path under the Plugins directory and used as
            // the domain name.
            var invalidNameCharacters = PluginName.Intersect(Path.GetInvalidFileNameChars()).ToArray();
            if (invalidNameCharacters.Length > 0)
            {
                throw new CommandLineException(
                    String.Format("Plugin name contains the following invalid chars: {0}",
                        String.Join(", ", invalidNameCharacters)));
            }
        }

        #endregion
    }
}
