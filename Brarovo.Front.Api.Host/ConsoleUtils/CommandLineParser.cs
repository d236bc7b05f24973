using System;
using Mono.Options;

namespace Brarovo.Front.Api.Host.ConsoleUtils
{
    /// <summary>
    /// Option list of the command line; prints the options on --help.
    /// </summary>
    internal sealed class CommandLineParser : OptionSet
    {
        private bool help;

        public CommandLineParser()
        {
            Add("h|help", "show this message and exit", _ => help = true);
        }

        /// <returns>false if help was asked for and printed.</returns>
        public bool Parse(string[] args)
        {
            try
            {
                base.Parse(args);
            }
            catch (OptionException e)
            {
                throw new CommandLineException(e.Message, e);
            }
            if (!help)
                return true;
            Console.WriteLine("Usage: Brarovo.Front.Api.Host.exe [OPTIONS]");
            WriteOptionDescriptions(Console.Out);
            return false;
        }
    }
}
