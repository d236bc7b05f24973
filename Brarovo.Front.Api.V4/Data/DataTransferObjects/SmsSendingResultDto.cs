/*
 * Outcome of sending an SMS, carried through ISerializable. GetObjectData stores Success and
 * ErrorMessage under their property names, and the protected constructor reads the same keys back.
 * GetBoolean throws if the Success entry is absent.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Brarovo.Front.Api.V4.Data.DataTransferObjects
{
    /// <summary>
    /// Result of IInternalOperationService.SendDeliverySms.
    /// </summary>
    [Serializable]
    public class SmsSendingResultDto : ISerializable
    {
        public SmsSendingResultDto()
        {
        }

        public bool Success { get; set; }

        public string ErrorMessage { get; set; }

        protected SmsSendingResultDto(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            Success = info.GetBoolean("Success");
            // A null ErrorMessage is stored as null and comes back as null.
            ErrorMessage = (string)info.GetValue("ErrorMessage", typeof(string));
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Success", Success);
            info.AddValue("ErrorMessage", ErrorMessage);
        }
    }
}
