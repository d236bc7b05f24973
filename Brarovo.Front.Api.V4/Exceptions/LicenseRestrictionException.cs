/*
 * Signals that the license does not allow a feature; besides deserialization it has only an empty
 * and a message constructor, so no inner exception can be attached.
 */
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка, возникающая когда функциональность по лицензии недоступна.
    /// </summary>
    [Serializable]
    public sealed class LicenseRestrictionException : FrontApiException
    {
        public LicenseRestrictionException()
        {
        }

        public LicenseRestrictionException(string message) : base(message)
        {
        }

        private LicenseRestrictionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
