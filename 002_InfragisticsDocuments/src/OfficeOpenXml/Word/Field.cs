/*
 * Builds the instruction text of a Word field. A subclass supplies the type name and its
 * arguments, and the shared helpers here write each argument, quoting and escaping it when needed.
 * Switches are written as a space, a backslash and a letter or symbol, followed by an optional
 * argument. ApplyFieldSpecificSwitch and ApplyFormattingSwitch take a switch and its argument and
 * set properties that FieldInstructions later writes back out. The only formatting state kept here
 * is FormattingType, which carries the MERGEFORMAT general switch.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
    internal abstract class Field
    {
        public const string GeneralMergeFormatFormat = "MERGEFORMAT";

        protected Field()
        {
            // Starts with no formatting switch, so AppendFormattingSwitches writes nothing until
            // ApplyFormattingSwitch or the property sets one.
            this.FormattingType = FormattingType.None;
        }

        public override string ToString()
        {
            return this.FieldInstructions;
        }

        protected static void AppendArgumentString(StringBuilder value, string argument)
        {
            // A null argument writes nothing at all, not even the separating space, so optional
            // arguments can be passed straight through.
            if (argument == null)
                return;

            value.Append(' ');
            // An empty argument still writes a space and two quote marks, so the empty value stays
            // present in the text.
            if (argument.Length == 0)
            {
                value.Append("\"\"");
                return;
            }

            // Quotes are needed as soon as any character is not a letter, digit or underscore; for
            // example my_link stays bare, but a URI containing a colon or slash is quoted.
            bool requiresQuotes = false;
            for (int i = 0; i < argument.Length; i++)
            {
                char c = argument[i];
                if (c != '_' && !char.IsLetterOrDigit(c))
                {
                    requiresQuotes = true;
                    break;
                }
            }

            if (!requiresQuotes)
            {
                value.Append(argument);
                return;
            }

            value.Append('"');

            for (int i = 0; i < argument.Length; i++)
            {
                char c = argument[i];
                // Inside quotes a quote mark or backslash gets a backslash in front, so the
                // argument C:\x is written as "C:\\x" with the backslash doubled.
                switch (c)
                {
                    case '"':
                        value.Append("\\\"");
                        continue;
                    case '\\':
                        value.Append("\\\\");
                        continue;
                    default:
                        value.Append(c);
                        break;
                }
            }

            value.Append('"');
        }

        protected static void AppendFieldSpecificSwitch(StringBuilder value, string switchType, string argument = null)
        {
            value.AppendFormat(" \\{0}", switchType);
            AppendArgumentString(value, argument);
        }

        protected static void AppendFormattingSwitch(StringBuilder value, FormattingCategory switchType, string argument)
        {
            value.Append(" \\");

            // DateAndTime maps to @, Numeric to # and General to *; General with MERGEFORMAT
            // therefore gives \* MERGEFORMAT.
            switch (switchType)
            {
                default:
                    return;

                case FormattingCategory.DateAndTime: value.Append('@'); break;
                case FormattingCategory.Numeric: value.Append('#'); break;
                case FormattingCategory.General: value.Append('*'); break;
            }

            AppendArgumentString(value, argument);
        }

        protected void AppendFormattingSwitches(StringBuilder value)
        {
            // Only GeneralMergeFormat produces output, writing \* MERGEFORMAT with no quotes
            // because the word is all letters.
            switch (this.FormattingType)
            {
                case FormattingType.GeneralMergeFormat: AppendFormattingSwitch(value, FormattingCategory.General, GeneralMergeFormatFormat); break;
            }
        }

        /// <summary>
        /// Does nothing here; subclasses override it for their own switch letters and pass every
        /// other letter down to this, so unrecognised switches are dropped.
        /// </summary>
        public virtual void ApplyFieldSpecificSwitch(string switchType, string argument)
        {
        }

        public virtual void ApplyFormattingSwitch(FormattingCategory switchType, string argument)
        {
            // The match is exact and case-sensitive, so a lowercase mergeformat or any other
            // general argument leaves FormattingType unchanged.
            if (switchType == FormattingCategory.General && argument == Field.GeneralMergeFormatFormat)
                this.FormattingType = FormattingType.GeneralMergeFormat;
        }

        public FormattingType FormattingType { get; set; }

        public abstract FieldCategory Category { get; }

        public abstract string FieldInstructions { get; }

        public abstract FieldType Type { get; }
    }
}
