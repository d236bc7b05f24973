using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Security;
using Brarovo.Front.Api.Host.Logging;

namespace Brarovo.Front.Api.Host
{
    /// <summary>
    /// Application domain with plugin.
    /// </summary>
    internal sealed class PluginDomain : IDisposable
    {
        private readonly SerializableLog log;
        private readonly AppDomain domain;
        
        public PluginDomain(HostSetup setup, SerializableLog log)
        {
            if (setup == null)
                throw new ArgumentNullException("setup");
            if (log == null)
                throw new ArgumentNullException("log");

            this.log = log;

            domain = AppDomain.CreateDomain(
                setup.PluginName,
                AppDomain.CurrentDomain.Evidence,
                CreateDomainSetup(setup));
            log.InfoFormat("Created plugin domain “{0}” using “{1}”", setup.PluginName, domain.SetupInformation.ConfigurationFile);
        }

        public void Dispose()
        {
            log.Info("Unloading plugin domain...");
            try
            {
                AppDomain.Unload(domain);
            }
            catch (CannotUnloadAppDomainException e)
            {
                // might happen for unknown reasons (seen in the wild)
                log.Error(e.Message);
            }
            catch (Exception e)
            {
                log.Error("Couldn't unload plugin domain", e);
            }
        }

        /// <summary>
        /// Create instance of the T
        /// </summary>
        /// <remarks>
        /// Do not use <see cref="AppDomain.CreateInstanceAndUnwrap(string,string)"/>
        /// or <see cref="Activator.CreateInstance(Type)"/>
        /// It will break serialization of the parameters and remote method calls.
        /// </remarks>
        /// <typeparam name="T">Tyoe to instantiate</typeparam>
        /// <param name="args">Constructor arguments</param>
        /// <returns></returns>
        public T Create<T>(params object[] args) where T : MarshalByRefObject
        {
            return (T)domain.CreateInstanceAndUnwrap(
                typeof(T).Assembly.FullName,
                typeof(T).FullName,
                false,
                ConstructorBindingFlags,
                null,
                args,
                null,
                null);
        }

        private AppDomainSetup CreateDomainSetup(HostSetup hostSetup)
        {
            if (hostSetup == null)
                throw new ArgumentNullException("hostSetup");

            // check if binaries contains in subdir
            var privateBinPath = Path.Combine(PluginSubDir, hostSetup.PluginName);
            // otherwise check Plugins dir
            if (!Directory.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? String.Empty, privateBinPath)))
            {
                privateBinPath = PluginSubDir;
            }
            privateBinPath = privateBinPath + ";";

            AppDomainSetup setup = new AppDomainSetup
            {
                PrivateBinPath = privateBinPath,
                PrivateBinPathProbe = String.Empty, // для запуска из исходников
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar), // Mono drops a base with a dot that ends in a separator
            };

            System.Configuration.Configuration config =
                ConfigurationManager.OpenExeConfiguration(hostSetup.AssemblyPath);
            if (config.HasFile)
            {
                setup.ConfigurationFile = config.FilePath;
            }

            return setup;
        }

        private const string PluginSubDir = "Plugins";

        private const BindingFlags ConstructorBindingFlags =
            BindingFlags.Instance |
            BindingFlags.Public |
            BindingFlags.CreateInstance;
    }
}
