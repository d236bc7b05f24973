/*
 * Opens one WCF ServiceHost per object in Services when StartAll runs and keeps the opened hosts,
 * so StopAll or Dispose can close them later. BaseAddress must be set before StartAll. Each
 * contract interface found on an object gets its own endpoint, and every endpoint uses the binding
 * settings from CreateBinding. StopAll tries a graceful Close on each host and falls back to Abort
 * when Close throws, then forgets all hosts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using braratroNet.Common.Logging;

namespace braratroNet.Common.WcfCommon
{
	/// <summary>
	/// Hosts each service object (a single instance) over BasicHttp at BaseAddress + the name of its
	/// [ServiceContract] interface, e.g. http://127.0.0.1:8733/Quarimex/IQuarimexGuestsService.
	/// </summary>
	public class WcfServiceHoster : IDisposable
	{
		private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(WcfServiceHoster));
		private readonly List<ServiceHost> hosts = new List<ServiceHost>();

		public Uri BaseAddress { get; set; }

		public IList<object> Services { get; set; } = new List<object>();

		public static BasicHttpBinding CreateBinding()
		{
			return new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, SendTimeout = TimeSpan.FromMinutes(5), ReceiveTimeout = TimeSpan.FromMinutes(10) };
		}

		public static Uri GetAddress(Uri baseAddress, Type contract)
		{
			return new Uri(baseAddress.ToString().TrimEnd('/') + "/" + contract.Name);
		}

		public void StartAll()
		{
			foreach (var service in Services)
			{
				var host = new ServiceHost(service);
				foreach (var contract in service.GetType().GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)))
				{
					var address = GetAddress(BaseAddress, contract);
					host.AddServiceEndpoint(contract, CreateBinding(), address);
					Log.InfoFormat("{0} listens at {1}.", contract.Name, address);
				}
				host.Open();
				hosts.Add(host);
			}
		}

		public void StopAll()
		{
			foreach (var host in hosts)
			{
				try
				{
					host.Close();
				}
				catch (Exception e)
				{
					Log.Warn("Closing a WCF host failed.", e);
					host.Abort();
				}
			}
			hosts.Clear();
		}

		public void Dispose()
		{
			StopAll();
		}
	}
}
