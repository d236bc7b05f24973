using System;
using System.Collections.Generic;

namespace Brarovo.Front.Api.V4.Data.Settings
{
	/// <summary>
	/// Settings for one plugin, read by key with typed or untyped lookups.
	/// </summary>
	public interface IPluginSettings
	{
		#region Свойства

		/// <summary>
		/// Открытый ключ плагина
		/// </summary>
		Guid PluginKey { get; set; }

		/// <summary>
		/// Идентификатор сущности, привязанной к плагину
		/// </summary>
		Guid? BoundEntityId { get; set; }

		/// <summary>
		/// Версия
		/// </summary>
		int Version { get; set; }

		/// <summary>
		/// Отображаемое имя
		/// </summary>
		string DisplayName { get; set; }

		#endregion

		#region Методы

		/// <summary>
		/// Обертка для TryGetSetting с проверкой типа настройки.
		/// </summary>
		/// <typeparam name="TSetting">Ожидаемый тип.</typeparam>
		/// <typeparam name="TValue">Типизированное значение.</typeparam>
		/// <param name="key">Ключ настройки.</param>
		/// <returns>Значение.</returns>
		TValue TryGetValue<TSetting, TValue>(string key) where TSetting : BaseSetting<TValue>;

		/// <summary>
		/// Обертка для TryGetSetting, не чувствительная к типу.
		/// </summary>
		/// <typeparam name="TValue">Типизированное значение.</typeparam>
		/// <param name="key">Ключ настройки.</param>
		/// <returns>Значение.</returns>
		TValue TryGetValue<TValue>(string key);

		/// <summary>
		/// Дополнительная типизация TryGetSetting.
		/// </summary>
		/// <typeparam name="TSetting">Ожидаемый тип.</typeparam>
		/// <param name="key">Ключ настройки.</param>
		/// <returns>Настройка или <code>null</code>.</returns>
		TSetting TryGetSetting<TSetting>(string key) where TSetting : class, ISetting;

		/// <summary>
		/// Получить все настройки.
		/// </summary>
		/// <returns>Коллекция настроек.</returns>
		IList<ISetting> GetSettings();

		#endregion
	}
}
