/*
 * A plain list of elements with no members beyond those of List<Element>.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report {
	internal class ElementCollection : List<Element> {

		#region Constructor

		public

		ElementCollection ()

		{
		}

		#endregion // Constructor
	}
}
