using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The custom views of a workbook.
	/// </summary>
	public class CustomViewCollection : IEnumerable<CustomView>
	{
		private readonly Workbook _workbook;
		private readonly List<CustomView> _views = new List<CustomView>();

		internal CustomViewCollection(Workbook workbook)
		{
			_workbook = workbook;
		}

		internal Workbook Workbook
		{
			get { return _workbook; }
		}

		public int Count
		{
			get { return _views.Count; }
		}

		public CustomView this[int index]
		{
			get { return _views[index]; }
		}

		// The view of the id, or null.
		internal CustomView this[Guid id]
		{
			get { return _views.Find(v => v.Id == id); }
		}

		/// <summary>Adds a view of the workbook as it is now.</summary>
		public CustomView Add(string name, bool savePrintOptions, bool saveHiddenRowsAndColumns)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_CustomViewNameEmpty"), "name");

			CustomView view = new CustomView(this, name, savePrintOptions, saveHiddenRowsAndColumns);
			_views.Add(view);
			return view;
		}

		// Adds a view made by a loader.
		internal void Add(CustomView view)
		{
			_views.Add(view);
		}

		public IEnumerator<CustomView> GetEnumerator()
		{
			return _views.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
