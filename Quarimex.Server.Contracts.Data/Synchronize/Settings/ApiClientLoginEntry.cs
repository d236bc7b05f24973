using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Settings
{
	/// <summary>
	/// Содержит информацию для входа программы в систему.
	/// </summary>
	[DataContract]
	public class ApiClientLoginEntry
	{
		/// <summary>
		/// Rejects null user name and hash; empty strings still pass.
		/// </summary>
		public ApiClientLoginEntry(string userName, string passwordHash)
		{
			UserName = userName ?? throw new ArgumentNullException(nameof(userName));
			PasswordHash = passwordHash ?? throw new ArgumentNullException(nameof(passwordHash));
		}

		/// <summary>
		/// Имя пользователя.
		/// </summary>
		[DataMember(Name = "userName", IsRequired = true)]
		public string UserName { get; private set; }

		/// <summary>
		/// Хеш пароля.
		/// </summary>
		[DataMember(Name = "passwordHash", IsRequired = true)]
		public string PasswordHash { get; private set; }
	}
}
