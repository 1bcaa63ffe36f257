/*
 * A text body: optional BodyProperties and LstStyle plus an ordered paragraph list. P is created
 * with the object and has no setter, so it is never null and paragraphs are added to it in place.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_TextBody
	{
		#region Member Variables
		
		private List<CT_TextParagraph> _p = new List<CT_TextParagraph>();
		
		#endregion //Member Variables

		#region Public Properties
		
		public CT_TextBodyProperties BodyProperties { get; set; }

		public CT_TextListStyle LstStyle { get; set; }

		public List<CT_TextParagraph> P { get { return _p; } }

		#endregion //Public Properties
	}
}
