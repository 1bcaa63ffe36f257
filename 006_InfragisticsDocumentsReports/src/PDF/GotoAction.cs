/*
 * Writes a PDF GoTo action, which moves the viewer to a fixed destination inside the document. The
 * destination is required at construction and written as the action's D entry.
 */
using System;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
    internal class GotoAction : Action
    {
        #region Member Variables
        private Destination _destination;
        #endregion //Member Variables

        #region Constructor
        public GotoAction(Destination destination)
        {
            // Rejecting null here means Write never emits an action without a target.
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            _destination = destination;
        }
        #endregion //Constructor

        #region Base Class Overrides

        #region Write
        public override void Write(Writer writer)
        {
            // write cross-reference table
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)10);

            Dictionary dict = new Dictionary();
            dict.WrapBound = 1;

            dict.Add(new Name("Type"), new Name("Action"));
            // S names the action type, and D holds the destination object, which carries the page
            // and position.
            dict.Add(new Name("S"), new Name("GoTo"));
            dict.Add(new Name("D"), _destination);

            dict.Write(writer);

            writer.Write((byte)10);

            writer.Write("endobj");
            writer.Write((byte)10);
        }
        #endregion //Write

        #endregion //Base Class Overrides
    }
}
