// Stand-in for vvvv, the host program: vvvv.exe PLUGIN.dll FRAMES [PATCH]
// Loads the node of PLUGIN.dll, runs one frame per line of FRAMES and prints the output pins.
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace VVVV.Hosting
{
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length < 2 || args.Length > 3)
			{
				Console.Error.WriteLine("usage: vvvv.exe PLUGIN.dll FRAMES [PATCH]");
				return 2;
			}
			NodeHost host;
			string[] lines;
			try
			{
				if (!File.Exists(args[0]))
					throw new FileNotFoundException("Could not find plug-in \"" + args[0] + "\"");
				var patch = args.Length == 3 ? XDocument.Load(args[2]).Root : null;
				host = new NodeHost(Path.GetFullPath(args[0]), new PatchHost(patch));
				lines = File.ReadAllLines(args[1], Encoding.UTF8);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
			Console.WriteLine(host.Title);
			for (int i = 0; i < lines.Length; i++)
			{
				try
				{
					var outputs = host.Frame(lines[i]);
					Console.WriteLine("frame " + (i + 1));
					outputs.ForEach(Console.WriteLine);
				}
				catch (FormatException e)
				{
					Console.Error.WriteLine("line " + (i + 1) + ": " + e.Message);
					return 1;
				}
			}
			return 0;
		}
	}
}
