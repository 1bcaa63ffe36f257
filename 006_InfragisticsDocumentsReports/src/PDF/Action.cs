/*
 * Abstract base for PDF objects that a link annotation refers to as its action.
 */
using System;

namespace Infragistics.Documents.Reports.PDF
{
	internal abstract class Action : Object
	{
		protected Action()
			: base()
		{
			// empty
		}
		
	}
}
