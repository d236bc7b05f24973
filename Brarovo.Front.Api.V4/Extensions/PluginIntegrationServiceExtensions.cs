using System;
using Brarovo.Front.Api.V4.UI;

namespace Brarovo.Front.Api.V4.Extensions
{
    public static class PluginIntegrationServiceExtensions
    {
        /// <summary>
        /// Добавляет новую кнопку на экран "Дополнительные операции" бекофиса.
        /// По нажатию на добавленную кнопку будет выполнено переданное действие.
        /// Добавление и удаление кнопки является потокобезопасной операцией. 
        /// </summary>
        /// <param name="caption">Текст на добавленной кнопке.</param>
        /// <param name="action">
        /// Действие, выполняемое по нажатию на кнопку, которое выполняется тогда,
        /// когда пользователь нажимает кнопку, которую создаёт плагин.
        /// Для выполнения действий долгих действий используйте <see cref="IViewManager.CompleteActionWithBackgroundWorker">фоновые задачи</see>.
        /// </param>
        public static IDisposable AddButton(this IPluginIntegrationService service, string caption, Action<IViewManager, IReceiptPrinter, IProgressBar> action)
        {
            return service.AddButton(new Button(caption, action));
        }
    }
}
