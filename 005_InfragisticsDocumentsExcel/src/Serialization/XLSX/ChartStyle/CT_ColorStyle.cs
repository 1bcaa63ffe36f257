/*
 * Models a chart color style: an ordered list of base colors, a list of variations, an optional
 * extension list, a method and an optional numeric id. Read and Write are static helpers that deal
 * only with the element's two attributes, meth and id. Read scans the current element's attributes
 * from the part manager's reader. Write opens an element with the cs prefix and writes whichever
 * of the two attributes are set. The collections are filled by other code or by CreateDefault,
 * which builds a fixed style of six theme accent colors and nine variations.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class CT_ColorStyle
    {
        #region Constructors
        /// <summary>
        /// Colors and Variations are created empty here and have private setters, so they are never
        /// null and other code can only change them in place.
        /// </summary>
        public CT_ColorStyle()
        {
            this.Colors = new List<CT_DMLColorBase>();
            this.Variations = new List<CT_ColorStyleVariation>();
        }
        #endregion

        #region Properties
        public List<CT_DMLColorBase> Colors
        {
            get;
            private set;
        }

        public List<CT_ColorStyleVariation> Variations
        {
            get;
            private set;
        }

        /// <summary>
        /// Optional; left null by the constructor and by CreateDefault.
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst
        {
            get;
            set;
        }

        /// <summary>
        /// Null when not set, in which case Write leaves out the meth attribute.
        /// </summary>
        public ST_ColorStyleMethod Meth
        {
            get;
            set;
        }

        /// <summary>
        /// Null when not set, in which case Write leaves out the id attribute; CreateDefault sets
        /// it to 100.
        /// </summary>
        public uint? Id
        {
            get;
            set;
        }
        #endregion

        #region Methods
        #region Internal Methods
        /// <summary>
        /// Both outputs start as null and stay null when their attribute is absent, so a missing
        /// attribute can be told apart from a present one. Each attribute's strict qualified name
        /// is compared with the plain names in ChartStyleAttributes, and any other attribute is
        /// ignored. If the same name shows up more than once, the last value wins.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_ColorStyleMethod meth, out uint? id)
        {
            meth = null;
            id = null;

            foreach (AttributeValue attribVal in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attribName = attribVal.AttributeName.GetStrictQualifiedName(((PartManagerBase)partManager).DocumentManager);
                switch (attribName)
                {
                    case ChartStyleAttributes.meth:
                        // Text that is not a known method name does not fail here; it is kept as
                        // raw text inside the returned ST_ColorStyleMethod.
                        meth = ST_ColorStyleMethod.Parse(attribVal.Value);
                        break;
                    case ChartStyleAttributes.id:
                        // Invariant culture keeps the result the same whatever the thread's locale
                        // is. Text outside the uint range, such as "-1" or "4294967296", makes
                        // UInt32.Parse throw.
                        id = UInt32.Parse(attribVal.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The id attribute is written before meth. The start element is left open, so anything
        /// written next lands inside it, and an end element still has to be written afterwards.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint? id, ST_ColorStyleMethod meth)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cs");

            string attribVal = null;
            string attribName = null;
            if (id.HasValue)
            {
                attribName = ChartStyleAttributes.id;
                attribVal = id.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
            }

            if (meth != null)
            {
                attribName = ChartStyleAttributes.meth;
                attribVal = meth.ToXLSX();
                partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Builds a new object on each call, so callers may change the result freely. Colors holds
        /// accent1 through accent6 in that order. Variations holds nine entries: the first has no
        /// modifiers, and each of the rest sets lumMod and sometimes lumOff.
        /// </summary>
        public static CT_ColorStyle CreateDefault()
        {
            CT_ColorStyle result = new CT_ColorStyle();

            result.Meth = new ST_ColorStyleMethod() { Value1 = ST_ColorStyleMethodEnum.cycle };
            result.Id = 100;
            result.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent1 });
            result.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent2 });
            result.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent3 });
            result.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent4 });
            result.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent5 });
            result.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent6 });
            // Where a variation sets both values, they add up to 100: 80 and 20, 60 and 40, 70 and
            // 30, 50 and 50.
            CT_ColorStyleVariation variation = null;
            variation = new CT_ColorStyleVariation();
            result.Variations.Add(variation);
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = (ST_Percentage)60d };
            result.Variations.Add(variation);
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = (ST_Percentage)80d };
            variation.Group.LumOff = new CT_Percentage() { Value = (ST_Percentage)20d };
            result.Variations.Add(variation);
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = (ST_Percentage)80d };
            result.Variations.Add(variation);
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = (ST_Percentage)60d };
            variation.Group.LumOff = new CT_Percentage() { Value = (ST_Percentage)40d };
            result.Variations.Add(variation);
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = (ST_Percentage)50d };
            result.Variations.Add(variation);
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = (ST_Percentage)70d };
            variation.Group.LumOff = new CT_Percentage() { Value = (ST_Percentage)30d };
            result.Variations.Add(variation);
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = (ST_Percentage)70d };
            result.Variations.Add(variation);
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = (ST_Percentage)50d };
            variation.Group.LumOff = new CT_Percentage() { Value = (ST_Percentage)50d };
            result.Variations.Add(variation);

            return result;
        }
        #endregion

        #region Overrides
        #region ToString
        /// <summary>
        /// Uses the runtime type, so a subclass instance reports the subclass's name.
        /// </summary>
        public override string ToString()
        {
            Type t = GetType();
            if (t != null)
            {
                return t.Name;
            }
            else
            {
                return base.ToString();
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
