/*
 * Sends requests from the point of sale to the main server over RabbitMQ, falling back to HTTP
 * when the broker connection fails and HTTP sync is permitted. Synchronize and GetServerCommands
 * wrap their typed request in a PosToServerRequest with login, password, method type and POS id,
 * then share one request-reply path. That path checks the response status and deserializes the
 * body. It also writes the shared PosServerState: RabbitMQ availability after a send succeeds or
 * fails to connect, and the maintenance flag after each non-failed answer. SendCommandsResponse is
 * one-way and only updates availability.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Server.Contracts;
using Quarimex.Server.Contracts.Data.Synchronize;
using Quarimex.Server.Contracts.Data.Synchronize.MainToPos;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using RabbitMqClient;
using RabbitMqClient.Interfaces;
using braratroNet.Common;
using braratroNet.Common.Logging;

namespace midaRex.Pos.Synchronization.Clients
{
	public class QuarimexApiAsyncClient : IQuarimexApiClient
	{
		readonly string login;
		/// <summary>
		/// Not readonly: the Password setter replaces it, and the next request built picks up the
		/// new value.
		/// </summary>
		string password;
		readonly PosServerState posServerState;
		/// <summary>
		/// Milliseconds; when null, Synchronize uses the contract default timeout.
		/// </summary>
		readonly long? synchronizeTimeout;
		/// <summary>
		/// When null, Synchronize uses the contract default TTL.
		/// </summary>
		readonly long? synchronizeTtl;
		readonly IRabbitMqSender sender;
		readonly string mainServerHost;
		/// <summary>
		/// Null until the first HTTP fallback, then reused until the target address changes.
		/// </summary>
		HttpClient httpClient;

		static readonly ILog log = BraratroBizLogManager.GetLogger(typeof(QuarimexApiAsyncClient));

		/// <summary>
		/// Relative request paths resolve against serverUri, and the Accept header asks for JSON
		/// responses.
		/// </summary>
		private static HttpClient CreateHttpClientInternal(Uri serverUri)
		{
			var handler = new HttpClientHandler();
			var httpClient = new HttpClient(handler) { BaseAddress = serverUri };
			httpClient.DefaultRequestHeaders.Accept.Clear();
			httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			return httpClient;
		}

		/// <summary>
		/// Keeps the scheme and path of the configured host but swaps in the domain and port from
		/// the server state. The HttpClient is built again only when that address changes.
		/// </summary>
		private void CreateHttpClient(string mainServerHost, string domain, int port)
		{
			// new Uri throws if mainServerHost is null or not absolute. For a host with scheme
			// https and path /base, the result keeps https and /base and takes host and port from
			// domain and port.
			var serverUri = new UriBuilder(new Uri(mainServerHost)) { Host = domain, Port = port }.Uri;
			// Comparing BaseAddress means repeated fallbacks to the same domain and port reuse one
			// client; a new domain or port builds a fresh one.
			if (httpClient == null || httpClient.BaseAddress != serverUri)
				httpClient = CreateHttpClientInternal(serverUri);
		}

		/// <summary>
		/// Posts to the endpoint chosen by synchType with the correlation id in the query string.
		/// The text goes through ToJson before posting, and the reply is read back with
		/// FromJson&lt;string&gt;; the caller then decodes that string again as a
		/// ServerToPosResponse.
		/// </summary>
		private static async Task<string> DataSyncHttp(HttpClient httpClient, string requestMessage, string correlationId, SynchType synchType)
		{
			var jsonContent = new StringContent(requestMessage.ToJson(), Encoding.UTF8, "application/json");
			try
			{
				HttpResponseMessage response;
				switch (synchType)
				{
					case SynchType.DataSynch:
						response = await httpClient.PostAsync(string.Format("api/0/synchronize/synchronize?correlationId={0}", correlationId), jsonContent);
						break;
					case SynchType.CommandsSynch:
						response = await httpClient.PostAsync(string.Format("api/0/synchronize/synchronizeServerCommands?correlationId={0}", correlationId), jsonContent);
						break;
					default:
						// Only the two enum values are handled; any other value throws before a
						// request is sent.
						throw new ArgumentOutOfRangeException(nameof(synchType), synchType, null);
				}

				var responseMessage = await response.Content.ReadAsStringAsync();
				// A non-success status throws HttpRequestException here, which the general catch
				// below logs and rethrows.
				response.EnsureSuccessStatusCode();
				return responseMessage.FromJson<string>();
			}
			catch (TimeoutException)
			{
				// Logged without the exception object, then rethrown unchanged.
				log.Error($"Async http request failed: {nameof(TimeoutException)}.");
				throw;
			}
			catch (Exception e)
			{
				log.Error(e, $"Async http request failed: {e.Message}.");
				throw;
			}
		}

		/// <summary>
		/// Login, password and host are copied from the settings once; after that, only the
		/// Password setter changes this instance. The RabbitMQ sender is built over the shared
		/// connection container.
		/// </summary>
		public QuarimexApiAsyncClient(PosSettings posSettings,
			RabbitMqConnectionContainer rabbitMqConnectionContainer, PosServerState posServerState,
			long? synchronizeTimeout, long? synchronizeTtl)
		{
			this.login = posSettings.Login;
			this.password = posSettings.Password;
			this.posServerState = posServerState;
			this.synchronizeTimeout = synchronizeTimeout;
			this.synchronizeTtl = synchronizeTtl;
			sender = new RabbitMqSender(rabbitMqConnectionContainer);
			mainServerHost = posSettings.MainServerHost;
		}

		public UniformSynchronizeResponse Synchronize(UniformSynchronizeRequest request)
		{
			if (request == null)
				throw new ArgumentNullException(nameof(request));
			// Null timeout or TTL fall back to contract defaults, and the reply queue gets the
			// synchronize expiry arguments.
			return this.RequestCommandAndReceiveResult<
				UniformSynchronizeRequest,
				UniformSynchronizeResponse>(
					request,
					Quarimex.Server.Contracts.Versioning.MethodType.UniformMethod,
					Quarimex.Server.Contracts.Data.Consts.RabbitMq.UniformSynchronizeQueueName,
					TimeSpan.FromMilliseconds(this.synchronizeTimeout ?? Quarimex.Server.Contracts.Data.Consts.RabbitMq.DefaultSynchronizeTimeout),
					this.synchronizeTtl ?? Quarimex.Server.Contracts.Data.Consts.RabbitMq.DefaultSynchronizeTtl,
					Quarimex.Server.Contracts.Data.Consts.RabbitMq.SynchronizeQueueDurable,
					RabbitMqUtils.ResponseQueueArgs(Quarimex.Server.Contracts.Data.Consts.RabbitMq.DefaultSynchronizeResponseQueueExpires));
		}

		public Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.ServerCommandsResponse GetServerCommands(Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.ServerCommandsRequest request)
		{
			if (request == null)
				throw new ArgumentNullException(nameof(request));
			// Same path as Synchronize, but with fixed contract timeout, TTL and queue settings
			// for commands. The payload goes uncompressed because the method type is not
			// UniformMethod.
			return this.RequestCommandAndReceiveResult<
				Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.ServerCommandsRequest,
				Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.ServerCommandsResponse>(
					request,
					Quarimex.Server.Contracts.Versioning.MethodType.GetServerCommands,
					Quarimex.Server.Contracts.Data.Consts.RabbitMq.GetCommandsQueueName,
					TimeSpan.FromMilliseconds(Quarimex.Server.Contracts.Data.Consts.RabbitMq.DefaultGetCommandsTimeout),
					Quarimex.Server.Contracts.Data.Consts.RabbitMq.DefaultGetCommandsTtl,
					Quarimex.Server.Contracts.Data.Consts.RabbitMq.GetCommandsQueueDurable,
					RabbitMqUtils.ResponseQueueArgs(Quarimex.Server.Contracts.Data.Consts.RabbitMq.DefaultGetCommandsResponseQueueExpires));
		}

		public void SendCommandsResponse(Quarimex.Server.Contracts.Data.Synchronize.PosToMain.CommandsResponse response, string queueName, Guid correlationId)
		{
			// One-way reply on the given queue with the commands TTL; no answer is awaited and
			// there is no HTTP fallback.
			SendMessage(response, queueName, Quarimex.Server.Contracts.Data.Consts.RabbitMq.DefaultGetCommandsTtl, correlationId);
		}

		public string Password
		{
			// Affects only requests built after the assignment; the login stays as constructed.
			set { password = value; }
		}

		/// <summary>
		/// Core request-reply path: wrap, send over RabbitMQ, fall back to HTTP on a connection
		/// failure, then map the response. A null result or Failed status throws
		/// ProcessRequestOnMainException. Maintenance sets the maintenance flag and throws
		/// MaintenanceOnServerException. Any other status clears the flag and decodes the body as
		/// TResult.
		/// </summary>
		TResult RequestCommandAndReceiveResult<TRequest, TResult>(TRequest request,
			Quarimex.Server.Contracts.Versioning.MethodType command,
			string uploadQueueName,
			TimeSpan requestTimeout,
			long? timeToLive,
			bool uploadQueueDurable,
			IDictionary<string, object> responseQueueArgs)
			where TRequest : Quarimex.Server.Contracts.Data.Synchronize.ICorrelationId
		{
			// Only UniformMethod payloads are compressed; the two constructor calls differ in
			// nothing else.
			PosToServerRequest typedRequest = command== Quarimex.Server.Contracts.Versioning.MethodType.UniformMethod?
				new PosToServerRequest(
				this.login,
				this.password,
				command,
				request.ToJson().Compress(),
				EnumUtils.GetLast<Quarimex.Server.Contracts.Versioning.GlobalContractsVersion>(),
				posServerState.PosId,
				requestTimeout
				) :new PosToServerRequest(
				this.login,
				this.password,
				command,
				request.ToJson(),
				EnumUtils.GetLast<Quarimex.Server.Contracts.Versioning.GlobalContractsVersion>(),
				posServerState.PosId,
				requestTimeout
				) ;

			ServerToPosResponse result;
			try
			{
				// Each call gets its own reply queue, named from the upload queue plus a new GUID,
				// so it waits only for its own answer.
				var correlationRequestQueueName = string.Format("{0}.{1}", uploadQueueName, Guid.NewGuid());
				// requestTimeout serves twice: it is carried inside the request and bounds how
				// long this call waits for the reply.
				result = sender.RequestCommandAndReceiveResult<PosToServerRequest, ServerToPosResponse>(
					uploadQueueName,
					typedRequest,
					responseTimeout: requestTimeout,
					timeToLive: timeToLive,
					deliveryAckTimeoutMs: null,
					responseQueueName: correlationRequestQueueName,
					responseQueueArgs: responseQueueArgs,
					logger: new RmqSimpleLogger(log, command.ToString(), request.CorrelationId),
					uploadQueueDurable: uploadQueueDurable,
					verifyResonseQueueExisting:true, expires:false);
				// Reached only when sending and receiving did not throw.
				posServerState.IsRabbitMqAvailable = true;
			}
			catch (RabbitMqConnectionException exception)
			{
				// Marked unavailable before the HTTP attempt; it stays so if that attempt succeeds.
				posServerState.IsRabbitMqAvailable = false;

				// Without HTTP permission, the original RabbitMQ exception propagates unchanged.
				if (posServerState.IsHttpSyncPermitted)
				{
					try
					{
						// Domain and port are read from the server state on each fallback, so a
						// changed target is picked up here.
						CreateHttpClient(mainServerHost, posServerState.BizDomainToSync, posServerState.BizPortToSync);
						// For HTTP, the whole PosToServerRequest is serialized and compressed, not
						// only the inner payload. GetServerCommands maps to the commands endpoint
						// and every other method type to the data endpoint. Result blocks until
						// the HTTP call ends, and a failure arrives wrapped in an
						// AggregateException.
						result = DataSyncHttp(
							httpClient,
							typedRequest.ToJson().Compress(),
							request.CorrelationId.ToString(),
							command == Quarimex.Server.Contracts.Versioning.MethodType.GetServerCommands ? SynchType.CommandsSynch : SynchType.DataSynch).Result.FromJson<ServerToPosResponse>();
					}
					catch (Exception ex)
					{
						log.Error(ex, $"Async http request failed: {ex.Message}.");
						// The HTTP error is only logged; the caller receives the original
						// RabbitMqConnectionException.
						throw exception;
					}
				}
				else
					throw;
			}

			if (result == null)
			{
				var ex = new ProcessRequestOnMainException("result is null");
				log.Error(ex, "Async request failed with the following message: result is null.");
				throw ex;
			}

			if (result.Status == Quarimex.Server.Contracts.ResponseStatus.Failed)
			{
				var ex = new ProcessRequestOnMainException(result.ErrorText);
				log.Error(ex, $"Async request failed with the following message: {result.ErrorText}.");
				throw ex;
			}
			if (result.Status == Quarimex.Server.Contracts.ResponseStatus.Maintenance)
			{
				posServerState.MaintenanceOnMain = true;
				throw new MaintenanceOnServerException();
			}
			// Any status other than Failed or Maintenance clears the flag, so one normal answer
			// ends maintenance mode.
			posServerState.MaintenanceOnMain = false;
			// A null body throws InvalidOperationException; otherwise the body is decompressed
			// when needed and read as TResult.
			return (result.Body ?? throw new InvalidOperationException()).UncompressJsonIfNeeded().FromJson<TResult>();
		}

		/// <summary>
		/// Keeps IsRabbitMqAvailable in step with the send: false on a connection failure before
		/// rethrowing, true after success.
		/// </summary>
		private void SendMessage<TRequest>(TRequest request, string uploadQueueName, long? timeToLive, Guid correlationId)
		{
			try
			{
				sender.Send(uploadQueueName, request,
					timeToLive,
					new RmqSimpleLogger(log, $"{nameof(SendMessage)}.{typeof(TRequest).Name}", correlationId),
					false
				);
			}
			catch (RabbitMqConnectionException)
			{
				posServerState.IsRabbitMqAvailable = false;
				throw;
			}

			posServerState.IsRabbitMqAvailable = true;
		}

		/// <summary>
		/// Selects which HTTP endpoint DataSyncHttp posts to.
		/// </summary>
		private enum SynchType
		{
			DataSynch,
			CommandsSynch
		}
	}

	/// <summary>
	/// Raised when the main server reports Maintenance. It is internal, so code outside this
	/// assembly can catch it only as an ApplicationException.
	/// </summary>
	internal class MaintenanceOnServerException : ApplicationException
	{
	}
}
