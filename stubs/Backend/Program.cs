// Stands in for the app's server: starts the proxy on 127.0.0.1 and runs until it is stopped.
// Settings: BACKEND_PORT (default 8888), BACKEND_DATA (default data.json beside the program).
using System;
using System.IO;
using BackendStandIn;

string here = AppContext.BaseDirectory;
int port = int.Parse(Environment.GetEnvironmentVariable("BACKEND_PORT") ?? "8888");
string dataFile = Environment.GetEnvironmentVariable("BACKEND_DATA") ?? Path.Combine(here, "data.json");
var log = TextWriter.Synchronized(Console.Out);
using var server = new Server(new Store(dataFile, log), port, here);
server.Start();
log.WriteLine("backend stand-in listening on 127.0.0.1:" + server.Port);
System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
