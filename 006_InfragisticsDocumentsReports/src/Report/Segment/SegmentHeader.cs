/*
 * A group used as a segment header. Repeat defaults to true, which makes Segment.Measure re-queue
 * it for every later body. Process visits the header and then its content.
 */
using System;
using Group = Infragistics.Documents.Reports.Report.Group;

namespace Infragistics.Documents.Reports.Report.Segment
{
	internal class SegmentHeader : Group, ISegmentHeader
	{
		private bool _repeat;
		
		public SegmentHeader( Report report ) : base( report )
		{
			_repeat = true;
		}

		public bool Repeat
		{
			get
			{
				return _repeat;
			}
			set
			{
				_repeat = value;
			}
		}

		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			foreach ( Element element in _content )
				element.Process( visitor );
			visitor.Exit( this );
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.SegmentHeader;
			}
		}
	}
}
