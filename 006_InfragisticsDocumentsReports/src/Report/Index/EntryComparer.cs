/*
 * Orders index entries by Path, character by character on char code, with only the first character
 * compared case-insensitively and ':' ranking before any other character at the first difference.
 * Example: "a:x" against "ab" gives -1 because ':' beats 'b'. When one path is a prefix of the
 * other, the shorter path comes first.
 */
namespace Infragistics.Documents.Reports.Report.Index
{
	using System;
	using System.Collections.Generic;

	internal class EntryComparer : IComparer<Entry>
	{
		#region IComparer Members

		public int Compare(Entry a, Entry b)
		{
			int i = 0;

			int len_a = a.Path.Length;
			int len_b = b.Path.Length;

			for (; i < len_a && i < len_b; ++i)
			{
				char c_a = a.Path[i];
				char c_b = b.Path[i];

				if (i == 0)
				{
					c_a = Char.ToUpper(c_a);
					c_b = Char.ToUpper(c_b);
				}

				if (c_a != c_b)
				{
					if ((c_a < c_b && c_b != ':') || c_a == ':')
						return -1;
					else
						return +1;
				}
			}
			
			if (len_a == len_b)
				return 0;
			
			if (len_a < len_b)
				return -1;
			
			return +1;
		}

		#endregion

	}
}
