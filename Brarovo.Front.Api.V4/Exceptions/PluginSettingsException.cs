/*
 * Signals a fault in plugin settings, with a formatted message or a message plus inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка в настройках плагина.
    /// </summary>
    [Serializable]
    public class PluginSettingsException : FrontApiException
    {
        public PluginSettingsException()
        {
        }

        /// <summary>
        /// A single string also binds here with an empty args array; string.Format then returns it
        /// as it is, but literal braces in it throw FormatException.
        /// </summary>
        public PluginSettingsException(string messageFormat, params object[] args)
            : base(string.Format(messageFormat, args))
        {
        }

        public PluginSettingsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        private PluginSettingsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
