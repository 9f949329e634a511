/*
 * Carries the name of an assembly that failed to resolve, so it can be found again inside a chain
 * of wrapping exceptions.
 */
using System;

namespace NetResUtil
{
	public class AssemblyNotResolvedException : Exception
	{
		private string assemblyName_;

		public AssemblyNotResolvedException(string assemblyName) : 
			base(string.Format("Could not resolve referenced assembly \"{0}\".", assemblyName))
		{
			assemblyName_ = assemblyName;
		}

		public string AssemblyName
		{
			get { return assemblyName_; }
		}

		/// <summary>
		/// Recurses through InnerException, returning the first match at any depth, or null once
		/// the chain ends.
		/// </summary>
		public static AssemblyNotResolvedException Search(Exception e)
		{
			if (e == null)
				return null;

			if (e is AssemblyNotResolvedException)
				return e as AssemblyNotResolvedException;

			return AssemblyNotResolvedException.Search(e.InnerException);

		}
	}
}
