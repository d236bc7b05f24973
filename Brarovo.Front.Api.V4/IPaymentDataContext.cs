/*
 * Lets payment code record card data for reports and store a serialized rollback string, which
 * GetRollbackData returns.
 */
namespace Brarovo.Front.Api.V4
{
	public interface IPaymentDataContext
	{
		void SetInfoForReports(string cardNumber, string cardType);
		void SetRollbackData(string serializedData);
		string GetRollbackData();
	}
}
