/*
 * A childless flow element whose visit is one Process and Exit pair; it carries nothing beyond its
 * report and its ElementType.
 */
namespace Infragistics.Documents.Reports.Report.Flow
{
	internal class FlowColumnBreak : Element
	{
		#region Constructor

		public FlowColumnBreak(Report report)
			: base(report)
		{
		}
		#endregion

		#region Processing

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}
		#endregion

		#region Overridings

		public override ElementType Type
		{
			get
			{
				return ElementType.FlowColumnBreak;
			}
		}

		#endregion
	}
}
