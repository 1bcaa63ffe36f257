/*
 * Eleven independent lock flags for a picture, each a plain bool defaulting to false, so a new
 * instance has every lock off. The set matches CT_ShapeLocking except that this class has NoCrop
 * where that one has NoTextEdit, so code mapping one to the other must handle those two flags
 * separately.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_PictureLocking
	{
		#region NoAdjustHandles

		public bool NoAdjustHandles { get; set; }

		#endregion // NoAdjustHandles

		#region NoChangeArrowheads

		public bool NoChangeArrowheads { get; set; }

		#endregion // NoChangeArrowheads

		#region NoChangeAspect

		public bool NoChangeAspect { get; set; }

		#endregion // NoChangeAspect

		#region NoChangeShapeType

		public bool NoChangeShapeType { get; set; }

		#endregion // NoChangeShapeType

		#region NoCrop

		public bool NoCrop { get; set; }

		#endregion // NoCrop

		#region NoEditPoints

		public bool NoEditPoints { get; set; }

		#endregion // NoEditPoints

		#region NoGrp

		public bool NoGrp { get; set; }

		#endregion // NoGrp

		#region NoMove

		public bool NoMove { get; set; }

		#endregion // NoMove

		#region NoResize

		public bool NoResize { get; set; }

		#endregion // NoResize

		#region NoRot

		public bool NoRot { get; set; }

		#endregion // NoRot

		#region NoSelect

		public bool NoSelect { get; set; }

		#endregion // NoSelect
	}
}
