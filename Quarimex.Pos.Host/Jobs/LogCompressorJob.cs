using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.PeriodicalTasks;
using braratroNet.Common.Logging.Log4Net;
using Quartz;

namespace Quarimex.Pos.Host.Jobs
{
    /// <summary>
    ///     Сжимает старые логи
    /// </summary>
    public sealed class LogCompressorJob : BaseJob
    {
        /// <summary>
        ///     Метод, предназначенный для переопределения наследниками.
        ///     Тут происходят бизнес операции задачи.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="exceptionHandler">Обработчик исключения</param>
        protected override void ExecuteInternal(IJobExecutionContext context, IJobExceptionHandler exceptionHandler)
        {
            // Takes no input from the job context; which logs count as old is decided by
            // LogsCompressor.
            LogsCompressor.CompressLogs();
        }
    }
}
