using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Graphics {
	public class PointCollection : List<Point> {
		public void Add(float x, float y) {
			Add(new Point(x, y));
		}
		public void Insert(int index, float x, float y) {
			Insert(index, new Point(x, y));
		}

		#region Parse
		#region Private
		/// <summary>
		/// Creates a PointCollection instance from the specified string. The syntax comprises one or more points in the coordinate system after applying the current transformation matrix (CTM).
		/// </summary>
		/// <param name="data">The points</param>
		internal static PointCollection Parse(string data) {
			// Null or empty input returns null, not an empty collection.
			if (data == null || data.Length == 0) {
				return null;
			}
			CharBuffer buffer = new CharBuffer();
			List<float> coord = new List<float>();
			foreach (char c in data) {
				if (Char.IsDigit(c) || c == '.') {
					buffer.Add(c);
				} else if (c == '-') {
					if (buffer.Count > 0) {
						coord.Add(Convert.ToSingle(buffer.ToString(), Converter.NumberFormatInfo));
						buffer.Clear();
					}
					buffer.Add(c);
				} else if (buffer.Count > 0) {
					coord.Add(Convert.ToSingle(buffer.ToString(), Converter.NumberFormatInfo));
					buffer.Clear();
				}
			}

			// Flushes the last number when the text ends right after a digit.
			if (buffer.Count > 0) {
				coord.Add(Convert.ToSingle(buffer.ToString(), Converter.NumberFormatInfo));
			}

			PointCollection points = new PointCollection();
			int i = 0;
			// An odd count drops the last number. For example, "1,2,3" gives the single point
			// (1,2).
			int length = (coord.Count / 2) * 2;
			while (i < length) {
				// Evaluated left to right, so the first index is X and the next is Y.
				points.Add(new Point(coord[i++], coord[i++]));
			}
			return points;
		}

		#endregion
		#endregion
	}
}
