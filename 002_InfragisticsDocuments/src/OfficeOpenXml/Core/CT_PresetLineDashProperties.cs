/*
 * A preset line dash whose Val is nullable, null meaning no value; the explicit Accept, callable
 * only via IEG_LineDashProperties, dispatches to VisitCT_PresetLineDashProperties.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_PresetLineDashProperties : IEG_LineDashProperties
	{
		#region Public Properties

		public ST_PresetLineDashVal? Val { get; set; }

		#endregion //Public Properties

		#region IEG_LineDashProperties Members

		TResult IEG_LineDashProperties.Accept<TArg, TResult>(IEG_LineDashPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_PresetLineDashProperties(this, argument);
		}

		#endregion // IEG_LineDashProperties Members
	}
}
