using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Runs the built example as a user does: with arguments and typed lines, in a home folder of its
/// own, and gives back what it printed.
/// </summary>
static class Example {
  public static string NewHome() { return Directory.CreateTempSubdirectory("menu").FullName; }

  public static string Run(string home, string server, string args, params string[] lines) {
    var info = new ProcessStartInfo("dotnet", "example.dll " + args) {
      WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true
    };
    info.Environment["HOME"] = home;
    info.Environment.Remove("XDG_CONFIG_HOME");
    info.Environment["CS2N_URL"] = server ?? "http://127.0.0.1:" + FreePort();
    using var process = Process.Start(info);
    foreach (var line in lines)
      process.StandardInput.WriteLine(line);
    process.StandardInput.Close();
    var output = process.StandardOutput.ReadToEnd();
    process.WaitForExit();
    return output;
  }

  /// <summary>What the example printed from the frame of the input line on.</summary>
  public static string From(this string output, string line) {
    return output.Substring(output.IndexOf(": " + line + " ---"));
  }

  public static int FreePort() {
    var listener = new TcpListener(IPAddress.Loopback, 0);
    listener.Start();
    var port = ((IPEndPoint)listener.LocalEndpoint).Port;
    listener.Stop();
    return port;
  }
}

/// <summary>The network's server stand-in on a free port of this machine.</summary>
public class Server : IDisposable {
  public readonly string url = "http://127.0.0.1:" + Example.FreePort();
  private readonly Process process;

  public Server() {
    process = Process.Start(new ProcessStartInfo("dotnet", "CS2NServer.dll --urls " + url + " --Logging:LogLevel:Default=Warning") {
      WorkingDirectory = AppContext.BaseDirectory
    });
    using var client = new HttpClient();
    for (int tries = 0; ; tries++) {
      try {
        client.GetStringAsync(url + "/versions").Wait();
        return;
      } catch (Exception) when (tries < 100) {
        Thread.Sleep(100);
      }
    }
  }

  public void Dispose() { process.Kill(); }
}
