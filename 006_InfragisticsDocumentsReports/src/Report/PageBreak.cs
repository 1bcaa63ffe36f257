/*
 * Represents a forced page break in a report. When measured in default mode it asks for a new
 * page, and in any master mode it reports Ok. Visitors see it as an element with no children.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
	internal class PageBreak : Element
	{
		#region Construction

		public PageBreak(Report report)
			: base(report)
		{ }

		#endregion Construction

		public override MeasureResult Measure(Composition composition,
			IGraphics graphics, MeasureMode mode)
		{
			_state = MeasureState.End;

			// Only default-mode measuring requests a page break. The Master, MasterBreak and
			// MasterFlush modes get Ok, so the element adds no break there.
			if (mode == MeasureMode.Default) {
				return MeasureResult.PageBreak;
			}
			
			return MeasureResult.Ok;
		}

		#region Visitation

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		#endregion Visitation

		#region Properties

		public override ElementType Type
		{
			get {
				return ElementType.PageBreak;
			}
		}

		#endregion
	}
}
