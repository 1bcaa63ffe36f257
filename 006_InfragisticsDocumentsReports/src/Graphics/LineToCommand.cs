/*
 * Stores the end point of a straight segment that starts at the path's current point. Playback
 * draws to (X, Y), which then becomes the current point.
 */
using System;

namespace Infragistics.Documents.Reports.Graphics
{
   internal class LineToCommand : IPathCommand
   {
      private float _x;
      private float _y;

      public LineToCommand(float x, float y)
      {
         _x = x;
         _y = y;
      }

      #region IPathCommand Members

      public CommandType Type
      {
         get { return CommandType.LineTo; }
      }

      public float X
      {
         get { return _x; }
      }

      public float Y
      {
         get { return _y; }
      }

      /// <summary>
      /// Copies both coordinates for Path.Clone.
      /// </summary>
      public IPathCommand Clone()
      {
         return new LineToCommand(_x, _y);
      }

      #endregion
   }
}
