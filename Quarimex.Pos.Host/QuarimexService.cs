/*
 * A Windows service host that starts the POS server in a fixed order: Spring configuration, WCF
 * endpoints, server state loaded from the database, an optional custom RabbitMQ connection,
 * RabbitMQ listeners, a synchronous fetch of server commands, then the Quartz scheduler. Any
 * failure during start is logged, and StopServices then stops the scheduler and disposes the
 * Spring context. Helpers read the PosSettings singleton and the single DBVersion row to seed
 * PosServerState.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using RabbitMqClient;
using braratroNet.Base.Configuration;
using braratroNet.Common;
using braratroNet.Common.Domain.BO.DB;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Exceptions;
using braratroNet.Common.GenericClient;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.DAL;
using braratroNet.Common.Logging;
using braratroNet.Common.WcfCommon;
using midaRex.Pos.Synchronization.Services;
using NHibernate;
using Spring.Context;
using Spring.Context.Support;
using Spring.Objects.Factory;

namespace Quarimex.Pos.Host
{
    public sealed class QuarimexService : ServiceWithStartCancellation
    {
        private static readonly ILog log = BraratroBizLogManager.GetLogger(typeof(QuarimexService));

        /// <summary>
        /// Extra Spring configuration files passed to ConfigurationHelper.Configure with the
        /// logging context.
        /// </summary>
        private static readonly string[] AdditionalSpringConfigNames =
        {
            "OverrideConfigSupport.xml", "Hibernate.xml", "Repository.xml", "Quartz.xml", "Services.xml"
        };

        public QuarimexService()
        {
            ServiceName = "QuarimexPosService";
        }

        protected override void StartServices()
        {
            try
            {
                var currentAssyVersion = typeof(QuarimexService).Assembly.GetName().Version;
                log.Debug(string.Format("Configuring midaRex POS Service version {0}...", currentAssyVersion));

                var additionalSpringApplicationContext = ConfigurationHelper.ConfigureLogFromSpring(null);
                // Configure runs asynchronously. The continuation calls t.Wait() so a
                // configuration failure is rethrown, and the outer Wait blocks start until both
                // tasks finish. If the token is canceled, the continuation is canceled too, and
                // Wait then throws into the catch below.
                ConfigurationHelper
                    .Configure(
                        CancellationToken.Token,
                        AdditionalSpringConfigNames,
                        additionalSpringApplicationContext)
                    .ContinueWith(
                        t => { t.Wait(); ConfigurationHelper.DisableSpringLog(); },
                        CancellationToken.Token,
                        TaskContinuationOptions.None,
                        TaskScheduler.Current)
                    .Wait();

                // A cancellation that arrives after configuration has finished ends start here,
                // before any service starts.
                if (CancellationToken.IsCancellationRequested)
                {
                    //Отмена запуска сервиса
                    return;
                }

                var context = ContextRegistry.GetContext();
                ContextRegistry.RegisterContext(additionalSpringApplicationContext);

                //wcf service hoster
                log.Debug("Start WCF services...");
                ((WcfServiceHoster) context.GetObject("wcfServiceHoster")).StartAll();

                log.Debug("Starting init midaRex POS server state.");
                var serverState = (PosServerState) context.GetObject("posServerState");
                var sessionManager = (ISessionManager) context.GetObject("sessionManager");
                var posIds = GetPosIds(sessionManager);
                var httpSpecificSynchProperties = GetHttpSynchProperties(sessionManager);
                // PosServerState receives the assembly version, the POS id and the last session
                // id, plus the Biz sync fields that QuarimexPosConfigurationController later
                // copies into every settings update.
                serverState.Init(
                    currentAssyVersion,
                    posIds.PosId, 
                    posIds.LastSessionId,
                    httpSpecificSynchProperties.BizDomainToSync,
                    httpSpecificSynchProperties.BizPortToSync,
                    httpSpecificSynchProperties.IsHttpSyncPermitted);
                log.Debug("midaRex POS server state initialized.");

                var rabbitMqConnectionContainer = (RabbitMqConnectionContainer) context.GetObject("rabbitMqConnectionContainer");
                InitCustomRabbitMqConnection(sessionManager, rabbitMqConnectionContainer);

                //rabbitmq listeners
                log.Debug("Start RabbitMQ listeners...");
                ((RabbitMqListenerHoster) context.GetObject("rabbitMqListenerHoster")).StartAll();

                log.Debug("Starting request commands from Main.");
                var serverCommandsService = (ServerCommandsService) context.GetObject("serverCommandsService");
                // Server commands are fetched synchronously, so the scheduler starts only after
                // they are processed.
                serverCommandsService.ProcessServerCommands();
                serverCommandsService.SendUpdateResponseIfNeeded();
                log.Debug("Requesting commands from Main finished.");

                log.Debug("Start quartz...");
                ((braratroNet.Base.Configuration.Quartz.SchedulerHost) context.GetObject("schedulerHost")).Start();

                log.Debug("midaRex POS Service host ready.");
            }
            catch (Exception ex)
            {
                LogExceptionHelper.LogException(log, "Fatal error. Exception while starting midaRexPOS service.", ex);
                log.Debug("Trying to stop services...");
                // StopServices runs even for a partial start; its own errors are logged, not
                // thrown.
                StopServices();
            }
        }

        /// <summary>
        /// Uses only a stored record whose five MQ fields are all non-blank; otherwise it returns
        /// without touching the container.
        /// </summary>
        private static void InitCustomRabbitMqConnection(ISessionManager sessionManager, RabbitMqConnectionContainer rabbitMqConnectionContainer)
        {
            var posSettings = sessionManager.CallTransacted(session => session.TryGetSingleton<PosSettings>());

            if (posSettings == null)
            {
                return;
            }

            if (posSettings.MqProtocol.IsNullOrWhiteSpace()
                || posSettings.MqHost.IsNullOrWhiteSpace()
                || !posSettings.MqPort.HasValue
                || posSettings.MqLogin.IsNullOrWhiteSpace()
                || posSettings.MqPassword.IsNullOrWhiteSpace())
            {
                return;
            }

            var rabbitMqUriBuilder = new RabbitMqUriBuilder(
                posSettings.MqProtocol,
                posSettings.MqHost,
                posSettings.MqLogin,
                posSettings.MqPassword,
                posSettings.MqPort.Value);

            rabbitMqConnectionContainer.InitCustomMqConnection(rabbitMqUriBuilder.Uri);
        }

        protected override void StopServices()
        {
            try
            {
                var context = ContextRegistry.GetContext();
                log.Debug("Stopping quartz.");
                ((braratroNet.Base.Configuration.Quartz.SchedulerHost) context.GetObject("schedulerHost")).Stop();

                log.Debug("Disposing Spring context.");
                context.Dispose();

                log.Debug("midaRex POS service has stopped successfully.");
            }
            catch (global::Spring.Context.ApplicationContextException)
            {
                log.Debug("Context not created.");
            }
            catch (Exception ex)
            {
                LogExceptionHelper.LogException(log, "Fatal error. Exception while stopping midaRexPOS service.", ex);
            }
        }

        /// <summary>
        /// With no stored settings, the properties keep their type defaults: null domain, port 0,
        /// HTTP sync off.
        /// </summary>
        private static HttpSynchProperties GetHttpSynchProperties(ISessionManager sessionManager)
        {
            return sessionManager.CallTransacted(session => new HttpSynchProperties(session.TryGetSingleton<PosSettings>()));
        }

        /// <summary>
        /// Exactly one non-deleted DBVersion row must exist, and its Id becomes the POS id. Zero or
        /// several rows throw ApplicationException, which aborts start through the catch in
        /// StartServices.
        /// </summary>
        private static PosIds GetPosIds(ISessionManager sessionManager)
        {
            return sessionManager.CallTransacted(session =>
            {
                var dbVersions = Repositories.DBVersion.GetAll(session).Where(dbVer => !dbVer.IsDeleted).ToList();
                if (dbVersions.Count == 0)
                {
                    throw new ApplicationException("DBVersion not found.");
                }

                if (dbVersions.Count > 1)
                {
                    throw new ApplicationException("DBVersion must be unique.");
                }

                var posSettings = session.TryGetSingleton<PosSettings>();

                return new PosIds(posSettings, dbVersions.Single());
            });
        }

        private class HttpSynchProperties
        {
            public HttpSynchProperties(PosSettings posSettings)
            {
                if (posSettings != null)
                {
                    BizDomainToSync = posSettings.BizDomainToSync;
                    BizPortToSync = posSettings.BizPortToSync;
                    IsHttpSyncPermitted = posSettings.IsHttpSyncPermitted;
                }
            }

            public string BizDomainToSync { get; private set; }

            public int BizPortToSync { get; private set; }

            public bool IsHttpSyncPermitted { get; private set; }
        }

        private class PosIds
        {
            /// <summary>
            /// LastSessionId stays null when no settings record exists, while dbVersion is
            /// dereferenced unconditionally.
            /// </summary>
            public PosIds(PosSettings posSettings, DBVersion dbVersion)
            {
                if (posSettings != null)
                {
                    LastSessionId = posSettings.LastConfirmedSessionId;
                }

                PosId = dbVersion.Id;
            }

            public Guid? LastSessionId { get; private set; }

            public Guid PosId { get; private set; }
        }
    }
}
