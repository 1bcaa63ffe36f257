/*
 * Holds a never-null, eagerly created list of CT_Path2D paths with no setter.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Path2DList
	{
		private List<CT_Path2D> _path = new List<CT_Path2D>();

		public List<CT_Path2D> Path { get { return _path; } }
	}
}
