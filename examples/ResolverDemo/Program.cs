using System;
using System.IO;
using System.Reflection;
using NetResUtil;

namespace ResolverDemo
{
	static class Program
	{
		// Usage: ResolverDemo FOLDER [FOLDER ...] "ASSEMBLY FULL NAME"
		static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: ResolverDemo FOLDER [FOLDER ...] \"ASSEMBLY FULL NAME\"");
				return 2;
			}

			// Assembly.LoadFile, which the resolver calls, takes absolute paths only.
			string[] folders = new string[args.Length - 1];
			for (int i = 0; i != folders.Length; ++i)
				folders[i] = Path.GetFullPath(args[i]);
			AssemblyResolver.Install(folders);
			try
			{
				Console.WriteLine("loaded from " + Assembly.Load(args[args.Length - 1]).Location);
				return 0;
			}
			catch (Exception e)
			{
				AssemblyNotResolvedException notResolved = AssemblyNotResolvedException.Search(e);
				if (notResolved == null)
					throw;
				Console.WriteLine("not resolved: " + notResolved.AssemblyName);
				return 1;
			}
			finally
			{
				AssemblyResolver.Remove();
			}
		}
	}
}
