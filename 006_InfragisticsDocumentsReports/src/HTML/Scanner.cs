/*
 * Base state for the escape scanners that ReadEscape drives. Reset is called before each escape,
 * then Process once per char. Accepted signals a match, Active says whether to keep feeding, and
 * Char holds the replacement.
 */
namespace Infragistics.Documents.Reports.HTML
{
	public class Scanner
	{
		[System.CLSCompliant(false)]
		protected bool _active;

		[System.CLSCompliant(false)]
		protected bool _accepted;

		[System.CLSCompliant(false)]
		protected int _position;

		[System.CLSCompliant(false)]
		protected char _ch;

		public Scanner()
		{
			_active = true;
		}

		public bool Accepted
		{
			get { return _accepted; }
		}

		public bool Active
		{
			get { return _active; }
		}

		public char Char
		{
			get { return _ch; }
		}

		public virtual void Process(char ch)
		{
		}

		public virtual void Reset()
		{
			_active = true;
			_accepted = false;
			_position = 0;
		}
	}
}
