using System;
using System.IO;
using BackendStandIn;
using DeviceStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppTests
{
    /// <summary>
    /// The app on the device stand-in, talking to a backend stand-in with a fresh store; its
    /// properties live in a file of its own, so a restart keeps them.
    /// </summary>
    public sealed class AppSession : IDisposable
    {
        static Server server;
        readonly string propertiesPath = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid() + ".xml");
        public Store Store { get; }
        public StringWriter Log { get; } = new StringWriter();
        public StringWriter Output { get; private set; }
        public Phone Phone { get; private set; }

        /// <summary>A data file of the test's own: the seeded data.json as changed by edit.</summary>
        public static string Data(Action<Newtonsoft.Json.Linq.JObject> edit)
        {
            var data = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            edit(data);
            string path = Path.Combine(Path.GetTempPath(), "app-tests-data-" + Guid.NewGuid() + ".json");
            File.WriteAllText(path, data.ToString());
            return path;
        }

        /// <summary>Sends a call to the backend stand-in as the app would, and answers its reply.</summary>
        public string Call(string method, string path, string form = "") => Store.Handle(method, path, form).body;

        public AppSession(string dataFile = "data.json")
        {
            if (server == null)
            {
                var proxy = new Uri(Environment.GetEnvironmentVariable("HTTP_PROXY"));
                server = new Server(null, proxy.Port, AppContext.BaseDirectory);
                server.Start();
            }
            Store = new Store(Path.Combine(AppContext.BaseDirectory, dataFile), TextWriter.Synchronized(Log));
            server.Store = Store;
            Start();
        }

        void Start()
        {
            Output = new StringWriter();
            Phone = new Phone(Output, propertiesPath);
            Phone.Start();
        }

        /// <summary>Runs the commands and answers the screen after the last.</summary>
        public string Do(params string[] commands)
        {
            foreach (var command in commands)
                Phone.Run(command);
            return Phone.Screen();
        }

        /// <summary>Quits the app, as a person leaves it, and starts it again.</summary>
        public string Restart()
        {
            Phone.Quit();
            Phone.Dispose();
            Start();
            return Phone.Screen();
        }

        /// <summary>Whether the app threw where a phone would have ended it.</summary>
        public bool Crashed => Output.ToString().Contains("(unhandled exception in the app");

        public const string NoServer = "ALERT Alert: Could not reach the server, try again  [OK]";

        public string SignIn(string email, string password) =>
            Do("type email " + email, "type pass " + password, "tap Login", "wait 1");

        public void Dispose()
        {
            Phone.Dispose();
            File.Delete(propertiesPath);
        }
    }
}
