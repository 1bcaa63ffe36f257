/*
 * Keyword that carries an on/off Active flag; the two-argument constructor chains to the
 * three-argument one with false.
 */
namespace Infragistics.Documents.Reports.RTF
{
	public class ToggleKeyword : Keyword
	{
		private bool _active;


		public ToggleKeyword( byte symbol, Target target )
			: this( symbol, target, false )
		{ }


		public ToggleKeyword( byte symbol, Target target, bool active )
			: base( symbol, target )
		{
			_active = active;
		}
		

		public bool Active
		{
			get { return _active; }
			set { _active = value; }
		}
	}
}
