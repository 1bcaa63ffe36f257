using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_GeomGuideList
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_GeomGuideList
	{
		#region Private Members
		/// <summary>
		/// Created up front, so Gd is never null and starts empty.
		/// </summary>
		List<CT_GeomGuide> _gd = new List<CT_GeomGuide>();
		#endregion // Private Members

		/// <summary>
		/// gd
		/// </summary>
		/// <value>List&lt;CT_GeomGuide&gt;</value>
		public List<CT_GeomGuide> Gd { get { return this._gd; } }
	}
}
