using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The shapes of a worksheet or of a shape group.
	/// </summary>
	public class WorksheetShapeCollection : IEnumerable<WorksheetShape>
	{
		private readonly List<WorksheetShape> _shapes = new List<WorksheetShape>();

		/// <summary>The number of shapes.</summary>
		public int Count
		{
			get { return this._shapes.Count; }
		}

		/// <summary>The shape at <paramref name="index"/>.</summary>
		public WorksheetShape this[int index]
		{
			get { return this._shapes[index]; }
		}

		/// <inheritdoc />
		public IEnumerator<WorksheetShape> GetEnumerator()
		{
			return this._shapes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
