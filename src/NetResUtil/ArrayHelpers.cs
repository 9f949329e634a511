/*
 * Compares two arrays element by element, requiring the same runtime type and length.
 */
using System;

namespace NetResUtil
{
	public class ArrayHelpers
	{
		public static bool IsEqualByElems(Array a, Array b)
		{
			if (a == b)
				return true;

			if (a == null || b == null || a.Length != b.Length || !(a.GetType().Equals(b.GetType())))
				return false;

			for (int i=0; i != a.Length; ++i)
			{
				object av = a.GetValue(i);
				object bv = b.GetValue(i);

				// Boxed value elements are not the same reference, so Equals decides them.
				if (av != bv)
				{
					if (av == null || bv == null || !av.Equals(bv))
						return false;
				}
			}

			return true;
		}
	}
}
