/*
 * Marks the end of a subpath. If a figure is open, Path playback draws a line back to its start
 * point and closes it.
 */
using System;

namespace Infragistics.Documents.Reports.Graphics
{
   internal class ClosePathCommand : IPathCommand
   {
      #region IPathCommand Members

      public CommandType Type
      {
         get { return CommandType.ClosePath; }
      }

      public IPathCommand Clone()
      {
         return new ClosePathCommand();
      }

      #endregion
   }
}
