/*
 * A paragraph: optional PPr properties and an ordered run list R that is created with the object
 * and has no setter, so it is never null; runs are IEG_TextRun values such as CT_RegularTextRun.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_TextParagraph
	{
		#region Member Variables
		
		private List<IEG_TextRun> _r = new List<IEG_TextRun>();
		
		#endregion //Member Variables

		#region Public Properties
		
		public CT_TextParagraphProperties PPr { get; set; }

		public List<IEG_TextRun> R { get { return _r; } }

		#endregion //Public Properties
	}
}
