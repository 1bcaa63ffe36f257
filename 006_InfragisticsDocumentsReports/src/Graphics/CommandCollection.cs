/*
 * Holds a Path's commands in the order they were appended and replayed.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Graphics
{
   internal class CommandCollection : List<IPathCommand>
   {
   }
}
