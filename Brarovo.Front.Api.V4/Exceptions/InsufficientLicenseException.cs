/*
 * Signals that a required license is absent; the message is passed either whole or as a format
 * with arguments.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Отсутствие необходимой лицензии.
    /// </summary>
    [Serializable]
    public sealed class InsufficientLicenseException : FrontApiException
    {
        public InsufficientLicenseException()
        {}

        public InsufficientLicenseException(string message) : base (message)
        {}
        
        /// <summary>
        /// A lone string binds to the plain message overload, so only calls with arguments are
        /// formatted in the base.
        /// </summary>
        public InsufficientLicenseException(string messageFormat, params object[] args) : base (messageFormat, args)
        {}

        private InsufficientLicenseException(SerializationInfo info, StreamingContext context) : base (info, context)
        {}
    }
}
