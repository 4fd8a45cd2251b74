// Stands in for the phone: reads one command a line, runs it on the app and prints the screen.
using System;
using System.IO;
using DeviceStandIn;

string propertiesPath = Environment.GetEnvironmentVariable("DEVICE_PROPERTIES")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "test_sample-device", "properties.xml");

using var phone = new Phone(Console.Out, propertiesPath);
phone.Start();
Console.WriteLine(phone.Screen());
string line;
while (!phone.Closed && (line = Console.ReadLine()) != null && line.Trim() != "quit")
    phone.Run(line);
if (!phone.Closed) Console.WriteLine("(the app goes to sleep)");
phone.Quit();
