using System;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Payments;
using Brarovo.Front.Api.V4.Data.Security;
using Brarovo.Front.Api.V4.Data.View;
using Brarovo.Front.Api.V4.UI;

namespace Brarovo.Front.Api.V4
{
    /// <summary>
    /// Предоставляет методы для записи диагностических сообщений в журнал работы Brarovo.Front.
    /// </summary>
    /// <remarks>
    /// Записи в журнале делятся на 3 вида, в зависимости от важности:
    /// <list type="bullet">
    /// <item>
    /// <term>Info (информационное сообщение)</term>
    /// <description>Сообщение обычно случайного характера, в основном указывающее на ситуацию более-менее высокого уровня,
    /// например на ход выполнения транзакции.</description>
    /// </item>
    /// <item>
    /// <term>Warn (предупреждение)</term>
    /// <description>Сообщение о неверных действиях, влекущих до этого нормальное поведение системы.
    /// Например, предупреждение о неправильном формате ввода, влекущем действие по умолчанию.</description>
    /// </item>
    /// <item>
    /// <term>Error (ошибка)</term>
    /// <description>Сообщение о неустранимых ошибках, вызванных причинами вне зоны контроля API.
    /// Например, ошибка в сети, ошибка при работе с базой данных и т.п.</description>
    /// </item>
    /// </list>
    /// </remarks>
    public interface ILog
    {
        /// <summary>
        /// Записывает в журнал информационное сообщение.
        /// </summary>
        void Info(string message);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как информационное сообщение.
        /// </summary>
        void InfoFormat(string format, object arg);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как информационное сообщение.
        /// </summary>
        void InfoFormat(string format, object arg0, object arg1);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как информационное сообщение.
        /// </summary>
        void InfoFormat(string format, object arg0, object arg1, object arg2);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как информационное сообщение.
        /// </summary>
        void InfoFormat(string format, params object[] args);

        /// <summary>
        /// Записывает в журнал предупреждение.
        /// </summary>
        void Warn(string message);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как предупреждение.
        /// </summary>
        void WarnFormat(string format, object arg);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как предупреждение.
        /// </summary>
        void WarnFormat(string format, object arg0, object arg1);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как предупреждение.
        /// </summary>
        void WarnFormat(string format, object arg0, object arg1, object arg2);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как предупреждение.
        /// </summary>
        void WarnFormat(string format, params object[] args);

        /// <summary>
        /// Записывает в журнал ошибку.
        /// </summary>
        void Error(string message);

        /// <summary>
        /// Записывает в журнал ошибку.
        /// </summary>
        void Error(string message, Exception exception);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как ошибку.
        /// </summary>
        void ErrorFormat(string format, object arg);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как ошибку.
        /// </summary>
        void ErrorFormat(string format, object arg0, object arg1);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как ошибку.
        /// </summary>
        void ErrorFormat(string format, object arg0, object arg1, object arg2);

        /// <summary>
        /// Форматирует строку и записывает её в журнал как ошибку.
        /// </summary>
        void ErrorFormat(string format, params object[] args);
    }
}
