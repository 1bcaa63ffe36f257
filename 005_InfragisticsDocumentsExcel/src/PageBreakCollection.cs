using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The page breaks of one direction of a worksheet, ordered by position.
	/// </summary>
	public abstract class PageBreakCollection<T> : IEnumerable<T> where T : PageBreak
	{
		private readonly List<T> _breaks = new List<T>();

		internal PageBreakCollection()
		{
		}

		public int Count
		{
			get { return _breaks.Count; }
		}

		public T this[int index]
		{
			get { return _breaks[index]; }
		}

		/// <summary>Adds the break; one at the same position is replaced.</summary>
		public void Add(T pageBreak)
		{
			if (pageBreak == null)
				throw new ArgumentNullException("pageBreak");

			int index = _breaks.FindIndex(b => b.Id == pageBreak.Id && b.PrintArea == pageBreak.PrintArea);
			if (index >= 0)
			{
				_breaks[index] = pageBreak;
				return;
			}

			index = _breaks.FindIndex(b => b.Id > pageBreak.Id);
			if (index < 0)
				_breaks.Add(pageBreak);
			else
				_breaks.Insert(index, pageBreak);
		}

		public void Clear()
		{
			_breaks.Clear();
		}

		internal int GetManualBreakCount()
		{
			return _breaks.FindAll(b => b.ManuallyCreated).Count;
		}

		internal void ForEach(Action<T> action)
		{
			_breaks.ForEach(action);
		}

		internal void InitializeFrom(PageBreakCollection<T> source)
		{
			_breaks.Clear();
			_breaks.AddRange(source._breaks);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _breaks.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	/// <summary>
	/// The breaks before rows of a worksheet.
	/// </summary>
	public sealed class HorizontalPageBreakCollection : PageBreakCollection<HorizontalPageBreak>
	{
		internal HorizontalPageBreakCollection()
		{
		}
	}

	/// <summary>
	/// The breaks before columns of a worksheet.
	/// </summary>
	public sealed class VerticalPageBreakCollection : PageBreakCollection<VerticalPageBreak>
	{
		internal VerticalPageBreakCollection()
		{
		}
	}
}
