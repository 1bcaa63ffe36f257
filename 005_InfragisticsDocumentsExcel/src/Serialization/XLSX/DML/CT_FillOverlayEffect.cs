/*
 * Models a DrawingML fill overlay effect, a blend mode plus a fill chosen from a lazily created
 * fill group, and writes it as an "a"-prefixed element. The static Read takes only the blend
 * attribute from the reader's current element, so the fill reaches the group separately, for
 * example through SetProperty. Save calls the static Write to open the element and write blend,
 * appends each fill child that is set, then closes the element.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using directives

    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


    #endregion


    /// <summary>
    /// Represents an overlay of a fill within the EffectList.
    /// </summary>
    internal class CT_FillOverlayEffect : ISupportSetProperty
    {

        #region Member variables

        /// <summary>
        /// Save writes this unconditionally, so an instance whose Blend was never assigned writes
        /// default(ST_BlendMode) rather than the over that Read assumes.
        /// </summary>
        private ST_BlendMode blendField;

        private EG_FillProperties _group;
        #endregion // Member variables

        #region Constructor

        public CT_FillOverlayEffect() 
		{
            
		}

        #endregion // Constructor

        #region Properties
        
		
		public ST_BlendMode Blend
        {
            get
            {
                return this.blendField;
            }
            set
            {
                this.blendField = value;
            }
        }

        public EG_FillProperties Group
        {
            get
            {
                // Created on first access, so Group never returns null and callers need no null
                // check.
                if (_group == null)
                    _group = new EG_FillProperties();

                return _group;
            }
        } 

        #endregion // Properties

        #region Methods

        #region Static Methods

        #region Read

        internal static void Read(XmlPartManagerBase partManager, out ST_BlendMode blend)
        {
            // Used when no blend attribute is present; other attributes fall through the switch,
            // and a repeated blend would keep its last value.
            blend = ST_BlendMode.over;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "blend":
                        blend = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BlendMode>(av.Value, ST_BlendMode.over);
                        continue;
                }
            }
        } 

        #endregion // Read

        #region Write

        internal static void Write(XmlPartManagerBase partManager, String elementName, ST_BlendMode blend)
        {
            // Opens the element without closing it, so the caller must write the fill children and
            // the end element; Save does both.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            String displayValue = null;
            String attName = null;
            // Write required attribute "blend"
            // Now write out the data
            attName = "blend";
            // blend is required, so unlike the optional attributes in the other effect classes it
            // is written whatever its value.
            displayValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(blend);
            partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
        } 

        #endregion // Write

        #endregion // Static Methods

        #region Instance Methods

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Ids the fill group does not recognise are dropped silently; reading Group also
            // creates the group if needed.
            if (this.Group.HasProperty(propId))
                this.Group.SetProperty(propId, value);
        } 

        #endregion

        #endregion // Instance Methods

        #region Overrides

        public override string ToString()
        {
            // GetType returns the runtime type, so this gives "CT_FillOverlayEffect" or the name
            // of a subclass.
            Type type = this.GetType();

            if (type == null)
                return base.ToString();			

            return type.Name;
        } 

        #endregion // Overrides

        #endregion // Methods
		#region Save

		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, String elementName)
		{
			// Everything written after this call, up to the final WriteEndElement, becomes a child
			// of the element Write opened.
			Write(partManager, elementName, this.Blend);
			{
				// Each non-null fill is written in the fixed order blipFill, gradFill, grpFill,
				// noFill, pattFill, solidFill; when none is set the element holds only the blend
				// attribute.
				CT_BlipFillProperties_DML value = this.Group.BlipFill;
				if ( null != value )
				value.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blipFill");
			}
			{
				CT_GradientFillProperties value = this.Group.GradFill;
				if ( null != value )
				value.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gradFill");
			}
			{
				CT_GroupFillProperties value = this.Group.GrpFill;
				if ( null != value )
				{
					// Group fill and no fill carry no content here, so they are written as empty
					// elements directly instead of through a Save method.
					writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/grpFill", "a"); 
					
					writer.WriteEndElement();
				}
			}
			{
				CT_NoFillProperties value = this.Group.NoFill;
				if ( null != value )
				{
					writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/noFill", "a"); 
					
					writer.WriteEndElement();
				}
			}
			{
				CT_PatternFillProperties value = this.Group.PattFill;
				if ( null != value )
				value.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pattFill");
			}
			{
				var value = this.Group.SolidFill;
				if ( null != value )
				value.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/solidFill");
			}
			// Closes the element opened by Write; without it, whatever the caller writes next
			// would nest inside it.
			writer.WriteEndElement();
		}
		#endregion
	}
}
