// Stand-in for the web services' hosting: runs ServicesHost on 127.0.0.1:PORT (5080 by default)
// with the data/ folder beside the project, until the process is stopped.
using System;
using System.IO;
using System.Threading;

public static class Program {
	public static void Main(string[] args){
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		// The project's own data/ (found above bin/), else the copy beside the program.
		string data = Path.Combine(AppContext.BaseDirectory, "data");
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent){
			if (File.Exists(Path.Combine(d.FullName, "Servers.csproj"))){
				data = Path.Combine(d.FullName, "data");
				break;
			}
		}
		new ServicesHost(port, data).Start();
		Console.WriteLine("Servers on http://127.0.0.1:" + port + "/ with " + data);
		Thread.Sleep(Timeout.Infinite);
	}
}
