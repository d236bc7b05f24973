using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Security;

namespace Brarovo.Front.Api.V4.Data.Brd
{
	/// <summary>
	/// Клиент.
	/// </summary>
	public interface IClient : ISerializable, IEntity, IVersionedEntity
	{
		/// <summary>
		/// Имя.
		/// </summary>
		string Name { get; } 

		/// <summary>
		/// Фамилия.
		/// </summary>
		string Surname { get; }

		/// <summary>
		/// Ник.
		/// </summary>
		string Nick {get;}

		/// <summary>
		/// Комментарий.
		/// </summary>
		string Comment { get; }

		/// <summary>
		/// Номер карты.
		/// </summary>
		string CardNumber { get; }

		/// <summary>
		/// Признак во внутреннем ЧС.
		/// </summary>
		bool InBlacklist { get; }

		/// <summary>
		/// Причина попадания в ЧС.
		/// </summary>
		string BlacklistReason { get; }

		/// <summary>
		/// Адреса клиента.
		/// </summary>
		List<IAddress> Addresses { get; }

		/// <summary>
		/// Индекс основного адреса.
		/// </summary>
		int? MainAddressIndex { get; }

		/// <summary>
		/// Телефоны клиента.
		/// </summary>
		List<IPhone> Phones { get; }

		/// <summary>
		/// E-mails клиента.
		/// </summary>
		List<IEmail> Emails { get; }

		/// <summary>
		/// Маркетинг-источник.
		/// </summary>
		IMarketingSource MarketingSource { get; }
		
		/// <summary>
		/// Идентификатор клиента в облачных сервисах, генерируется после привязки к системе лояльности midaRex
		/// </summary>
		Guid BraratroNetId { get; }

		/// <summary>
		/// Идентификатор клиента в системе лояльности midaRex
		/// </summary>
		Guid BraratroBizId { get; }

		/// <summary>
		/// Дата регистрации клиента.
		/// </summary>
		DateTime? DateCreated { get; }

		/// <summary>
		/// Связанный контрагент.
		/// </summary>
		IUser LinkedCounteragent { get; }
	}
}
