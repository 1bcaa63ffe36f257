/*
 * Represents a SHAPE field with no arguments or switches of its own, so its instructions are just
 * the type name followed by any formatting switch, e.g. SHAPE \* MERGEFORMAT.
 */
using System;
using System.Text;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
    internal class ShapeField : Field
    {
        public ShapeField()
            : base()
        {
        }

        public override FieldCategory Category
        {
            get { return FieldCategory.LinksAndReferences; }
        }

        public override string FieldInstructions
        {
            get
            {
                StringBuilder value = new StringBuilder(this.Type.ToString());

                this.AppendFormattingSwitches(value);

                return value.ToString();
            }
        }

        public override FieldType Type
        {
            get { return FieldType.SHAPE; }
        }
    }
}
