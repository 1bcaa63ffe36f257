/*
 * Stores one cubic Bezier segment as two control points and an end point. The segment's start is
 * the path's current point. Path.Playback and ToNative pass all three points on, then move the
 * current point to (X3, Y3). GetBounds widens its rectangle with them.
 */
using System;

namespace Infragistics.Documents.Reports.Graphics
{
   internal class CurveToCommand : IPathCommand
   {
      private float _x1;
      private float _y1;
      private float _x2;
      private float _y2;
      private float _x3;
      private float _y3;

      public CurveToCommand(float x1, float y1, float x2, float y2, float x3, float y3)
      {
         _x1 = x1;
         _y1 = y1;
         _x2 = x2;
         _y2 = y2;
         _x3 = x3;
         _y3 = y3;
      }

      #region IPathCommand Members

      public CommandType Type
      {
         get { return CommandType.CurveTo; }
      }

      public float X1
      {
         get { return _x1; }
      }

      public float X2
      {
         get{ return _x2;}
      }

      public float X3
      {
         get{ return _x3;}
      }

      public float Y1
      {
         get{ return _y1;}
      }

      public float Y2
      {
         get{ return _y2;}
      }

      public float Y3
      {
         get{ return _y3;}
      }

      public IPathCommand Clone()
      {
         // Copies all six floats, so Path.Clone gets a separate command with the same values.
         return new CurveToCommand(_x1, _y1, _x2, _y2, _x3, _y3);
      }

      #endregion
   }
}
