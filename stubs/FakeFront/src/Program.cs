// Stand-in for the POS front application that serves the plugin host over IPC remoting.
// Usage: FakeFront.exe <host exe version> [seconds]. A line on standard input (or the time running out)
// sends the shutdown signal to every connected host and ends the front; the line "exit" ends it without the signal.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Brarovo.Front.Api.Ipc;
using Brarovo.Front.Api.V4;
using Brarovo.Front.Api.V4.Exceptions;

namespace FakeFront
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            IDictionary props = new Hashtable { { "portName", Addresses.ServiceChannelName } };
            var channel = new IpcChannel(props, new BinaryClientFormatterSinkProvider(),
                new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full });
            ChannelServices.RegisterChannel(channel, false);
            var service = new PluginHostingService();
            RemotingServices.Marshal(service, String.Format(Addresses.ServiceUriFormat, args[0]));
            Console.WriteLine("Front {0} is serving v{1}", Process.GetCurrentProcess().Id, args[0]);

            var signal = true;
            var stop = new ManualResetEvent(false);
            new Thread(() =>
            {
                var line = Console.ReadLine();
                if (line == null)
                    return;
                signal = line != "exit";
                stop.Set();
            }) { IsBackground = true }.Start();
            stop.WaitOne(args.Length > 1 ? Int32.Parse(args[1]) * 1000 : Timeout.Infinite);

            if (signal)
                service.SignalShutdown();
            ChannelServices.UnregisterChannel(channel);
            Console.WriteLine("Front stopped");
        }
    }

    internal sealed class PluginHostingService : MarshalByRefObject, IPluginHostingService
    {
        private readonly List<IShutdownSignal> signals = new List<IShutdownSignal>();

        public ConnectionInfo Connect(int processId, int licenseModuleId, string pluginName, IShutdownSignal shutdownSignal)
        {
            if (licenseModuleId != 0)
            {
                Console.WriteLine("Refused plugin {0}: module {1} is not licensed", pluginName, licenseModuleId);
                throw new ConnectionDeniedException(String.Format("License for module {0} is not available", licenseModuleId));
            }
            lock (signals)
                signals.Add((IShutdownSignal)(object)shutdownSignal); // Mono fits a received proxy to an interface only on a cast
            Console.WriteLine("Plugin {0} connected from process {1}", pluginName, processId);
            return new ConnectionInfo(Process.GetCurrentProcess().Id, new ServiceProvider());
        }

        public void SignalShutdown()
        {
            lock (signals)
                foreach (var signal in signals)
                {
                    Console.WriteLine("Sending shutdown signal");
                    try
                    {
                        signal.Shutdown();
                    }
                    catch (RemotingException e)
                    {
                        Console.WriteLine("Host has gone: {0}", e.Message);
                    }
                }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    internal sealed class ServiceProvider : MarshalByRefObject, IServiceProvider
    {
        private readonly LicensingService licensing = new LicensingService();

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(ILicensingService) ? licensing : null;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    internal sealed class LicensingService : MarshalByRefObject, ILicensingService
    {
        public IDisposable AcquireSlot(int moduleId, Guid clientId)
        {
            throw new LicenseRestrictionException(String.Format("No license slot for module {0}", moduleId));
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
