/*
 * Client email carried through ISerializable. GetObjectData writes the two properties under the
 * keys Value and IsMain, and the protected constructor reads them back under the same keys. The
 * keys must match on both sides, or deserialization throws.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Brarovo.Front.Api.V4.Data.DataTransferObjects
{
    /// <summary>
    /// Email of a client, as IEditSession.ChangeClientEmails takes it (the counterpart of IEmail).
    /// </summary>
    [Serializable]
    public class EmailDto : ISerializable
    {
        public EmailDto()
        {
        }

        public string Value { get; set; }

        public bool IsMain { get; set; }

        protected EmailDto(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            // GetValue returns null for a stored null, so an empty address survives the round
            // trip.
            Value = (string)info.GetValue("Value", typeof(string));
            IsMain = info.GetBoolean("IsMain");
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Value", Value);
            info.AddValue("IsMain", IsMain);
        }
    }
}
