// Stand-in for the main server that the POS service synchronizes with and takes commands from, on 127.0.0.1 only.
//   serve PORT DIR [MQURI]   answers the POS over HTTP on PORT (and over RabbitMQ on MQURI's broker);
//                            DIR holds commands.json (a ServerCommandsResponse, re-read on each request),
//                            sync/*.json (UniformSynchronizeResponse batches, each handed out once, in name
//                            order), files/ (PUT uploads, GET downloads such as the installer), a file named
//                            maintenance (while it exists every request is answered with Maintenance), and
//                            received/ (what the POS sent: NNNN-Method-channel.json).
//   push MQURI SESSIONID FILE sends the commands of FILE (same format as commands.json) to that POS session's
//                            queue and prints its CommandsResponse.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using braratroNet.Common;
using braratroNet.Common.Logging;
using Quarimex.Server.Contracts;
using Quarimex.Server.Contracts.Data.Consts;
using Quarimex.Server.Contracts.Data.Synchronize;
using Quarimex.Server.Contracts.Data.Synchronize.Guests;
using Quarimex.Server.Contracts.Data.Synchronize.MainToPos;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands;
using Quarimex.Server.Contracts.Data.Synchronize.Settings;
using Quarimex.Server.Contracts.Versioning;
using RabbitMqClient;

namespace MainServer
{
	static class Program
	{
		/// <summary>
		/// Queue on which the POS reports a finished update (the ResponseQueue of an UpdateVersion command).
		/// </summary>
		const string UpdateResponseQueueName = "mainserver.update.responses";
		static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(Program));
		static readonly object SyncObj = new object();
		static string dir;

		static int Main(string[] args)
		{
			if (args.Length >= 3 && args[0] == "serve" || args.Length == 4 && args[0] == "push")
				return args[0] == "push" ? Push(new Uri(args[1]), args[2], args[3]) : Serve(int.Parse(args[1]), args[2], args.Length > 3 ? args[3] : null);
			Console.Error.WriteLine("usage: MainServer serve PORT DIR [MQURI] | push MQURI SESSIONID FILE");
			return 2;
		}

		static int Serve(int port, string dataDir, string mqUri)
		{
			dir = dataDir;
			Directory.CreateDirectory(Path.Combine(dir, "received"));
			Directory.CreateDirectory(Path.Combine(dir, "files"));
			if (mqUri != null)
			{
				var container = new RabbitMqConnectionContainer(new Uri(mqUri));
				new RabbitMqListenerHoster(new[]
				{
					new MainListener(container, RabbitMq.UniformSynchronizeQueueName, RabbitMq.SynchronizeQueueDurable, m => Handle(m.FromJson<PosToServerRequest>(), "mq").ToJson()),
					new MainListener(container, RabbitMq.GetCommandsQueueName, RabbitMq.GetCommandsQueueDurable, m => Handle(m.FromJson<PosToServerRequest>(), "mq").ToJson()),
					new MainListener(container, UpdateResponseQueueName, false, m => { Record("UpdateResponse", "mq", m); return m; })
				}).StartAll();
			}
			var listener = new HttpListener();
			listener.Prefixes.Add($"http://127.0.0.1:{port}/");
			listener.Start();
			Console.WriteLine($"MainServer listening on http://127.0.0.1:{port}/" + (mqUri != null ? " and RabbitMQ" : ""));
			while (true)
			{
				var context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(state => ServeHttp(context));
			}
		}

		static void ServeHttp(HttpListenerContext context)
		{
			var request = context.Request;
			var response = context.Response;
			try
			{
				var path = request.Url.AbsolutePath.TrimStart('/');
				var file = path.StartsWith("files/") ? Path.Combine(dir, path) : null;
				if (request.HttpMethod == "POST" && (path == "api/0/synchronize/synchronize" || path == "api/0/synchronize/synchronizeServerCommands"))
				{
					string body;
					using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
						body = reader.ReadToEnd();
					// The POS posts a JSON string holding the compressed envelope and reads a JSON string holding the reply.
					var reply = Handle(body.FromJson<string>().UncompressJsonIfNeeded().FromJson<PosToServerRequest>(), "http").ToJson().ToJson();
					response.ContentType = "application/json";
					Write(response, Encoding.UTF8.GetBytes(reply));
				}
				else if (request.HttpMethod == "PUT" && file != null)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(file));
					using (var output = File.Create(file))
						request.InputStream.CopyTo(output);
					Console.WriteLine($"Upload saved to {file}");
					response.StatusCode = 201;
				}
				else if (request.HttpMethod == "GET" && file != null && File.Exists(file))
					Write(response, File.ReadAllBytes(file));
				else
					response.StatusCode = 404;
			}
			catch (Exception e)
			{
				Console.WriteLine($"{request.HttpMethod} {request.Url} failed: {e}");
				response.StatusCode = 500;
			}
			response.Close();
		}

		static void Write(HttpListenerResponse response, byte[] bytes)
		{
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		static ServerToPosResponse Handle(PosToServerRequest request, string channel)
		{
			lock (SyncObj)
			{
				Console.WriteLine($"{request.Method} over {channel} from POS {request.PosId}");
				if (File.Exists(Path.Combine(dir, "maintenance")))
					return new ServerToPosResponse { Status = ResponseStatus.Maintenance };
				var body = request.Body.UncompressJsonIfNeeded();
				Record(request.Method.ToString(), channel, body);
				switch (request.Method)
				{
					case MethodType.GetServerCommands:
						var commandsRequest = body.FromJson<ServerCommandsRequest>();
						var commands = ReadCommands(Path.Combine(dir, "commands.json"));
						// Commands the POS already knows (revision not above its known one) are not handed out again.
						commands.Commands = commands.Commands.Where(c => !(c.Revision <= commandsRequest.KnownCommandsRevision)).ToArray();
						return new ServerToPosResponse { Status = ResponseStatus.Success, Body = commands.ToJson() };
					case MethodType.UniformMethod:
						var batch = Directory.Exists(Path.Combine(dir, "sync")) ? Directory.GetFiles(Path.Combine(dir, "sync"), "*.json").OrderBy(f => f).FirstOrDefault() : null;
						var json = batch != null ? File.ReadAllText(batch) : new UniformSynchronizeResponse(new BatchedSynchronizeResponse(), new SynchronizeSettingsResponse(), true).ToJson();
						if (batch != null)
							File.Delete(batch);
						return new ServerToPosResponse { Status = ResponseStatus.Success, Body = json.Compress() };
					default:
						return new ServerToPosResponse { Status = ResponseStatus.Failed, ErrorText = $"Unknown method {request.Method}." };
				}
			}
		}

		static ServerCommandsResponse ReadCommands(string file) =>
			File.Exists(file) ? File.ReadAllText(file).FromJson<ServerCommandsResponse>() : new ServerCommandsResponse { Commands = new ServerCommand[0] };

		static void Record(string method, string channel, string body)
		{
			lock (SyncObj)
			{
				var received = Path.Combine(dir, "received");
				File.WriteAllText(Path.Combine(received, $"{Directory.GetFiles(received).Length + 1:D4}-{method}-{channel}.json"), body);
			}
		}

		static int Push(Uri mqUri, string sessionId, string file)
		{
			using (var container = new RabbitMqConnectionContainer(mqUri))
			{
				var correlationId = Guid.NewGuid();
				var queue = string.Format(RabbitMq.PosCommandsQueueNameFormat, sessionId);
				var response = new RabbitMqSender(container).RequestCommandAndReceiveResult<CommandsRequest, CommandsResponse>(
					queue, new CommandsRequest { Commands = ReadCommands(file).Commands }, TimeSpan.FromMinutes(1), 60000, null,
					$"{queue}.{correlationId}", RabbitMqUtils.ResponseQueueArgs(120000), new RmqSimpleLogger(Log, "push", correlationId), false, true, false);
				Console.WriteLine(response.ToJson());
				return response.Status == ResponseStatus.Success ? 0 : 1;
			}
		}
	}
}
