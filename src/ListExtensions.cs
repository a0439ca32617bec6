/*
 * List helpers: a random element, in-place removal of null entries, and the last element.
 */
using System;
using System.Collections.Generic;
public static class ListExtensions
{
	public static T RandomItem<T>(this List<T> list)
	{
		// An empty list gives default(T) instead of throwing.
		if (list.Count==0) 
			return default(T);

		var random = UnityEngine.Random.Range(0, list.Count);

		return list[random];
	}
	public static int CheckEmptyItems<T>(this List<T> list)
	{
		int RemovedCount = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i]==null)
			{
				list.RemoveAt(i);
				// Steps back so the element shifted into slot i is checked too.
				i--;
				RemovedCount++;
			}
		}
		return RemovedCount;
	}
	public static T LastItem<T>(this List<T> list)
	{
		
		// Throws on an empty list.
		return list[list.Count-1];
	}
}
