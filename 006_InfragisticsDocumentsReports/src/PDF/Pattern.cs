/*
 * Base for PDF pattern resources: holds an index that yields the pattern's resource name and a
 * transform matrix that subclasses write out. The matrix starts as a new Matrix and may be
 * replaced but not set to null.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
namespace Infragistics.Documents.Reports.PDF
{   
    class Pattern : Object
    {
        protected int _index;
        protected Infragistics.Documents.Reports.Graphics.Matrix _matrix;

        public Pattern(int index)
        {
            _index = index;

            _matrix = new Infragistics.Documents.Reports.Graphics.Matrix();
        }

        public Infragistics.Documents.Reports.Graphics.Matrix Matrix
        {
            set
            {
                if (value == null) { throw new ArgumentNullException(); }

                _matrix = value;
            }
        }

        /// <summary>
        /// Name that pages list this pattern under in their resources, e.g. index 3 gives "P3".
        /// </summary>
        public string ResourceName()
        {
            return "P" + _index;
        }
    
    }
}
