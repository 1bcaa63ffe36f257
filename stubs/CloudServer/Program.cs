// Stand-in cloud storage server: starts CloudServer on 127.0.0.1 and serves the files of a folder.
// Usage: dotnet run --project stubs/CloudServer -- <folder> [port]   (port 0 or none: a free one)
using System;
using System.Threading;

namespace CloudServerStub
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: CloudServer <folder> [port]");
				return 2;
			}
			int port = args.Length > 1 ? int.Parse(args[1]) : 0;
			using (CloudServer server = new CloudServer(args[0], port))
			{
				Console.WriteLine("Listening on " + server.BaseUrl);
				Console.WriteLine("Point the requests here with NativeRequestUtility.BaseURLOverride = \"" + server.BaseUrl + "\"");
				ManualResetEvent stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
				stop.WaitOne();
			}
			return 0;
		}
	}
}
