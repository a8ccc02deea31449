/*
 * Launches the API server once, when the test assembly loads, and holds the helpers the tests
 * share: paths to the built Server and Device programs, a per-test HOME folder, a direct
 * authenticated HTTP call to the server, and a Core container. The container comes from an
 * AppSetup subclass that registers the caller's Network and Preferences instances and lets any
 * unregistered concrete type resolve. Preferences keeps only the user and throws on every other
 * member. Parallel test execution is switched off for the assembly, because HOME and
 * SYRAVEX_API_URL are process-wide environment variables shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autofac;
using Autofac.Features.ResolveAnything;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyraVex.Core.Bussiness.DependencyInjection;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyraVex.Tests
{
    /// <summary>
    ///     Starts the API server stand-in on a free loopback port before any test runs, and points the app at it;
    ///     each test gets its own personal folder (the Realm database and the sync store live there). The domains
    ///     that the Droid app's Setup registers are resolved as concrete types.
    /// </summary>
    public static class TestEnvironment
    {
        public static string ServerUrl { get; private set; }

        public static string Stubs => Metadata("Stubs");

        [ModuleInitializer]
        internal static void Start()
        {
            var server = StartServer();
            // The server is a child process, and killing it on ProcessExit keeps it from outliving
            // the test run.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Process.Kill();
            ServerUrl = server.Url;
            // Child processes started after this point inherit the variable.
            Environment.SetEnvironmentVariable("SYRAVEX_API_URL", ServerUrl);
        }

        /// <summary>Starts a server on a free loopback port, with its data file or a changed copy of it.</summary>
        public static (Process Process, string Url) StartServer(Action<JObject> changeData = null)
        {
            // Port 0 lets the OS pick a free port; the port actually used is read from the
            // server's own startup output.
            var arguments = $"{Program("Server")} --urls http://127.0.0.1:0";
            if (changeData != null)
            {
                // The stock data file is read and changed in memory, then written to a new temp
                // folder and passed with --data, so the stock file stays unchanged for every other
                // server.
                var data = JObject.Parse(File.ReadAllText(Path.Combine(Stubs, "Server", "data.json")));
                changeData(data);
                var file = Path.Combine(Directory.CreateTempSubdirectory("syravex-data-").FullName, "data.json");
                File.WriteAllText(file, data.ToString());
                arguments += $" --data {file}";
            }
            var server = Process.Start(new ProcessStartInfo("dotnet", arguments) { RedirectStandardOutput = true });
            // Blocks until the server prints its listening address, skipping every earlier output
            // line.
            var line = server.StandardOutput.ReadLine();
            while (!line.Contains("Now listening on: "))
            {
                line = server.StandardOutput.ReadLine();
            }
            return (server, line.Substring(line.IndexOf("http")) + "/");
        }

        /// <summary>GETs a path of the tests' server, or POSTs the body as JSON, with the merchandiser's token.</summary>
        public static JToken Server(string path, object body = null)
        {
            // Each call creates its own client and logs in afresh, so no token is cached between
            // calls.
            using var client = new HttpClient { BaseAddress = new Uri(ServerUrl) };
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["username"] = "merch@syravex.test", ["password"] = "flowers1" });
            // Each .Result blocks on its async step, which keeps the helper synchronous for test
            // code.
            var token = JObject.Parse(client.PostAsync("api/bulkuser/token", form).Result.Content.ReadAsStringAsync().Result).Value<string>("access_token");
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            var response = body == null ? client.GetAsync(path).Result : client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(body))).Result;
            // A non-success status throws HttpRequestException before the body is parsed.
            return JToken.Parse(response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// For example, Program("Server") resolves to
        /// Stubs/Server/bin/&lt;Configuration&gt;/net10.0/Server.dll, with Stubs and Configuration
        /// read from the assembly's metadata.
        /// </summary>
        public static string Program(string name) => Path.Combine(Stubs, name, "bin", Metadata("Configuration"), "net10.0", name + ".dll");

        public static string NewHome()
        {
            var home = Directory.CreateTempSubdirectory("syravex-").FullName;
            // HOME is set for the whole process, so only one test can use it at a time.
            Environment.SetEnvironmentVariable("HOME", home);
            return home;
        }

        public static IContainer Container(Network network, Preferences preferences = null)
        {
            // Without a Preferences argument a fresh one is created, and its user stays null until
            // saved.
            return new TestSetup(network, preferences ?? new Preferences()).CreateContainer();
        }

        /// <summary>
        /// First throws InvalidOperationException if the assembly carries no metadata with that
        /// key.
        /// </summary>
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
                // The tests' own instances are registered as the platform services, so a test that
                // changes Online or User changes what every resolved domain sees.
                containerBuilder.RegisterInstance(network).As<INetworkManager>();
                containerBuilder.RegisterInstance(preferences).As<IPreferencesManager>();
                // This source lets domains such as LoginDomain resolve as concrete types without
                // an explicit registration.
                containerBuilder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());
                base.RegisterDependencies(containerBuilder);
            }
        }
    }

    public class Network : INetworkManager
    {
        /// <summary>
        /// Starts online, and CheckNetworkConnection only reports this flag.
        /// </summary>
        public bool Online { get; set; } = true;

        public bool CheckNetworkConnection() => Online;
    }

    /// <summary>The saved user is all the Core reads of the preferences.</summary>
    public class Preferences : IPreferencesManager
    {
        public UserModel User { get; set; }

        public UserModel GetUser() => User;
        public void SaveUser(UserModel userModel) => User = userModel;
        /// <summary>
        /// Every member other than the user ones throws NotSupportedException, so a Core path that
        /// reaches one fails the test.
        /// </summary>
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
