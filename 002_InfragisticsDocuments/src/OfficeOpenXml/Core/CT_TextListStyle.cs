/*
 * A text list style with a DefPPr slot, nine numbered level slots from Lvl1pPr to Lvl9pPr, and an
 * untyped ExtLst. Besides the typed setters, it implements ISupportSetProperty so generic code can
 * assign a slot by ElementPropertyIds key through SetProperty, which picks the property from the
 * key and stores the value there without touching any other slot.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    internal class CT_TextListStyle : ISupportSetProperty
	{
		#region Public Properties

        public CT_TextParagraphProperties DefPPr { get; set; }

        public CT_TextParagraphProperties Lvl1pPr { get; set; }

        public CT_TextParagraphProperties Lvl2pPr { get; set; }

        public CT_TextParagraphProperties Lvl3pPr { get; set; }

        public CT_TextParagraphProperties Lvl4pPr { get; set; }

        public CT_TextParagraphProperties Lvl5pPr { get; set; }

        public CT_TextParagraphProperties Lvl6pPr { get; set; }

        public CT_TextParagraphProperties Lvl7pPr { get; set; }

        public CT_TextParagraphProperties Lvl8pPr { get; set; }

        public CT_TextParagraphProperties Lvl9pPr { get; set; }

        public Object ExtLst { get; set; }

        /// <summary>
        /// Each of the eleven handled keys maps to exactly one property; any other key falls
        /// through the switch with no effect, so an unexpected id leaves the object unchanged and
        /// raises no error.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, Object value)
        {
            switch(propId)
            {
                case ElementPropertyIds.DefPPr:
                    // The as cast means a value of the wrong type, or null, stores null and clears
                    // the slot instead of throwing; passing a string here, for example, sets
                    // DefPPr to null.
                    this.DefPPr = value as CT_TextParagraphProperties;
                    break;

                case ElementPropertyIds.Lvl1pPr:
                    this.Lvl1pPr = value as CT_TextParagraphProperties;
                    break;

                case ElementPropertyIds.Lvl2pPr:
                    this.Lvl2pPr = value as CT_TextParagraphProperties;
                    break;

                case ElementPropertyIds.Lvl3pPr:
                    this.Lvl3pPr = value as CT_TextParagraphProperties;
                    break;

                case ElementPropertyIds.Lvl4pPr:
                    this.Lvl4pPr = value as CT_TextParagraphProperties;
                    break;

                case ElementPropertyIds.Lvl5pPr:
                    this.Lvl5pPr = value as CT_TextParagraphProperties;
                    break;

                case ElementPropertyIds.Lvl6pPr:
                    this.Lvl6pPr = value as CT_TextParagraphProperties;
                    break;

                case ElementPropertyIds.Lvl7pPr:
                    this.Lvl7pPr = value as CT_TextParagraphProperties;
                    break;

                case ElementPropertyIds.Lvl8pPr:
                    this.Lvl8pPr = value as CT_TextParagraphProperties;
                    break;

                case ElementPropertyIds.Lvl9pPr:
                    this.Lvl9pPr = value as CT_TextParagraphProperties;
                    break;

                case ElementPropertyIds.ExtLst:
                    // ExtLst takes any object as is, with no type check, unlike the paragraph
                    // slots.
                    this.ExtLst = value;
                    break;

            }
        }

        #endregion //Public Properties
    }
}
