/*
 * Raised when the command line can't be parsed; the two-argument form keeps the parser's exception
 * as the inner exception.
 */
using System;

namespace Brarovo.Front.Api.Host.ConsoleUtils
{
    [Serializable]
    internal sealed class CommandLineException : Exception
    {
        public CommandLineException(string message) : base(message)
        {}

        public CommandLineException(string message, Exception innerException) : base(message, innerException)
        {}
    }
}
