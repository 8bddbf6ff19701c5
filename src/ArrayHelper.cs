/*
 * Gives any array one-based bounds: the first index is 1 and the last is its Length.
 */
using System;

namespace eKasaPrhl
{
	public static class ArrayHelper
	{
		public static int FirstIndex(this Array aArray) => 1;

		public static int LastIndex(this Array aArray) => aArray.Length;
	}
}
