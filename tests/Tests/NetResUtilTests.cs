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

		public void Dispose()
		{
			AssemblyResolver.Remove();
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
		public void LoadsByFullNameFromFirstSortedFolder()
		{
			string name = "R" + Guid.NewGuid().ToString("N");
			string second = WriteAssembly("b", name);
			string first = WriteAssembly("a", name);
			AssemblyResolver.Install(new string[] { second, Path.Combine(root_, "none"), first });

			Assembly loaded = Assembly.Load(name + ", Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
			Assert.Equal(Path.Combine(first, name + ".dll"), loaded.Location);
		}

		[Fact]
		public void UnknownNameThrowsWithThatName()
		{
			AssemblyResolver.Install(new string[] { root_ });

			Exception e = Record.Exception(() => Assembly.Load("Unknown.Lib, Version=1.0.0.0"));
			Assert.Equal("Unknown.Lib, Version=1.0.0.0", AssemblyNotResolvedException.Search(e).AssemblyName);
		}

		[Fact]
		public void RemoveAfterTwoInstallsDetaches()
		{
			AssemblyResolver.Install(new string[] { root_ });
			AssemblyResolver.Install(new string[] { root_ });
			AssemblyResolver.Remove();

			Exception e = Record.Exception(() => Assembly.Load("Unknown.Lib, Version=1.0.0.0"));
			Assert.NotNull(e);
			Assert.Null(AssemblyNotResolvedException.Search(e));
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
			Assert.False(ArrayHelpers.IsEqualByElems(new object[] { "a" }, new string[] { "a" }));
			Assert.False(ArrayHelpers.IsEqualByElems(new string[] { "a", null }, new string[] { "a", "b" }));
			Assert.False(ArrayHelpers.IsEqualByElems(new int[] { 1 }, null));
		}
	}
}
