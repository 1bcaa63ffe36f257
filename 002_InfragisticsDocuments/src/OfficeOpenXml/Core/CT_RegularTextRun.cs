/*
 * A text run holding its text in T and its character formatting in RPr. Accept, reachable only
 * through IEG_TextRun, hands the run to VisitCT_RegularTextRun; CT_TextParagraph keeps such runs
 * in its R list.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_RegularTextRun : IEG_TextRun
	{
		#region Public Properties

		public CT_TextCharacterProperties RPr { get; set; }

		public string T { get; set; }

		#endregion // Public Properties

		#region IEG_TextRun Members

		TResult IEG_TextRun.Accept<TArg, TResult>(IEG_TextRunVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_RegularTextRun(this, argument);
		}

		#endregion // IEG_TextRun Members
	}
}
