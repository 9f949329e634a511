using System;
using System.IO;
using System.Collections;
using System.Reflection;

namespace NetResUtil
{
	/// <summary>
	/// Provides logic to install a default assembly resolver to resolve assemblies at runtime
	/// based on an ordered list of search paths and assembly versions specified at build-time.
	/// </summary>
	public class AssemblyResolver
	{
		private static string[] searchList = null;
		private static Hashtable table = null;
		private static ResolveEventHandler handler = null;

		/// <summary>
		/// Installs the assembly resolver with a specified list of search paths
		/// </summary>
		/// <param name="searchList_">The list of search paths to use to resolve assemblies at runtime</param>
		/// <remarks>
		/// Note: This method requires security permissions of level SecurityPermissionFlag.ControlAppDomain
		/// </remarks>
		public static void Install(string[] searchList_)
		{
			// Keeps a copy in the caller's order, which is also the order directories are scanned
			// in BuildTable.
			searchList_ = (string[])searchList_.Clone();

			// If the searchList is unchanged, don't bother rebuilding the hashtable.
			if (AssemblyResolver.searchList == null || !ArrayHelpers.IsEqualByElems(AssemblyResolver.searchList, searchList_))
			{
				AssemblyResolver.searchList = searchList_;
				BuildTable();
			}

			// The previous delegate is detached first, so only one stays subscribed for Remove.
			Remove();
			handler = new ResolveEventHandler(Handler);
			AppDomain.CurrentDomain.AssemblyResolve += handler;
		}

		/// <summary>
		/// Removes the assembly resolver
		/// </summary>
		public static void Remove()
		{
			if (handler != null)
			{
				AppDomain.CurrentDomain.AssemblyResolve -= handler;
				handler = null;
			}
		}

		private static Assembly Handler(object sender, ResolveEventArgs args)
		{
			// Lookup is by exact full display name, so a request differing in version or public
			// key token finds no entry.
			string path = table[args.Name] as string;
			if (path != null)
			{
				try
				{
					return Assembly.LoadFile(path);
				}
				catch (Exception)
				{
					/* swallow the exception and throw an AssemblyNotResolvedException instead */
				}

				// Thrown for a file in the table that fails to load.
				throw new AssemblyNotResolvedException(args.Name);
			}

			// Names not in the table are left to the runtime's own probing.
			return null;
		}

		private static void BuildTable()
		{
			table = new Hashtable();
			foreach (string dirPath in searchList)
			{
				try
				{
					string[] files = Directory.GetFiles(dirPath, "*.dll");
					foreach (string filePath in files)
					{
						try
						{
							AssemblyName assemblyName = AssemblyName.GetAssemblyName(filePath);
							// Hashtable.Add throws on a duplicate full name; the catch below skips
							// it, so the first file found, in search list order, wins. Assembly.LoadFile
							// takes absolute paths only.
							table.Add(assemblyName.FullName, Path.GetFullPath(filePath));
						}
						catch (Exception)
						{
							/* swallow exceptions if a file is inaccesible */
						}
					}
				}
				catch (Exception)
				{
					/* swallow exceptions if a directory is inaccesible */
				}
			}

		}
	}
}
