using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using braratroNet.Common.Domain.BO.DB;
using braratroNet.Common.GenericClient;
using Quarimex.Pos.Dal.Hibernate;
using Quarimex.Pos.Dal.Hibernate.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quarimex.Pos.Host.Tests
{
	/// <summary>
	/// The service's exe run as a child process on a new SQLite file (seeded here), with its WCF
	/// services on a free loopback port; its console log is collected.
	/// </summary>
	public sealed class PosServiceProcess : IDisposable
	{
		private readonly StringBuilder log = new StringBuilder();
		private readonly ProcessStartInfo startInfo;
		private Process process;

		public PosServiceProcess(int dbVersions = 1, IDictionary<string, string> settings = null)
		{
			Directory.CreateDirectory(Dir);
			DbFile = Path.Combine(Dir, "pos.db");
			var sessionManager = new PosHibernateSessionManager(new SqliteVendorSpecificFactory("Data Source=" + DbFile));
			sessionManager.RunTransacted(session =>
			{
				if (dbVersions == 0)
					session.Delete("from DBVersion");
				for (var i = 1; i < dbVersions; i++)
					session.Save(new DBVersion { Id = Guid.NewGuid() });
			});
			sessionManager.SessionFactory.Dispose();
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Address = new Uri($"http://127.0.0.1:{((IPEndPoint) listener.LocalEndpoint).Port}/Quarimex");
			listener.Stop();
			startInfo = new ProcessStartInfo("mono", "--debug \"" + Path.Combine(BaseDir, "Quarimex.Pos.Host.exe") + "\"")
			{
				WorkingDirectory = Dir, UseShellExecute = false,
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
			};
			startInfo.EnvironmentVariables["ConnectionString"] = "Data Source=" + DbFile;
			startInfo.EnvironmentVariables["WcfBaseAddress"] = Address.ToString();
			foreach (var setting in settings ?? new Dictionary<string, string>())
				startInfo.EnvironmentVariables[setting.Key] = setting.Value;
			Start();
		}

		/// <summary>
		/// Starts the service again on the same database once it has ended; the log begins anew.
		/// </summary>
		public void Restart()
		{
			Assert.Equal(0, WaitForExit());
			lock (log) log.Clear();
			Start();
		}

		private void Start()
		{
			process = new Process { StartInfo = startInfo };
			process.OutputDataReceived += (s, e) => Append(e.Data);
			process.ErrorDataReceived += (s, e) => Append(e.Data);
			process.Start();
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
		}

		public static string BaseDir => AppDomain.CurrentDomain.BaseDirectory;

		public string Dir { get; } = Path.Combine(Path.GetTempPath(), "quarimex-pos-" + Guid.NewGuid().ToString("N"));

		public string DbFile { get; }

		public Uri Address { get; }

		public string Log
		{
			get { lock (log) return log.ToString(); }
		}

		public T Client<T>() => WcfClient.Create<T>(Address);

		/// <summary>
		/// Waits until the log holds the text; fails the test after the timeout.
		/// </summary>
		public void WaitFor(string text, int seconds = 60)
		{
			for (var end = DateTime.Now.AddSeconds(seconds); !Log.Contains(text); Thread.Sleep(100))
				Assert.True(DateTime.Now < end && !process.HasExited, $"'{text}' not logged:\n{Log}");
		}

		/// <summary>
		/// Ends the input (the service stops) and returns the exit code.
		/// </summary>
		public int Stop(int seconds = 60)
		{
			if (!process.HasExited)
				process.StandardInput.Close();
			return WaitForExit(seconds);
		}

		public int WaitForExit(int seconds = 60)
		{
			Assert.True(process.WaitForExit(seconds * 1000), "the service did not stop:\n" + Log);
			process.WaitForExit();
			return process.ExitCode;
		}

		private void Append(string line)
		{
			if (line != null)
				lock (log) log.AppendLine(line);
		}

		public void Dispose()
		{
			if (!process.HasExited)
			{
				process.StandardInput.Close();
				if (!process.WaitForExit(30000))
					process.Kill();
			}
			Directory.Delete(Dir, true);
		}
	}
}
