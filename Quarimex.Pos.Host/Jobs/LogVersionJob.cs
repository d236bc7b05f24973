using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.PeriodicalTasks;
using braratroNet.Base.Configuration;
using Quartz;

namespace Quarimex.Pos.Host.Jobs
{
    /// <summary>
    /// Логирует версию и часовой пояс
    /// </summary>
    public sealed class LogVersionJob : BaseJob
    {
        /// <summary>
        ///     Метод, предназначенный для переопределения наследниками.
        ///     Тут происходят бизнес операции задачи.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="exceptionHandler">Обработчик исключения</param>
        protected override void ExecuteInternal(IJobExecutionContext context, IJobExceptionHandler exceptionHandler)
        {
            // Takes nothing from the job context; the job only triggers this logging.
            ConfigurationHelper.LogVersionAndTimeZone();
        }
    }
}
