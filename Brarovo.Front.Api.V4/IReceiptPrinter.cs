/*
 * Prints a ReceiptSlip, whose content is its Doc XML element.
 */
namespace Brarovo.Front.Api.V4
{
	public interface IReceiptPrinter
	{
		void Print(Brarovo.Front.Api.V4.Data.Cheques.ReceiptSlip slip);
	}
}
