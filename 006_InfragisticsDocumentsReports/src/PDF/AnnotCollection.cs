/*
 * Typed list of Annot link annotations, adding nothing to List.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
	internal class AnnotCollection : List<Annot> 
	{
		public AnnotCollection()
			: base()
		{
			// empty
		}
		
	}
}
