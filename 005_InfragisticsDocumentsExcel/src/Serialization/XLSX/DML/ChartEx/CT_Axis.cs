/*
 * Holds one chart axis in the cx namespace: a numeric id, an optional hidden flag, and child parts
 * such as scaling, title, units, gridlines, tick marks, tick labels, number format, shape and text
 * properties and extensions. The static Read takes only the id and hidden attributes from the
 * reader's current element and returns them as out values. The static Write emits those same two
 * attributes on a newly started element. Child parts reach an instance by a separate route: they
 * are attached one at a time through SetProperty, keyed by ElementPropertyIds.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_Axis : ISupportSetProperty
    {
        #region Members

        /// <summary>
        /// Plain bool counterpart for an unset Hidden. Hidden itself stays null when the attribute
        /// is missing, so code that needs a definite answer can fall back to this value.
        /// </summary>
        internal const bool DefaultHidden = false;

        private object itemField;

        private CT_AxisTitle titleField;

        private CT_AxisUnits unitsField;

        private CT_Gridlines majorGridlinesField;

        private CT_Gridlines minorGridlinesField;

        private CT_TickMarks majorTickMarksField;

        private CT_TickMarks minorTickMarksField;

        private CT_TickLabels tickLabelsField;

        private CT_NumberFormat numFmtField;

        /// <summary>
        /// Has no null state, so an element without an id attribute reads as 0.
        /// </summary>
        private uint idField;

        /// <summary>
        /// Null means the hidden attribute was absent; Write then leaves the attribute out instead
        /// of emitting a default.
        /// </summary>
        private bool? hiddenField;
        #endregion //Members

        public CT_Axis()
        {
            // The list is created up front because SetProperty appends to it without a null check.
            this.ExtLst = new List<CT_Extension>();
        }

        #region Public Properties


        public CT_CategoryAxisScaling CatScaling
        {
            get;
            set;
        }

        public CT_ValueAxisScaling ValScaling
        {
            get;
            set;
        }

        public CT_AxisTitle Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }



        public CT_AxisUnits Units
        {
            get
            {
                return this.unitsField;
            }
            set
            {
                this.unitsField = value;
            }
        }




        public CT_Gridlines MajorGridlines
        {
            get
            {
                return this.majorGridlinesField;
            }
            set
            {
                this.majorGridlinesField = value;
            }
        }



        public CT_Gridlines MinorGridlines
        {
            get
            {
                return this.minorGridlinesField;
            }
            set
            {
                this.minorGridlinesField = value;
            }
        }



        public CT_TickMarks MajorTickMarks
        {
            get
            {
                return this.majorTickMarksField;
            }
            set
            {
                this.majorTickMarksField = value;
            }
        }



        public CT_TickMarks MinorTickMarks
        {
            get
            {
                return this.minorTickMarksField;
            }
            set
            {
                this.minorTickMarksField = value;
            }
        }



        public CT_TickLabels TickLabels
        {
            get
            {
                return this.tickLabelsField;
            }
            set
            {
                this.tickLabelsField = value;
            }
        }



        public CT_NumberFormat NumFmt
        {
            get
            {
                return this.numFmtField;
            }
            set
            {
                this.numFmtField = value;
            }
        }

        public CT_ShapeProperties_DML SpPr
        {
            get;
            set;
        }

        public CT_TextBody_DML TxPr
        {
            get;
            set;
        }


        /// <summary>
        /// The private setter keeps the list instance fixed. Entries are only ever added, so
        /// repeated extension elements pile up in the order they arrive.
        /// </summary>
        public List<CT_Extension> ExtLst
        {
            get;private set;
        }






        public uint Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }



        public bool? Hidden
        {
            get
            {
                return this.hiddenField;
            }
            set
            {
                this.hiddenField = value;
            }
        }






        #endregion //Public Properties

        #region Methods

        #region Static

        #region Read_Element
        /// <summary>
        /// Walks every attribute of the current element, matched by strict qualified name, and
        /// keeps only id and hidden; it skips all others. The outputs start as 0 and null, so a
        /// missing attribute leaves them at those values. A repeated attribute keeps the last value
        /// seen.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager,out uint id, out bool? hidden)
        {



            id = default(uint); hidden = default(bool?); foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {

                var attrName = attr.AttributeName;
                var name = attrName.GetStrictQualifiedName(partManager.DocumentManager);





                switch (name)
                {









                    case "id":





                        // The invariant culture makes parsing independent of the machine locale.
                        // uint.Parse throws on text that is not a whole number in range, for
                        // example "-1" or "4294967296".
                        id = uint.Parse(attr.Value, CultureInfo.InvariantCulture);





                        break;




                    case "hidden":





                        // Conversion from text is delegated to ST_OnOff.ParseBool, the counterpart
                        // of the ST_OnOff.ToString call used in Write.
                        hidden = ST_OnOff.ParseBool(attr.Value);





                        break;




                }
            }
        }
        #endregion //Read_Element
        #region Write
        /// <summary>
        /// Starts elementName under the cx prefix and writes hidden before id. Hidden is written
        /// only when it has a value, but id is always written, so an axis with id 0 still gets
        /// id="0". The element is not closed here; ending it is left to the caller. The parameter
        /// order is the reverse of Read's out order, but the types differ, so a swapped call does
        /// not compile.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, bool? hidden, uint id)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");





            string value; string attrName; if (hidden.HasValue)
            {
                attrName = "hidden"; value = ST_OnOff.ToString(hidden.Value); partManager.XmlWriteManager.WriteAttribute(attrName, value);
            }; attrName = "id"; value = id.ToString(CultureInfo.InvariantCulture); partManager.XmlWriteManager.WriteAttribute(attrName, value);

        }





        #endregion //Write


        #endregion //Static

        #region Instance
        /// <summary>
        /// Routes one child object to its slot by propId and ignores unknown ids. Because of the as
        /// casts, a value of the wrong type stores null instead of throwing. Setting a
        /// single-valued slot twice keeps the last value.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {




                case ElementPropertyIds.CatScaling:








                    this.CatScaling = value as CT_CategoryAxisScaling;




                    break;

                case ElementPropertyIds.ValScaling:








                    this.ValScaling = value as CT_ValueAxisScaling;




                    break;

                case ElementPropertyIds.Title:








                    this.Title = value as CT_AxisTitle;




                    break;

                case ElementPropertyIds.Units:








                    this.Units = value as CT_AxisUnits;




                    break;

                case ElementPropertyIds.MajorGridlines:








                    this.MajorGridlines = value as CT_Gridlines;




                    break;

                case ElementPropertyIds.MinorGridlines:








                    this.MinorGridlines = value as CT_Gridlines;




                    break;

                case ElementPropertyIds.MajorTickMarks:








                    this.MajorTickMarks = value as CT_TickMarks;




                    break;

                case ElementPropertyIds.MinorTickMarks:








                    this.MinorTickMarks = value as CT_TickMarks;




                    break;

                case ElementPropertyIds.TickLabels:








                    this.TickLabels = value as CT_TickLabels;




                    break;

                case ElementPropertyIds.NumFmt:








                    this.NumFmt = value as CT_NumberFormat;




                    break;

                case ElementPropertyIds.SpPr:








                    this.SpPr = value as CT_ShapeProperties_DML;




                    break;

                case ElementPropertyIds.TxPr:








                    this.TxPr = value as CT_TextBody_DML;




                    break;

                case ElementPropertyIds.ExtLst:








                    // Unlike the other slots this one appends, so each call adds an entry. A value
                    // that is not a CT_Extension adds a null entry.
                    this.ExtLst.Add(value as CT_Extension);




                    break;

            }
        }
        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_Axis, or the subclass name for a derived
        /// instance.
        /// </summary>
        public override string ToString()
        {
            var objType = this.GetType();
            if (objType == null)
                return base.ToString();
            else
                return objType.Name;
        }
        #endregion //ToString
        #endregion //Instance
        #endregion //Methods
    }
}
