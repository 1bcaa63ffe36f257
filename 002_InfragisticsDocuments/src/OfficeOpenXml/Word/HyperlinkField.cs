/*
 * Represents a HYPERLINK field. The target given at construction is written as the first argument,
 * followed by optional switches for a location in the document, image-map coordinates, opening in
 * a new window, a tooltip and a target frame. ApplyFieldSpecificSwitch maps switch letters back
 * onto these properties. FieldInstructions writes them in a fixed order and ends with the base
 * formatting switches.
 */
using System;
using System.Text;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
    internal class HyperlinkField : Field
    {
        private const string DocLocationSwitch = "l";
        private const string AppendCoordinatesForServerSideImageMapSwitch = "m";
        private const string OpenInNewWindowSwitch = "n";
        private const string ScreenTipSwitch = "o";
        private const string TargetFrameSwitch = "t";

        /// <summary>
        /// Set only in the constructor; it may be null or empty, in which case FieldInstructions
        /// writes a quoted space in its place.
        /// </summary>
        public readonly string Uri;

        public bool AppendCoordinatesForServerSideImageMap { get; set; }

        public string DocLocation { get; set; }

        public bool OpenInNewWindow { get; set; }

        public string ScreenTip { get; set; }

        public string TargetFrame { get; set; }

        public HyperlinkField(string uri)
        {
            this.Uri = uri;
        }

        /// <summary>
        /// The flag switches m and n ignore their argument and can only turn on, while the value
        /// switches store the argument as is, including null. Any other letter goes to the base,
        /// which ignores it.
        /// </summary>
        public override void ApplyFieldSpecificSwitch(string switchType, string argument)
        {
            switch (switchType)
            {
                case DocLocationSwitch: this.DocLocation = argument; break;
                case AppendCoordinatesForServerSideImageMapSwitch: this.AppendCoordinatesForServerSideImageMap = true; break;
                case OpenInNewWindowSwitch: this.OpenInNewWindow = true; break;
                case ScreenTipSwitch: this.ScreenTip = argument; break;
                case TargetFrameSwitch: this.TargetFrame = argument; break;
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

                // A null or empty URI becomes a single space, which AppendArgumentString quotes,
                // so the output is HYPERLINK " " rather than lacking its argument.
                string destination = string.IsNullOrEmpty(this.Uri)
                    ? " "
                    : this.Uri;

                AppendArgumentString(value, destination);

                // Value switches are written only when non-null; an empty string still yields the
                // switch followed by two quote marks.
                if (this.DocLocation != null)
                    AppendFieldSpecificSwitch(value, DocLocationSwitch, this.DocLocation);

                if (this.AppendCoordinatesForServerSideImageMap)
                    AppendFieldSpecificSwitch(value, AppendCoordinatesForServerSideImageMapSwitch);

                if (this.OpenInNewWindow)
                    AppendFieldSpecificSwitch(value, OpenInNewWindowSwitch);

                if (this.ScreenTip != null)
                    AppendFieldSpecificSwitch(value, ScreenTipSwitch, this.ScreenTip);

                if (this.TargetFrame != null)
                    AppendFieldSpecificSwitch(value, TargetFrameSwitch, this.TargetFrame);

                AppendFormattingSwitches(value);

                return value.ToString();
            }
        }

        public override FieldType Type
        {
            get { return FieldType.HYPERLINK; }
        }
    }
}
