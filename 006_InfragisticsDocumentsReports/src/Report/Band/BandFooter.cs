/*
 * Used as a band's footer. Repeat makes Band.Measure reserve and place it on every piece;
 * otherwise it goes only on the final piece. Process visits the footer, its children, then calls
 * Exit.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Band
{
	internal class BandFooter : Group, IBandFooter
	{
		private bool _repeat;

		public BandFooter(Report report) : base(report)
		{
		}

		public bool Repeat
		{
			get { return _repeat; }
			set { _repeat = value; }
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			foreach (Element element in _content)
			{
				element.Process(visitor);
			}
			visitor.Exit(this);
		}

		public override ElementType Type
		{
			get { return ElementType.BandFooter; }
		}
	}
}
