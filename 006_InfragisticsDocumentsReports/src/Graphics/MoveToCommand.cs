/*
 * Sets the current point to (X, Y) without drawing. The first one in an open figure also fixes the
 * start point that a later close path returns to.
 */
using System;

namespace Infragistics.Documents.Reports.Graphics
{
   internal class MoveToCommand : IPathCommand
   {
      private float _x;
      private float _y;

      public MoveToCommand(float x, float y)
      {
         _x = x;
         _y = y;
      }

      #region IPathCommand Members

      public CommandType Type
      {
         get { return CommandType.MoveTo; }
      }

      public float X
      {
         get { return _x; }
      }

      public float Y
      {
         get { return _y; }
      }

      public IPathCommand Clone()
      {
         return new MoveToCommand(_x, _y);
      }

      #endregion
   }
}
