// The example host: dotnet run --project example -- EDITION [SCENE] [options], then commands on stdin.
using System;

namespace Example
{
	static class Program
	{
		static int Main(string[] args)
		{
			GameHost host;
			try { host = new GameHost(args); }
			catch (ArgumentException e)
			{
				Console.Error.WriteLine(e.Message);
				return 2;
			}
			host.Echo = Console.WriteLine;
			host.Start();
			host.Run(Console.In);
			return 0;
		}
	}
}
