/*
 * Adds a Values child to the inherited SML.CT_OleItem type and converts four attributes, name,
 * icon, advise and preferPic, to and from XML. Read fills them from the current element through
 * out parameters and parses the flags with ST_OnOff.ParseBool. Write opens an element under a name
 * the caller gives and writes the values that are not null, formatting the flags with
 * ST_OnOff.ToString.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Common = Infragistics.Documents.Excel.Serialization.Common;
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using SML2009 = Infragistics.Documents.Excel.Serialization.XLSX.SML2009;

    internal class CT_OleItem_SML2009 : SML.CT_OleItem
    {
        /// <summary>
        /// Read does not apply these false defaults, so a flag missing from the XML comes back as
        /// null.
        /// </summary>
        internal const bool DefaultPreferPic = false;
        internal const bool DefaultAdvise = false;
        internal const bool DefaultIcon = false;
        /// <summary>
        /// Read and Write never touch this, because they handle only attributes.
        /// </summary>
        private SML.CT_DdeValues valuesField;
        public CT_OleItem_SML2009()
        {
        }
        public SML.CT_DdeValues Values
        {
            get
            {
                return this.valuesField;
            }
            set
            {
                this.valuesField = value;
            }
        }   
#region Read/Write methods
        /// <summary>
        /// Outputs come back in the order name, icon, advise, preferPic, while Write takes advise,
        /// icon, preferPic, name, so match them by name when round-tripping. Unknown attributes are
        /// skipped, and a repeated one keeps its last value.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string name, out Nullable<bool> icon, out Nullable<bool> advise, out Nullable<bool> preferPic)
        {
            name = default(string);
            icon = default(Nullable<bool>);
            advise = default(Nullable<bool>);
            preferPic = default(Nullable<bool>);
            foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = item.AttributeName;
                switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "name":
                        name = item.Value;
                        break;
                    case "icon":
                        icon = ST_OnOff.ParseBool(item.Value);
                        break;
                    case "advise":
                        advise = ST_OnOff.ParseBool(item.Value);
                        break;
                    case "preferPic":
                        preferPic = ST_OnOff.ParseBool(item.Value);
                        break;
                }
            }
        }
        /// <summary>
        /// Writes attributes in the order advise, icon, preferPic, name and leaves the element open
        /// for the caller to close. A null flag is left out rather than written as false.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<bool> advise, Nullable<bool> icon, Nullable<bool> preferPic, string name)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string attrValue = null;
            string attrName = null;
            if (advise.HasValue)
            {
                attrName = "advise";
                attrValue = ST_OnOff.ToString(advise.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if (icon.HasValue)
            {
                attrName = "icon";
                attrValue = ST_OnOff.ToString(icon.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if (preferPic.HasValue)
            {
                attrName = "preferPic";
                attrValue = ST_OnOff.ToString(preferPic.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            // Only null is skipped, so an empty name is still written.
            if (name != null)
            {
                attrName = "name";
                attrValue = name;
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
        }
#endregion
    }
}
