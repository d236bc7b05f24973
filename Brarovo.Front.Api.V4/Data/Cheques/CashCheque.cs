using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Cheques
{
    /// <summary>
    /// Cash cheque; carries the same four inserted sections as <see cref="BillCheque"/>.
    /// </summary>
    [Serializable]
    public class CashCheque : BillCheque
    {
        public CashCheque()
        {
        }

        protected CashCheque(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
