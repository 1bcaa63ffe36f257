using System;
using System.Collections.Generic;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Base for the shapes of a worksheet: pictures, charts, comments, groups and the predefined shapes.
	/// </summary>
	public abstract class WorksheetShape
	{
		#region Constructors

		internal WorksheetShape()
			: this(true)
		{
		}

		internal WorksheetShape(bool initializeDefaults)
		{
			if (initializeDefaults)
				this.InitializeDefaults();
		}

		internal WorksheetShape(WorksheetShape shape)
		{
		}

		#endregion // Constructors

		#region Abstract and Virtual Members

		internal abstract TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg));

		/// <summary>The shape type in the .xls drawing format, or null when it has none.</summary>
		internal abstract ShapeType? Type2003 { get; }

		/// <summary>The preset geometry in the .xlsx drawing format, or null when it has none.</summary>
		internal abstract ST_ShapeType? Type2007 { get; }

		internal virtual bool CanBeAddedToShapesCollection
		{
			get { return true; }
		}

		internal virtual bool HasFillAndOutlineInitially
		{
			get { return true; }
		}

		internal virtual bool IsConnector
		{
			get { return false; }
		}

		/// <summary>
		/// Discards data loaded from a file that the object model does not understand.
		/// </summary>
		public virtual void ClearUnknownData()
		{
		}

		internal virtual void InitializeDefaults()
		{
		}

		internal virtual void VerifyOrientationChange()
		{
		}

		#endregion // Abstract and Virtual Members
	}
}
