/*
 * Used as a band's divider. When Inner is true Band.Measure places it just after the body, and
 * when false after the footer. Process visits the divider, then its children, then calls Exit.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Band
{
	internal class BandDivider : Group, IBandDivider
	{
		private bool _inner;

		public BandDivider(Report report) : base(report)
		{
		}

		public bool Inner
		{
			get { return _inner; }
			set { _inner = value; }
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
			get { return ElementType.BandDivider; }
		}
	}
}
