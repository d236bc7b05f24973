/*
 * Holds four optional XML fragments for a bill cheque, one for each position before and after its
 * header and footer, and carries them through serialization by implementing ISerializable. Each
 * property wraps its field with no checks, so any value, including null, is accepted. On
 * serialization each fragment is passed through the Serialize extension and stored under its
 * property name. The protected constructor reads the same four keys back through the Deserialize
 * extension.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Linq;
using Brarovo.Front.Api.V4.Extensions;

namespace Brarovo.Front.Api.V4.Data.Cheques
{
    /// <summary>
    /// Bill cheque.
    /// </summary>
    [Serializable]
    public class BillCheque : ISerializable
    {
        /// <summary>
        /// All four fields stay null under the default constructor until a property is set.
        /// </summary>
        private XElement beforeHeader;
        private XElement afterHeader;
        private XElement beforeFooter;
        private XElement afterFooter;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BillCheque()
        {           
        }

        /// <summary>
        /// Contents of #BeforeHeader element.
        /// </summary>
        public XElement BeforeHeader 
        {
            get { return beforeHeader; }
            set { beforeHeader = value; }
        }

        /// <summary>
        /// Contents of #AfterHeader element.
        /// </summary>
        public XElement AfterHeader 
        {
            get { return afterHeader; }
            set { afterHeader = value; }
        }

        /// <summary>
        /// Contents of #BeforeFooter element.
        /// </summary>
        public XElement BeforeFooter 
        {
            get { return beforeFooter; }
            set { beforeFooter = value; }
        }

        /// <summary>
        /// Contents of #AfterFooter element.
        /// </summary>
        public XElement AfterFooter
        {
            get { return afterFooter; }
            set { afterFooter = value; }
        }

        #region Serialization

        /// <summary>
        /// A formatter calls this to rebuild the object. SerializationInfo looks values up by name,
        /// not by position, so these key strings must match the ones written in GetObjectData.
        /// </summary>
        protected BillCheque(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            BeforeHeader = info.Deserialize("BeforeHeader");
            AfterHeader = info.Deserialize("AfterHeader");
            BeforeFooter = info.Deserialize("BeforeFooter");
            AfterFooter = info.Deserialize("AfterFooter");
        }

        /// <summary>
        /// With LinkDemand, only the immediate caller must hold the SerializationFormatter
        /// permission, and the check is made when the call is linked rather than on every call.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("BeforeHeader", BeforeHeader.Serialize());
            info.AddValue("AfterHeader", AfterHeader.Serialize());
            info.AddValue("BeforeFooter", BeforeFooter.Serialize());
            info.AddValue("AfterFooter", AfterFooter.Serialize());
        }

        #endregion
    }
}
