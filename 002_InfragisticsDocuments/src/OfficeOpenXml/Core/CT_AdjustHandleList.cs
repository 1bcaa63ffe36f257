/*
 * Owns one list of adjust handles, which callers fill through the Handles getter.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_AdjustHandleList
	{
		List<IAdjustHandle> _handles = new List<IAdjustHandle>();
		public List<IAdjustHandle> Handles { get { return this._handles; } }
	}
}
