using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.PeriodicalTasks;
using braratroNet.Common.Logging;
using NHibernate;
using Quartz;

namespace Quarimex.Pos.Host.Jobs
{
    /// <summary>
    ///     Задание, которое логирует параметры Касса RMS = Заказы
    /// </summary>
    internal sealed class LogPosSettingsJob : BaseJob
    {
        private static readonly ILog log = BraratroBizLogManager.GetLogger(typeof(LogPosSettingsJob));

        /// <summary>
        ///     Метод, предназначенный для переопределения наследниками.
        ///     Тут происходят бизнес операции задачи.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="exceptionHandler">Обработчик исключения</param>
        protected override void ExecuteInternal(IJobExecutionContext context, IJobExceptionHandler exceptionHandler)
        {
            // Reading runs in a transaction because the session is only available through
            // RunTransacted.
            SessionManager.RunTransacted(
                session =>
                {
                    // The settings singleton may be absent, in which case "NULL" is logged instead
                    // of throwing.
                    var settings = session.TryGetSingleton<Domain.BO.PosSettings>();

                    log.InfoFormat("Current PosSettings: {0}", settings != null ? settings.ToString() : "NULL");
                });
        }
    }
}
