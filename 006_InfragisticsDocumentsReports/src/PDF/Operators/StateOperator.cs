/*
 * Writes graphics-state operators into the buffered content while active: q and Q to save and
 * restore, cm with six matrix values, and gs to apply a named ExtGState resource. Calls made while
 * inactive are dropped, and nothing here counts Save and Restore calls, so callers must pair them.
 */
namespace Infragistics.Documents.Reports.PDF.Operators
{
	using System;

    internal class StateOperator : Operator
	{
		public void Apply(ExtGState state)
		{
			if (state == null)
			{
                throw new ArgumentNullException("state");
			}

			if (_active)
			{
                _writer.Write("/");
                _writer.Write(state.ResourceName);
                _writer.Write(" gs ");
                _writer.Write((byte)'\n');

				_empty = false;
			}
		}

		public void Restore()
		{
			// Each of Restore and Save writes its operator on its own line, and each marks the
			// buffer as non-empty so FlushWrite emits it.
			if (_active)
			{
                _writer.Write("Q ");
                _writer.Write((byte)'\n');

				_empty = false;
			}
		}

		public void Save()
		{
			if (_active)
			{
                _writer.Write("q ");
                _writer.Write((byte)'\n');

				_empty = false;
			}
		}

		public void Transform(Graphics.Matrix matrix)
		{
			if (matrix == null)
			{
                throw new ArgumentNullException("matrix");
			}

			// The operands are M11, M12, M21, M22, OffsetX and OffsetY; cm concatenates this
			// matrix with the current one rather than replacing it. For example, a pure
			// translation by (50, 0) writes 1 0 0 1 50 0 cm.
			if (_active)
			{
                _writer.Write(matrix.M11);
                _writer.Write(" ");
                _writer.Write(matrix.M12);
                _writer.Write(" ");
                _writer.Write(matrix.M21);
                _writer.Write(" ");
                _writer.Write(matrix.M22);
                _writer.Write(" ");
                _writer.Write(matrix.OffsetX);
                _writer.Write(" ");
                _writer.Write(matrix.OffsetY);
                _writer.Write(" cm ");
                _writer.Write((byte)'\n');

				_empty = false;
			}
		}
	}
}
