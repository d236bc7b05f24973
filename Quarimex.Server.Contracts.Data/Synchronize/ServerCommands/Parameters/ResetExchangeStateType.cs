using System;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters
{
	/// <summary>
	/// Сбрасываемые ревизии обмена; значения комбинируются.
	/// </summary>
	[Flags]
	public enum ResetExchangeStateType
	{
		ExportedRevision = 1,
		ImportedRevision = 2,
		TransactionRevision = 4
	}
}
