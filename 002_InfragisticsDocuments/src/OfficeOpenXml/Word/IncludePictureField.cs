/*
 * Represents an INCLUDEPICTURE field. The picture location is fixed at construction and written as
 * the first argument, with an optional graphics filter switch and a flag that excludes graphics
 * data. The instruction text is rebuilt from the current property values on each read of
 * FieldInstructions.
 */
using System;
using System.Text;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
    internal class IncludePictureField : Field
    {
        private const string GraphicsFilterSwitch = "c";
        private const string ExcludeGraphicsDataSwitch = "d";

        public readonly string PictureLocation;
        
        public string GraphicsFilter { get; set; }

        public bool ExcludeGraphicsData { get; set; }

        public IncludePictureField(string pictureLocation)
        {
            this.PictureLocation = pictureLocation;
        }

        /// <summary>
        /// The d switch is a flag and ignores its argument, and c keeps its argument; anything else
        /// falls through to the base and is ignored.
        /// </summary>
        public override void ApplyFieldSpecificSwitch(string switchType, string argument)
        {
            switch (switchType)
            {
                case GraphicsFilterSwitch: this.GraphicsFilter = argument; break;
                case ExcludeGraphicsDataSwitch: this.ExcludeGraphicsData = true; break;
                default: base.ApplyFieldSpecificSwitch(switchType, argument); break;
            }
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

                // As with hyperlinks, a null or empty location is written as a quoted single
                // space.
                string destination = string.IsNullOrEmpty(this.PictureLocation)
                    ? " "
                    : this.PictureLocation;

                AppendArgumentString(value, destination);

                if (this.GraphicsFilter != null)
                    AppendFieldSpecificSwitch(value, GraphicsFilterSwitch, this.GraphicsFilter);

                // Here the formatting switches come before the d flag, e.g. INCLUDEPICTURE pic \*
                // MERGEFORMAT \d.
                AppendFormattingSwitches(value);

                if (this.ExcludeGraphicsData)
                    AppendFieldSpecificSwitch(value, ExcludeGraphicsDataSwitch);

                return value.ToString();
            }
        }

        public override FieldType Type
        {
            get { return FieldType.INCLUDEPICTURE; }
        }
    }
}
