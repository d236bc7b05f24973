using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using braratroNet.Common;
using midaRex.Pos.Synchronization.Clients;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands;
using RabbitMqClient;
using Xunit;

namespace midaRex.Pos.Synchronization.Tests
{
	/// <summary>
	/// stubs/MainServer on a free loopback port with its own folder, answering over HTTP and the local broker.
	/// </summary>
	public sealed class MainServerFixture : IDisposable
	{
		public static readonly Uri MqUri = new Uri("amqp://guest:guest@127.0.0.1:5672/");
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "mainserver-" + Guid.NewGuid());
		public readonly int Port;
		readonly Process process;

		public MainServerFixture()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			process = Run("serve", Port.ToString(), Dir, MqUri.ToString());
			var ready = new ManualResetEventSlim();
			new Thread(() => { string line; while ((line = process.StandardOutput.ReadLine()) != null) if (line.Contains("listening")) ready.Set(); }) { IsBackground = true }.Start();
			Assert.True(ready.Wait(TimeSpan.FromSeconds(30)), "MainServer did not start");
		}

		public static Process Run(params string[] args) =>
			Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MainServer.exe")}\" {string.Join(" ", args)}")
				{ UseShellExecute = false, RedirectStandardOutput = true });

		public string Url(string path) => $"http://127.0.0.1:{Port}/{path}";

		public void SetCommands(params ServerCommand[] commands) =>
			File.WriteAllText(Path.Combine(Dir, "commands.json"), new ServerCommandsResponse
				{ Commands = commands, IsHttpSyncPermitted = true, BizDomainToSync = "127.0.0.1", BizPortToSync = Port }.ToJson());

		public string[] Received(string method) => Directory.GetFiles(Path.Combine(Dir, "received"), $"*-{method}-*.json").OrderBy(f => f).ToArray();

		public PosServerState NewState(bool httpPermitted = true)
		{
			var state = new PosServerState();
			state.Init(new Version(1, 2, 3, 4), Guid.NewGuid(), null, "127.0.0.1", Port, httpPermitted);
			return state;
		}

		public PosSettings Settings => new PosSettings { Login = "pos", Password = "secret", MainServerHost = Url("") };

		public QuarimexApiAsyncClient Client(PosServerState state, RabbitMqConnectionContainer mq) =>
			new QuarimexApiAsyncClient(Settings, mq, state, 20000, 20000);

		public void Dispose()
		{
			process.Kill();
			process.WaitForExit();
			Directory.Delete(Dir, true);
		}
	}

	[CollectionDefinition("main")]
	public class MainServerCollection : ICollectionFixture<MainServerFixture>
	{
	}
}
