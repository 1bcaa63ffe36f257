using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The shapes of a worksheet, a chartsheet or a shape group.
	/// </summary>
	public class WorksheetShapeCollection : ICollection<WorksheetShape>
	{
		#region Member Variables

		private readonly IWorksheetShapeOwner _owner;
		private readonly List<WorksheetShape> _shapes = new List<WorksheetShape>();

		#endregion // Member Variables

		#region Constructor

		internal WorksheetShapeCollection(IWorksheetShapeOwner owner)
		{
			this._owner = owner;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Adds <paramref name="shape"/> to the collection; it must not belong to another collection.
		/// </summary>
		public void Add(WorksheetShape shape)
		{
			if (shape == null)
				throw new ArgumentNullException("shape");

			if (shape.Collection != null)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_ShapeAlreadyInCollection"), "shape");

			if (!shape.CanBeAddedToShapesCollection)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_ShapeCannotBeAdded"), "shape");

			shape.Collection = this;
			this._shapes.Add(shape);
			this._owner.OnShapeAdded(shape);
		}

		/// <summary>
		/// Creates a chart of <paramref name="chartType"/>, places it at <paramref name="boundsInTwips"/>
		/// and adds it.
		/// </summary>
		/// <param name="chartType">The type of chart.</param>
		/// <param name="boundsInTwips">The bounds of the chart in twips.</param>
		/// <param name="initializeChart">Called to set up the chart before it is added, or null.</param>
		public WorksheetChart AddChart(ChartType chartType, Rectangle boundsInTwips, Action<WorksheetChart> initializeChart)
		{
			Sheet sheet = this.Sheet;
			WorksheetChart chart = new WorksheetChart();

			chart.BeginInitialize(sheet);
			try
			{
				chart.ChartType = chartType;
				chart.InitializeDefaultValues();

				if (initializeChart != null)
					initializeChart(chart);
			}
			finally
			{
				chart.EndInitialize();
			}

			Worksheet worksheet = sheet as Worksheet;
			if (worksheet != null)
				chart.SetBoundsInTwips(worksheet, boundsInTwips);

			this.Add(chart);
			return chart;
		}

		/// <summary>
		/// Creates a chart of <paramref name="chartType"/> anchored from a point of one cell to a
		/// point of another (positions in percent of the cells) and adds it.
		/// </summary>
		public WorksheetChart AddChart(ChartType chartType, WorksheetCell topLeftCell, PointF topLeftCellPosition, WorksheetCell bottomRightCell, PointF bottomRightCellPosition)
		{
			WorksheetChart chart = this.AddChart(chartType, Rectangle.Empty, null);
			chart.TopLeftCornerCell = topLeftCell;
			chart.TopLeftCornerPosition = topLeftCellPosition;
			chart.BottomRightCornerCell = bottomRightCell;
			chart.BottomRightCornerPosition = bottomRightCellPosition;
			return chart;
		}

		/// <summary>
		/// Calls <paramref name="callback"/> for every shape, the shapes inside groups included.
		/// </summary>
		internal void EnumerateShapes(Action<WorksheetShape> callback)
		{
			foreach (WorksheetShape shape in this._shapes.ToArray())
			{
				callback(shape);

				WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;
				if (group != null && !(group is WorksheetChart))
					group.Shapes.EnumerateShapes(callback);
			}
		}

		/// <summary>
		/// Removes <paramref name="shape"/>; returns whether it was in the collection.
		/// </summary>
		public bool Remove(WorksheetShape shape)
		{
			if (shape == null || !this._shapes.Remove(shape))
				return false;

			shape.Collection = null;
			this._owner.OnShapeRemoved(shape);
			return true;
		}

		/// <summary>
		/// Removes the shapes that were loaded without a place on the sheet. On a sheet without
		/// cells (a chartsheet) the shapes are placed by their bounds, and none is removed.
		/// </summary>
		internal void RemoveInvalidShapes()
		{
			foreach (WorksheetShape shape in this._shapes.ToArray())
			{
				if (this.Sheet is Worksheet && (!shape.TopLeftCornerCellInternal.IsValid || !shape.BottomRightCornerCellInternal.IsValid))
					this.Remove(shape);
			}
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

		#endregion // Methods

		#region Properties

		/// <summary>The number of shapes.</summary>
		/// <summary>Removes all the shapes.</summary>
		public void Clear()
		{
			for (int i = this.Count - 1; i >= 0; i--)
				this.Remove(this[i]);
		}

		/// <summary>Whether the shape is in the collection.</summary>
		public bool Contains(WorksheetShape shape)
		{
			foreach (WorksheetShape item in this)
			{
				if (item == shape)
					return true;
			}
			return false;
		}

		/// <summary>Copies the shapes to the array.</summary>
		public void CopyTo(WorksheetShape[] array, int arrayIndex)
		{
			if (array == null)
				throw new ArgumentNullException("array");

			foreach (WorksheetShape item in this)
				array[arrayIndex++] = item;
		}

		bool ICollection<WorksheetShape>.IsReadOnly
		{
			get { return false; }
		}

		public int Count
		{
			get { return this._shapes.Count; }
		}

		/// <summary>The shape at <paramref name="index"/>.</summary>
		public WorksheetShape this[int index]
		{
			get { return this._shapes[index]; }
		}

		internal IWorksheetShapeOwner Owner
		{
			get { return this._owner; }
		}

		/// <summary>
		/// The sheet the shapes are on.
		/// </summary>
		internal Sheet Sheet
		{
			get
			{
				Sheet sheet = this._owner as Sheet;
				if (sheet != null)
					return sheet;

				WorksheetShape groupShape = this._owner as WorksheetShape;
				return groupShape == null ? null : groupShape.Sheet;
			}
		}

		#endregion // Properties
	}
}
