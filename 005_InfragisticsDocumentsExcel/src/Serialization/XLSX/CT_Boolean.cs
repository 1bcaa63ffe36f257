/*
 * Reads and writes an OOXML element whose value is a boolean, moving between the XML attributes
 * and a mutable object. Read collects every recognized attribute whatever the context. Write emits
 * only val outside SpreadsheetML, and only c, cp, f, u and v inside it. Write opens the element
 * without closing it, so Save writes any nested x children and then ends the element. An absent
 * val resolves to true, while implicit conversion from a null reference gives false.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX
{
    // http://purl.oclc.org/ooxml/spreadsheetml/main/CT_Boolean

    internal class CT_Boolean : CT_CommonTypeBase, ISupportSetProperty
    {
        #region Members

        /// <summary>
        /// Value ValResolved falls back to when no val was read or set, so an element without val
        /// counts as true.
        /// </summary>
        private const bool DefaultVal = true;

        #endregion // Members

        #region Constructor

        public CT_Boolean(ElementNamespaceContext context)
            : base(context)
        {
            // The x child list starts empty and is filled only through SetProperty.
            this.X = new List<CT_X>();
        }

        #endregion // Constructor

        #region Properties

        #region Public

        /// <summary>
        /// Null means the val attribute was absent; Write still emits the resolved value, so an
        /// element read without val is written back with val true.
        /// </summary>
        public bool? Val { get; set; }

        /// <summary>
        /// Example: an element read with no val attribute has Val null, so this returns true; one
        /// with val set to false returns false.
        /// </summary>
        public bool ValResolved { get { return this.Val == null ? DefaultVal : this.Val.Value; } }

        public List<CT_X> X { get; private set; }

        #endregion // Public

        #region Internal

        /// <summary>
        /// V, U, F, C and Cp are filled by Read and written only in the SML context; when absent
        /// they stay false, false, false, null and 0.
        /// </summary>
        public bool V { get; set; }

        public bool U { get; set; }

        public bool F { get; set; }

        public string C { get; set; }

        public uint Cp { get; set; } = 0;

        #endregion // Internal

        #endregion // Properties

        #region Methods

        #region Static

        #region Read

        /// <summary>
        /// Parses the attributes of the element the read manager is on into a new instance bound to
        /// the given context; this does not read child elements.
        /// </summary>
        internal static CT_Boolean Read(XmlPartManagerBase partManager, ElementNamespaceContext context)
        {
            bool? tempVal;
            bool tempV, tempU, tempF;
            string tempC;
            uint tempCp;
            CT_Boolean.Read(partManager, out tempVal, out tempV, out tempU, out tempF, out tempC, out tempCp);

            CT_Boolean res = new CT_Boolean(context);
            res.Val = tempVal;
            res.V = tempV;
            res.U = tempU;
            res.F = tempF;
            res.C = tempC;
            res.Cp = tempCp;

            return res;
        }

        private static void Read(XmlPartManagerBase partManager, out bool? val, out bool v, out bool u, out bool f, out string c, out uint cp)
        {
            // These defaults apply to any attribute that is not present, and unrecognized
            // attribute names fall through the switch and are ignored.
            val = null;
            v = false;
            u = false;
            f = false;
            c = null;
            cp = 0;
            System.Collections.Generic.List<AttributeValue> attrs = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attr in attrs)
            {
                QualifiedNameInfo nameInfo = attr.AttributeName;
                string name;

                name = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (name)
                {
                    case CommonAttributes.val:
                        // ST_OnOff.ParseBool decides which attribute texts count as true or false.
                        val = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case CommonAttributes.v:
                        v = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case CommonAttributes.u:
                        u = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case CommonAttributes.f:
                        f = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case CommonAttributes.c:
                        c = attr.Value;
                        break;
                    case CommonAttributes.cp:
                        // Parsed strictly with invariant culture, so non-numeric or negative cp
                        // text throws instead of leaving 0.
                        cp = uint.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        #endregion // Read

        #region Write

        internal static void Write(XmlPartManagerBase partManager, string elementName, string nsPrefix, CT_Boolean instance)
        {
            // Passes ValResolved rather than Val, so a missing val is written as true.
            CT_Boolean.Write(partManager, elementName, nsPrefix, instance.Context, instance.C, instance.Cp, instance.F, instance.U, instance.V, instance.ValResolved);
        }

        /// <summary>
        /// Starts the element and writes its attributes but leaves it open; the caller must end it
        /// after writing any children.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string nsPrefix, ElementNamespaceContext context, string c, uint cp, bool f, bool u, bool v, bool val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, nsPrefix);

            string name, value;

            // SpreadsheetML elements carry c, cp, f, u and v instead of val, so the val argument
            // is not used in this branch.
            if (context == ElementNamespaceContext.SML)
            {
                // Only c is left out when null; cp, f, u and v are written even at their defaults,
                // for example cp as "0".
                if (c != null)
                {
                    name = CommonAttributes.c;
                    value = c;
                    partManager.XmlWriteManager.WriteAttribute(name, value);
                }
                
                name = CommonAttributes.cp;
                value = cp.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(name, value);

                name = CommonAttributes.f;
                value = ST_OnOff.ToString(f);
                partManager.XmlWriteManager.WriteAttribute(name, value);

                name = CommonAttributes.u;
                value = ST_OnOff.ToString(u);
                partManager.XmlWriteManager.WriteAttribute(name, value);


                name = CommonAttributes.v;
                value = ST_OnOff.ToString(v);
                partManager.XmlWriteManager.WriteAttribute(name, value);
            }
            else
            {
                // Chart and any other non-SML context write only val.
                name = CommonAttributes.val;
                value = ST_OnOff.ToString(val);
                partManager.XmlWriteManager.WriteAttribute(name, value);
            }
        }

        #endregion // Write

        #endregion // Static

        #region Instance

        #region Public

        #region Save

        /// <summary>
        /// Writes the start tag and attributes, then the x children in the SML context, then closes
        /// this element.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName, string nsPrefix)
        {
            CT_Boolean.Write(partManager, elementName, nsPrefix, this);

            ElementNamespaceContext context = this.Context;

            if (context == ElementNamespaceContext.SML)
            {

                if (this.X.Count > 0)
                {
                    // Each x child is written under a fixed element name and closed before the
                    // next one, in the order SetProperty added them.
                    foreach (CT_X x in this.X)
                    {
                        CT_X.Write(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/v", x.V);

                        writer.WriteEndElement();
                    }
                }
            }

            writer.WriteEndElement();
        }

        #endregion // Save
        #region SetProperty

        /// <summary>
        /// Only SmlX is handled, and it appends the value to X in arrival order; other property ids
        /// are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.SmlX:
                    {
                        this.X.Add(value as CT_X);
                        break;
                    }
            }
        }

        #endregion // SetProperty

        #endregion // Public

        #region True / False

        /// <summary>A new chart-context element with val true (a new instance each time, since elements are mutable).</summary>
        public static CT_Boolean True
        {
            get { return new CT_Boolean(ElementNamespaceContext.Chart) { Val = true }; }
        }

        /// <summary>A new chart-context element with val false.</summary>
        public static CT_Boolean False
        {
            get { return new CT_Boolean(ElementNamespaceContext.Chart) { Val = false }; }
        }

        #endregion // True / False

        #region Operators

        /// <summary>
        /// A null reference converts to false, but an instance without val converts to true through
        /// ValResolved.
        /// </summary>
        public static implicit operator bool(CT_Boolean instance)
        {
            return instance == null ? false : instance.ValResolved;
        }

        public static implicit operator CT_Boolean(bool value)
        {
            // Conversion from bool always makes a Chart-context element, so Write emits val rather
            // than the SML attributes.
            return new CT_Boolean(ElementNamespaceContext.Chart) { Val = value };
        }

        #endregion // Operators

        #region Base class overrides

        #region ToString

        /// <summary>
        /// Shows the type name and the resolved value, so an element without val prints with True.
        /// </summary>
        public override string ToString()
        {
            System.Type type = this.GetType();

            return type == null
                       ? base.ToString()
                       : string.Format("{0} ({1})", type.Name, this.ValResolved);
        }

        #endregion // ToString

        #endregion // Base class overrides

        #endregion // Instance

        #endregion // Methods
    }
}
