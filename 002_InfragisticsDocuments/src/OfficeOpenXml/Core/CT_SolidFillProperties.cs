/*
 * A solid fill whose color is the EG_ColorChoice in Value, usable as both a shape fill and a line
 * fill. Each interface has its own explicit Accept calling VisitCT_SolidFillProperties on its own
 * visitor type, so the interface reference used picks the visitor.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_SolidFillProperties : IEG_FillProperties, IEG_LineFillProperties
	{
		#region Public Properties

		public EG_ColorChoice Value { get; set; }

		#endregion // Public Properties

		#region IEG_FillProperties Members

		TResult IEG_FillProperties.Accept<TArg, TResult>(IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_SolidFillProperties(this, argument);
		}

		TResult IEG_LineFillProperties.Accept<TArg, TResult>(IEG_LineFillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_SolidFillProperties(this, argument);
		}

		#endregion // IEG_FillProperties Members
	}
}
