/*
 * Holds a DrawingML text field's character properties, paragraph properties and text, which are
 * set by identifier through SetProperty. The static Read and Write handle the element's id and
 * type attributes separately, through output parameters and arguments, without touching the
 * instance. Read walks the attributes of the element the part manager's reader is on. Write opens
 * an element under the "a" prefix and writes those attributes.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
   using Infragistics.Documents.OfficeOpenXml.Core;
   using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
   using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

   /// <summary>
    /// Text field.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This is a text run that has variable text that is described by the attributes within this definition.
    /// </para>
    /// </remarks>
    /// <externalLink>
    /// 	<modelName>CT_TextField</modelName>
    ///     <location>
    ///         <sectionName>DrawingML</sectionName>
    ///         <groupName>Text Properties</groupName>
    ///         <partName>Text</partName>
    ///     </location>
    /// </externalLink>
    internal class CT_TextField
        : ISupportSetProperty
    {
        #region RPr

        /// <remarks/>
        CT_TextCharacterProperties_DML rPrField;

        /// <remarks/>
        public CT_TextCharacterProperties_DML RPr
        {
            get
            {
                return this.rPrField;
            }
            set
            {
                this.rPrField = value;
            }
        }

        #endregion // RPr
        #region PPr

        /// <remarks/>
        CT_TextParagraphProperties_DML pPrField;

        /// <remarks/>
        public CT_TextParagraphProperties_DML PPr
        {
            get
            {
                return this.pPrField;
            }
            set
            {
                this.pPrField = value;
            }
        }

        #endregion // PPr
        #region T

        /// <remarks/>
        string tField;

        /// <remarks/>
        public string T
        {
            get
            {
                return this.tField;
            }
            set
            {
                this.tField = value;
            }
        }

        #endregion // T
        #region Id

        /// <remarks/>
        string idField;

        /// <remarks/>
        public string Id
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

        #endregion // Id
        #region Type

        /// <remarks/>
        string typeField;

        /// <remarks/>
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        #endregion // Type

        #region Read

        /// <summary>
        /// Output order is id then type, the reverse of Write's type-then-id parameters, so
        /// positional arguments must not be carried over between the two unchanged.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string id, out string type)
        {
            // Both outputs start as null, so an absent attribute reads as null. If an attribute
            // repeats, the later value overwrites the earlier one.
            id = null;
            type = null;
            foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeName;
                var attributeQualifiedName = attribute.AttributeName;
                // Each name is resolved through the document manager before matching, and the
                // switch compares that resolved name with the DMLAttributes constants; attributes
                // that match neither case are skipped.
                attributeName = attributeQualifiedName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeName)
                {
                    #region Case 'id' 

                    case DMLAttributes.id:
                        id = attribute.Value;
                        break;

                    #endregion // Case 'id'
                    #region Case 'type'

                    case DMLAttributes.type:
                        type = attribute.Value;
                        break;

                    #endregion // Case 'type'
                }
            }
        }
        #endregion //Read

        #region Write
        /// <summary>
        /// Write CT_TextField    
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string type, string id)
        {
            // The element is opened here and not closed, so the caller must end it, and anything
            // the caller writes before that lands inside it.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attrValue = null;
            string attrName = null;
            // Each attribute is written only when its argument is non-null, type first and then
            // id; for example Write(pm, name, null, "5") emits only id="5".
            if (type != null)
            {
                attrName = DMLAttributes.type;
                attrValue = type;

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if (id != null)
            {
                attrName = DMLAttributes.id;
                attrValue = id;

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
        }

        #endregion //Write

        #region ISupportSetProperty

        /// <summary>
        /// Sets the property for the identifier to a value.
        /// </summary>
        /// <param name="propId"></param>
        /// <param name="value"></param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Only RPr, PPr and T are settable here, and every other identifier falls to the
            // default branch and is ignored. The as casts turn a value of the wrong type into
            // null, which clears the property instead of throwing.
            switch (propId)
            {
                case ElementPropertyIds.RPr:
                    this.RPr = value as CT_TextCharacterProperties_DML;
                    break;

                case ElementPropertyIds.PPr:
                    this.PPr = value as CT_TextParagraphProperties_DML;
                    break;

                case ElementPropertyIds.T:
                    this.T = value as string;
                    break;

                default:
                    break;
            }
        }

        #endregion // ISupportSetProperty

        #region ToString

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // Yields the runtime class name, for example "CT_TextField"; the base fallback applies
            // only if GetType returned null.
            var type = GetType();
            return type == null ? base.ToString() : type.Name;
        }

        #endregion // ToString

    }
}
