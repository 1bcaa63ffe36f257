/*
 * Keyword that carries an integer Value; the two-argument constructor chains through with 0 as the
 * default.
 */
namespace Infragistics.Documents.Reports.RTF
{
	public class ValueKeyword : Keyword
	{
		private int _value;


		public ValueKeyword( byte symbol, Target target )
			: this( symbol, target, 0 )
		{ }


		public ValueKeyword( byte symbol, Target target, int value )
			: base( symbol, target )
		{
			_value = value;
		}


		public int Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
