/*
 * Tests AssemblyResolver, which serves Assembly.Load requests from a list of installed folders,
 * and two NetResUtil helpers. Each resolver test gets a fresh temporary root and writes empty
 * dynamic assemblies with unique GUID-based names into it. Dispose then removes the resolver,
 * restores the working directory and deletes the root, because both the resolver and the current
 * directory are process-wide.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using NetResUtil;
using Xunit;

namespace Tests
{
	public class AssemblyResolverTests : IDisposable
	{
		string root_ = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		string cwd_ = Environment.CurrentDirectory;

		public void Dispose()
		{
			AssemblyResolver.Remove();
			Environment.CurrentDirectory = cwd_;
			Directory.Delete(root_, true);
		}

		// Writes an assembly of that name into the folder and gives the folder's path.
		string WriteAssembly(string folder, string name)
		{
			string dir = Directory.CreateDirectory(Path.Combine(root_, folder)).FullName;
			AssemblyBuilder builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, dir);
			builder.DefineDynamicModule(name, name + ".dll");
			builder.Save(name + ".dll");
			return dir;
		}

		[Fact]
		public void LoadsByFullNameFromFirstListedRelativeFolder()
		{
			string name = "R" + Guid.NewGuid().ToString("N");
			string first = WriteAssembly("b", name);
			WriteAssembly("a", name);
			Environment.CurrentDirectory = root_;
			// Relative folders resolve against the current directory; the missing none folder is
			// passed over, and b, listed before a, supplies the file although both hold it.
			AssemblyResolver.Install(new string[] { "b", "none", "a" });

			Assembly loaded = Assembly.Load(name + ", Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
			Assert.Equal(Path.Combine(first, name + ".dll"), loaded.Location);
		}

		[Fact]
		public void ThrowsOnlyForAFileThatFailsToLoad()
		{
			string name = "R" + Guid.NewGuid().ToString("N");
			string dir = WriteAssembly("a", name);
			AssemblyResolver.Install(new string[] { dir });

			// A name that no folder holds ends in a plain FileNotFoundException with no
			// AssemblyNotResolvedException in its chain.
			Exception e = Record.Exception(() => Assembly.Load("Unknown.Lib, Version=1.0.0.0"));
			Assert.IsType<FileNotFoundException>(e);
			Assert.Null(AssemblyNotResolvedException.Search(e));

			File.Delete(Path.Combine(dir, name + ".dll"));
			name += ", Version=0.0.0.0, Culture=neutral, PublicKeyToken=null";
			e = Record.Exception(() => Assembly.Load(name));
			Assert.Equal(name, AssemblyNotResolvedException.Search(e).AssemblyName);
		}

		[Fact]
		public void RemoveAfterTwoInstallsDetaches()
		{
			string name = "R" + Guid.NewGuid().ToString("N");
			string dir = WriteAssembly("a", name);
			AssemblyResolver.Install(new string[] { dir });
			AssemblyResolver.Install(new string[] { dir });
			// One Remove undoes both Installs, so the load falls to the runtime, which does not
			// search dir.
			AssemblyResolver.Remove();

			Assert.Throws<FileNotFoundException>(() => Assembly.Load(name + ", Version=0.0.0.0, Culture=neutral, PublicKeyToken=null"));
		}
	}

	public class NetResUtilHelperTests
	{
		[Fact]
		public void SearchWalksInnerExceptions()
		{
			AssemblyNotResolvedException inner = new AssemblyNotResolvedException("X");
			Assert.Same(inner, AssemblyNotResolvedException.Search(new Exception("a", new InvalidOperationException("b", inner))));
			Assert.Null(AssemblyNotResolvedException.Search(new Exception("a", new Exception("b"))));
		}

		[Fact]
		public void IsEqualByElemsComparesEachElement()
		{
			Assert.True(ArrayHelpers.IsEqualByElems(new string[] { "a", null }, new string[] { "a", null }));
			Assert.False(ArrayHelpers.IsEqualByElems(new int[] { 1 }, new int[] { 1, 2 }));
			// Arrays of different element types differ even when their elements are equal, and a
			// null argument gives false.
			Assert.False(ArrayHelpers.IsEqualByElems(new object[] { "a" }, new string[] { "a" }));
			Assert.False(ArrayHelpers.IsEqualByElems(new string[] { "a", null }, new string[] { "a", "b" }));
			Assert.False(ArrayHelpers.IsEqualByElems(new int[] { 1 }, null));
		}
	}
}
