using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Brarovo.Front.Api.V4.Data.DataTransferObjects
{
    /// <summary>
    /// SMS notification delivery settings.
    /// </summary>
    [Serializable]
    public class DeliverySmsNotificationSettings : ISerializable
    {
        /// <summary>
        /// Each template is held independently, and any of them may be null. Nothing here enforces
        /// that a template exists for every status.
        /// </summary>
        private string templateForSumChange;
        private string templateForChangeToUnconfirmedStatus;
        private string templateForChangeToNewStatus;
        private string templateForChangeToCookingStartedStatus;
        private string templateForChangeToCookingCompletedStatus;
        private string templateForChangeToWaitingStatus;
        private string templateForChangeToOnWayStatus;
        private string templateForChangeToDeliveredStatus;
        private string templateForChangeToClosedStatus;
        private string templateForChangeToCancelledStatus;


        /// <summary>
        /// Default constructor.
        /// </summary>
        public DeliverySmsNotificationSettings()
        {
        }

        /// <summary>
        /// Template that will be used, if delivery amount changed.
        /// </summary>
        public string TemplateForSumChange
        {
            get { return templateForSumChange; }
            set { templateForSumChange = value; }
        }

        /// <summary>
        /// Template that will be used, if delivery status changed and stasus is unconfirmed.
        /// </summary>
        public string TemplateForChangeToUnconfirmedStatus
        {
            get { return templateForChangeToUnconfirmedStatus; }
            set { templateForChangeToUnconfirmedStatus = value; }
        }

        /// <summary>
        /// Template that will be used, if delivery status changed and stasus is new.
        /// </summary>
        public string TemplateForChangeToNewStatus
        {
            get { return templateForChangeToNewStatus; }
            set { templateForChangeToNewStatus = value; }
        }

        /// <summary>
        /// Template that will be used, if delivery status changed cooking started.
        /// </summary>
        public string TemplateForChangeToCookingStartedStatus
        {
            get { return templateForChangeToCookingStartedStatus; }
            set { templateForChangeToCookingStartedStatus = value; }
        }

        /// <summary>
        /// Template that will be used, if delivery status changed cooking completed.
        /// </summary>
        public string TemplateForChangeToCookingCompletedStatus
        {
            get { return templateForChangeToCookingCompletedStatus; }
            set { templateForChangeToCookingCompletedStatus = value; }
        }

        /// <summary>
        /// Template that will be used, if delivery status changed and stasus is waiting.
        /// </summary>
        public string TemplateForChangeToWaitingStatus
        {
            get { return templateForChangeToWaitingStatus; }
            set { templateForChangeToWaitingStatus = value; }
        }

        /// <summary>
        /// Template that will be used, if delivery status changed and stasus is on way.
        /// </summary>
        public string TemplateForChangeToOnWayStatus
        {
            get { return templateForChangeToOnWayStatus; }
            set { templateForChangeToOnWayStatus = value; }
        }

        /// <summary>
        /// Template that will be used, if delivery status changed and stasus is delivered.
        /// </summary>
        public string TemplateForChangeToDeliveredStatus
        {
            get { return templateForChangeToDeliveredStatus; }
            set { templateForChangeToDeliveredStatus = value; }
        }

        /// <summary>
        /// Template that will be used, if delivery status changed and stasus is closed.
        /// </summary>
        public string TemplateForChangeToClosedStatus
        {
            get { return templateForChangeToClosedStatus; }
            set { templateForChangeToClosedStatus = value; }
        }

        /// <summary>
        /// Template that will be used, if delivery status changed and stasus is cancelled.
        /// </summary>
        public string TemplateForChangeToCancelledStatus
        {
            get { return templateForChangeToCancelledStatus; }
            set { templateForChangeToCancelledStatus = value; }
        }
        #region Serialization

        /// <summary>
        /// Reads the ten templates under the same keys that GetObjectData writes. A stream that
        /// lacks any one key throws while it is read.
        /// </summary>
        protected DeliverySmsNotificationSettings(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            // The key strings repeat the property names. Renaming a property without keeping the
            // old key breaks data that is already stored.
            TemplateForSumChange = (string)info.GetValue("TemplateForSumChange", typeof(string));
            TemplateForChangeToUnconfirmedStatus = (string)info.GetValue("TemplateForChangeToUnconfirmedStatus", typeof(string));
            TemplateForChangeToNewStatus = (string)info.GetValue("TemplateForChangeToNewStatus", typeof(string));
            TemplateForChangeToCookingStartedStatus = (string)info.GetValue("TemplateForChangeToCookingStartedStatus", typeof(string));
            TemplateForChangeToCookingCompletedStatus = (string)info.GetValue("TemplateForChangeToCookingCompletedStatus", typeof(string));
            TemplateForChangeToWaitingStatus = (string)info.GetValue("TemplateForChangeToWaitingStatus", typeof(string));
            TemplateForChangeToOnWayStatus = (string)info.GetValue("TemplateForChangeToOnWayStatus", typeof(string));
            TemplateForChangeToDeliveredStatus = (string)info.GetValue("TemplateForChangeToDeliveredStatus", typeof(string));
            TemplateForChangeToClosedStatus = (string)info.GetValue("TemplateForChangeToClosedStatus", typeof(string));
            TemplateForChangeToCancelledStatus = (string)info.GetValue("TemplateForChangeToCancelledStatus", typeof(string));

        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The order of the keys does not matter to SerializationInfo. Only the names and the
            // types have to match the constructor.
            info.AddValue("TemplateForSumChange", TemplateForSumChange);
            info.AddValue("TemplateForChangeToUnconfirmedStatus", TemplateForChangeToUnconfirmedStatus);
            info.AddValue("TemplateForChangeToNewStatus", TemplateForChangeToNewStatus);
            info.AddValue("TemplateForChangeToCookingStartedStatus", TemplateForChangeToCookingStartedStatus);
            info.AddValue("TemplateForChangeToCookingCompletedStatus", TemplateForChangeToCookingCompletedStatus);
            info.AddValue("TemplateForChangeToWaitingStatus", TemplateForChangeToWaitingStatus);
            info.AddValue("TemplateForChangeToOnWayStatus", TemplateForChangeToOnWayStatus);
            info.AddValue("TemplateForChangeToDeliveredStatus", TemplateForChangeToDeliveredStatus);
            info.AddValue("TemplateForChangeToClosedStatus", TemplateForChangeToClosedStatus);
            info.AddValue("TemplateForChangeToCancelledStatus", TemplateForChangeToCancelledStatus);

        }

        #endregion
    }
}
