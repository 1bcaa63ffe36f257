using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_ConnectionSiteList
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_ConnectionSiteList
	{
		#region Private Members
		/// <summary>
		/// Created up front, so Cxn is never null and starts empty.
		/// </summary>
		List<CT_ConnectionSite> _cxn = new List<CT_ConnectionSite>();
		#endregion // Private Members
		#region Public Properties

		/// <summary>
		/// connection site
		/// </summary>
		public List<CT_ConnectionSite> Cxn { get { return this._cxn; } }
		#endregion // Public Properties

	}
}
