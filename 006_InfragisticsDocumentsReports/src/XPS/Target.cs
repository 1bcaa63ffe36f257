/*
 * Names a jump destination by index and by X and Y coordinates. The nested HashKey compares a page
 * and coordinates by value, for use as a lookup key.
 */
using System;

namespace Infragistics.Documents.Reports.XPS
{
	internal class Target
	{
		private int _index;
		private float _x;
		private float _y;

		public Target(int index, float x, float y)
		{
			_index = index;
			_x = x;
			_y = y;
		}

		public float X
		{
			get { return _x; }
		}

		public float Y
		{
			get { return _y; }
		}

		public string ResourceName()
		{
			// Index 3 gives "Target3".
			return "Target" + _index.ToString();
		}

		public class HashKey
		{
			private XpsPage _page;
			private float _x;
			private float _y;

			public HashKey(XpsPage page, float x, float y)
			{
				if (page == null)
					throw new ArgumentNullException("page");

				_page = page;
				_x = x;
				_y = y;
			}

			public XpsPage Page
			{
				get { return _page; }
			}

			public float X
			{
				get { return _x; }
			}

			public float Y
			{
				get { return _y; }
			}

			public override bool Equals(object key)
			{
				if (key == null)
					return false;

				if (key == this)
					return true;

				if (key is HashKey)
				{
					HashKey hkey = (HashKey)key;

					// Coordinates must match exactly as floats; the page is compared with ==.
					if (_page == hkey.Page && _x == hkey.X && _y == hkey.Y)
					{
						return true;
					}
				}

				return false;
			}

			public override int GetHashCode()
			{
				// XORs the three field hashes, so keys with the same page and swapped x and y
				// values hash the same.
				return _page.GetHashCode() ^ _x.GetHashCode() ^ _y.GetHashCode();
			}
		}
	}
}
