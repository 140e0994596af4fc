/*
 * Shuffles any list in place by Fisher–Yates, using one shared static Random.
 */
using System;
using System.Collections.Generic;

namespace Elvelin.MyFarm.Helpers
{
	
	public static class ListExtensions
	{
		static Random rng = new Random();

		public static void Shuffle<T>(this IList<T> list)
		{

			int n = list.Count;
			while (n > 1)
			{
				n--;
				int k = rng.Next(n + 1);
				T value = list[k];
				list[k] = list[n];
				list[n] = value;
			}
		}
	}
}
