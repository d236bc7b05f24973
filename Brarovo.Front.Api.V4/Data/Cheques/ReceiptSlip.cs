using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Linq;
using Brarovo.Front.Api.V4.Extensions;

namespace Brarovo.Front.Api.V4.Data.Cheques
{
    /// <summary>
    /// A document printed by IReceiptPrinter.Print; the XElement goes through the Serialize and
    /// Deserialize extensions, as in <see cref="BillCheque"/>.
    /// </summary>
    [Serializable]
    public class ReceiptSlip : ISerializable
    {
        public ReceiptSlip()
        {
        }

        public XElement Doc { get; set; }

        protected ReceiptSlip(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            Doc = info.Deserialize("Doc");
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Doc", Doc.Serialize());
        }
    }
}
