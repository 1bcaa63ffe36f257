using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Base for shapes that contain other shapes: groups and charts.
	/// </summary>
	public abstract class WorksheetShapeGroupBase : WorksheetShape, IWorksheetShapeOwner
	{
		private WorksheetShapeCollection _shapes;

		internal WorksheetShapeGroupBase()
			: base()
		{
		}

		internal WorksheetShapeGroupBase(bool loading)
			: base(!loading)
		{
		}

		internal WorksheetShapeGroupBase(WorksheetShape shape)
			: base(shape)
		{
		}

		/// <summary>
		/// The shapes in the group.
		/// </summary>
		public WorksheetShapeCollection Shapes
		{
			get
			{
				if (this._shapes == null)
					this._shapes = new WorksheetShapeCollection(this);

				return this._shapes;
			}
		}

		/// <summary>
		/// Called when the group and its shapes have been loaded: the group's bounds become the
		/// bounds around its shapes.
		/// </summary>
		internal void OnLoadComplete()
		{
			Worksheet worksheet = this.Worksheet;

			if (worksheet == null || this._shapes == null || this._shapes.Count == 0)
				return;

			System.Drawing.Rectangle bounds = System.Drawing.Rectangle.Empty;

			foreach (WorksheetShape shape in this._shapes)
			{
				System.Drawing.Rectangle shapeBounds = shape.GetBoundsInTwips();
				bounds = bounds.IsEmpty ? shapeBounds : System.Drawing.Rectangle.Union(bounds, shapeBounds);
			}

			if (!bounds.IsEmpty)
				this.SetBoundsInTwips(worksheet, bounds);
		}

		#region IWorksheetShapeOwner

		bool IWorksheetShapeOwner.AreChildrenTopMost
		{
			get { return false; }
		}

		WorksheetShapeCollection IWorksheetShapeOwner.Shapes
		{
			get { return this.Shapes; }
		}

		void IWorksheetShapeOwner.OnChildShapeBoundsChanged(WorksheetShape childShape, WorksheetCellAddress oldTopLeftCell, WorksheetCellAddress oldBottomRightCell, bool isNotifyOnly)
		{
		}

		void IWorksheetShapeOwner.OnShapeAdded(WorksheetShape shape)
		{
		}

		void IWorksheetShapeOwner.OnShapeRemoved(WorksheetShape shape)
		{
		}

		#endregion // IWorksheetShapeOwner
	}
}
