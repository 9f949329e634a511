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

			string[] folders = new string[args.Length - 1];
			Array.Copy(args, folders, folders.Length);
			AssemblyResolver.Install(folders);
			try
			{
				Console.WriteLine("loaded from " + Assembly.Load(args[args.Length - 1]).Location);
				return 0;
			}
			catch (FileNotFoundException e)
			{
				// Names the folders do not hold are left to the runtime, which does not find them.
				Console.WriteLine("not found: " + e.FileName);
				return 1;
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
