/*
 * Stores string pairs with their keys kept sorted. Each Add appends the key to a list and re-sorts
 * it by lowercase invariant comparison, then stores the value under the key as given. GetKeys
 * returns a copy, so callers cannot reorder the list.
 */
using System;

namespace Infragistics
{
	// note strings only
	public class SortedDictionaryCaseInsensitive
	{
		private readonly CPList orderedKeys;
		private readonly CPDictionary dictionary;

		public SortedDictionaryCaseInsensitive()
		{
			orderedKeys = new CPList();
			dictionary = new CPDictionary();
		}

		public CPList GetKeys()
		{
			return ArrayUtility.CopyCPList(orderedKeys);
		}

		public void Add(string key, string value)
		{
			orderedKeys.Add(key);

			NativeSortUtility.SortListCustom(orderedKeys, null, new CustomSortComparisonBlock((object a, object b, CPList c) =>
			{
				return NativeStringUtility.Compare(NativeStringUtility.ToLowerInvariant((string)a), NativeStringUtility.ToLowerInvariant((string)b));
			}));
			dictionary[key] = value;
		}

		public string GetValue(string key)
		{
			return (string) dictionary.Get(key);
		}

		/// <summary>
		/// Counts list entries, which grow by one on every Add, even for a repeated key.
		/// </summary>
		public int Count()
		{
			return orderedKeys.Count;
		}
	}
}
