/*
 * Base for the keyword kinds, pairing a byte symbol with a Target. Both are protected fields that
 * subclasses can set directly, and the public properties keep them mutable after construction.
 */
using System;


namespace Infragistics.Documents.Reports.RTF
{
	public class Keyword
	{
		[CLSCompliant(false)]
		protected byte _symbol;
		[CLSCompliant(false)]
		protected Target _target;


		public Keyword( byte symbol, Target target )
		{
			_symbol = symbol;
			_target = target;
		}


		public byte Symbol
		{
			get { return _symbol; }
			set { _symbol = value; }
		}


		public Target Target
		{
			get { return _target; }
			set { _target = value; }
		}
	}
}
