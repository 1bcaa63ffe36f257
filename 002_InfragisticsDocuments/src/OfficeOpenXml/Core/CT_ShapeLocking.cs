/*
 * Eleven independent lock flags for a shape, each a plain bool defaulting to false, so a new
 * instance locks nothing. It shares ten flags with CT_PictureLocking; NoTextEdit exists only here
 * and NoCrop only there. CT_NonVisualDrawingShapeProps refers to an instance through SpLocks,
 * which may be null, so readers of a shape's locks must check for that first.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_ShapeLocking
	{
		#region NoGrp

		public bool NoGrp { get; set; }

		#endregion // NoGrp

		#region NoSelect

		public bool NoSelect { get; set; }

		#endregion // NoSelect

		#region NoRot

		public bool NoRot { get; set; }

		#endregion // NoRot

		#region NoChangeAspect

		public bool NoChangeAspect { get; set; }

		#endregion // NoChangeAspect

		#region NoMove

		public bool NoMove { get; set; }

		#endregion // NoMove

		#region NoResize

		public bool NoResize { get; set; }

		#endregion // NoResize

		#region NoEditPoints

		public bool NoEditPoints { get; set; }

		#endregion // NoEditPoints

		#region NoAdjustHandles

		public bool NoAdjustHandles { get; set; }

		#endregion // NoAdjustHandles

		#region NoChangeArrowheads

		public bool NoChangeArrowheads { get; set; }

		#endregion // NoChangeArrowheads

		#region NoChangeShapeType

		public bool NoChangeShapeType { get; set; }

		#endregion // NoChangeShapeType

		#region NoTextEdit

		public bool NoTextEdit { get; set; }

		#endregion // NoTextEdit
	}
}
