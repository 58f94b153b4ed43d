// The start: `dotnet run --project example -- DATA_FOLDER`, then one command a line (see README).
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.WriteLine("usage: example DATA_FOLDER");
			return 2;
		}
		Host.Launch(args[0]);
		string strLine;
		while ((strLine = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + strLine);
			string strOut = Host.Execute(strLine);
			if (strOut == null) break;
			if (strOut.Length > 0) Console.WriteLine(strOut);
		}
		return 0;
	}
}
