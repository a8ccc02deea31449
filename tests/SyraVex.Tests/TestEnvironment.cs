using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Autofac;
using Autofac.Features.ResolveAnything;
using SyraVex.Core.Bussiness.DependencyInjection;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyraVex.Tests
{
    /// <summary>
    ///     Starts the API server stand-in on a free loopback port before any test runs, and points the app at it;
    ///     each test gets its own personal folder (the Realm database and the sync store live there).
    /// </summary>
    public static class TestEnvironment
    {
        public static string ServerUrl { get; private set; }

        public static string Stubs => Metadata("Stubs");

        static Process server;

        [ModuleInitializer]
        internal static void Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ServerUrl = $"http://127.0.0.1:{port}/";
            Environment.SetEnvironmentVariable("SYRAVEX_API_URL", ServerUrl);
            server = Process.Start(new ProcessStartInfo("dotnet", $"{Program("Server")} --urls {ServerUrl}") { RedirectStandardOutput = true });
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
            for (var attempt = 0; attempt < 100; attempt++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public static string Program(string name) => Path.Combine(Stubs, name, "bin", Metadata("Configuration"), "net10.0", name + ".dll");

        public static string NewHome()
        {
            var home = Directory.CreateTempSubdirectory("syravex-").FullName;
            Environment.SetEnvironmentVariable("HOME", home);
            return home;
        }

        public static IContainer Container(Network network, Preferences preferences = null)
        {
            return new TestSetup(network, preferences ?? new Preferences()).CreateContainer();
        }

        static string Metadata(string key) => typeof(TestEnvironment).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == key).Value;

        class TestSetup : AppSetup
        {
            readonly Network network;
            readonly Preferences preferences;

            public TestSetup(Network network, Preferences preferences)
            {
                this.network = network;
                this.preferences = preferences;
            }

            protected override void RegisterDependencies(ContainerBuilder containerBuilder)
            {
                containerBuilder.RegisterInstance(network).As<INetworkManager>();
                containerBuilder.RegisterInstance(preferences).As<IPreferencesManager>();
                containerBuilder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());
                base.RegisterDependencies(containerBuilder);
            }
        }
    }

    public class Network : INetworkManager
    {
        public bool Online { get; set; } = true;

        public bool CheckNetworkConnection() => Online;
    }

    /// <summary>The saved user is all the Core reads of the preferences.</summary>
    public class Preferences : IPreferencesManager
    {
        public UserModel User { get; set; }

        public UserModel GetUser() => User;
        public void SaveUser(UserModel userModel) => User = userModel;
        public StoreModel GetStore() => throw new NotSupportedException();
        public void SaveStore(StoreModel storeModel) => throw new NotSupportedException();
        public StoreModel GetUpdateStore() => throw new NotSupportedException();
        public void SaveUpdateStore(StoreModel storeModel) => throw new NotSupportedException();
        public bool GetConfirmationStore() => throw new NotSupportedException();
        public void SaveConfirmationStore(bool confirmation) => throw new NotSupportedException();
        public string GetDateSessionAlive() => throw new NotSupportedException();
        public void SaveStartDateSession(DateTime date) => throw new NotSupportedException();
        public bool ValidateSession() => throw new NotSupportedException();
        public void Logout() => throw new NotSupportedException();
        public string GetFCMToken() => throw new NotSupportedException();
        public IList<string> GetPictureCategories() => throw new NotSupportedException();
        public void SavePictureCategories(List<string> categories) => throw new NotSupportedException();
        public void SaveSendInventory() => throw new NotSupportedException();
        public void SaveSendOut() => throw new NotSupportedException();
        public void SaveSendAudit() => throw new NotSupportedException();
    }
}
