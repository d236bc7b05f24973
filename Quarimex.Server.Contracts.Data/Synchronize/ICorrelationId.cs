using System;

namespace Quarimex.Server.Contracts.Data.Synchronize
{
	/// <summary>
	/// Запрос с идентификатором для сопоставления с ответом (и в логах).
	/// </summary>
	public interface ICorrelationId
	{
		Guid CorrelationId { get; }
	}
}
