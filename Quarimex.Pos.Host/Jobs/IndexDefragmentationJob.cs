using braratroNet.Common.DBManagement;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.PeriodicalTasks;
using Quartz;

namespace Quarimex.Pos.Host.Jobs
{
    /// <summary>
    /// Дефрагментация индексов
    /// </summary>
    internal sealed class IndexDefragmentationJob : BaseJob
    {
        /// <summary>
        /// Рабочий по дефрагментации индексов
        /// </summary>
        public IIndexDefragmentationWorker IndexDefragmentationWorker { private get; set; }

        /// <summary>
        ///     Метод, предназначенный для переопределения наследниками.
        ///     Тут происходят бизнес операции задачи.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="exceptionHandler">Обработчик исключения</param>
        protected override void ExecuteInternal(IJobExecutionContext context, IJobExceptionHandler exceptionHandler)
        {
            // The worker receives the session manager and decides itself which indexes to process.
            IndexDefragmentationWorker.Run(SessionManager);
        }
    }
}
