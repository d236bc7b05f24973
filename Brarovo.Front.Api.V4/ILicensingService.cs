using System;

namespace Brarovo.Front.Api.V4
{
    /// <summary>
    /// Предоставляет методы для работы с лицензиями плагина.
    /// </summary>
    public interface ILicensingService
    {
        /// <summary>
        /// Пытается захватить ресурс лицензии.
        /// </summary>
        /// <param name="moduleId">Идентификатор модуля.</param>
        /// <param name="clientId">Идентификатор клиента, с которым соотносится ресурс.</param>
        /// <exception cref="Exceptions.LicenseIsNotActiveException">Лицензия клиенту не назначена.</exception>
        /// <exception cref="Exceptions.LicenseLimitException">Достигнуто максимальное число использований данного модуля.</exception>
        /// <remarks>Следует использовать директиву using для освоедождения захваченного ресурса.</remarks>
        IDisposable AcquireSlot(int moduleId, Guid clientId);
    }
}
