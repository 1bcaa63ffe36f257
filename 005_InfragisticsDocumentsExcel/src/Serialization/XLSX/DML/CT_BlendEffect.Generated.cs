/*
 * Maps the DrawingML blend effect element, which has an effect container child and a required
 * blend mode attribute. Read scans the current element's attributes into an out value. Write opens
 * the element with the a prefix and writes the attribute, then leaves the element open so the
 * caller can add children and close it. SetProperty is how a parsed child container reaches Cont.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	
	using Infragistics.Documents.OfficeOpenXml.Core;
	
    
	///<summary>
	///Blend Effect
	///</summary>
	internal class CT_BlendEffect: ISupportSetProperty
	{
		#region Constructors
		
		///<summary>
		///Construct a new CT_BlendEffect
		///</summary>
		public CT_BlendEffect()
		{
		}
		#endregion Constructors
		
		#region Public Methods and Properties
		
		///<summary>
		///Gets/sets the current value of the Cont member
		///</summary>
		public CT_EffectContainer Cont
		{
			get
			{
				return this.contField;
			}
		
			set
			{
				this.contField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the Blend ( attribute ) member
		///</summary>
		///<seealso cref="ST_BlendMode"/>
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
		#region Read/Write Methods
		internal static void Read ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out ST_BlendMode blend
		)
		{
			// Starts at over, so an element with no blend attribute still yields a mode: a bare
			// blend element reads as over, not as null.
			blend = ST_BlendMode.over;
			foreach ( Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo name = attribute.AttributeName;
				// Attributes whose resolved name is not blend fall through the switch and are
				// never read.
				string localName = name.GetStrictQualifiedName( partManager.DocumentManager );
	switch (localName)
				{
					case "blend":
                        // over is passed as the default argument of the enum parse.
                        blend = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BlendMode>(attribute.Value, ST_BlendMode.over);
						break;
				}
			}
		}
			
		internal static void Write ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName, 
			ST_BlendMode blend
		)
		{
	        
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
	string s = null;
	string name = null;
	name = "blend";
	// Blend is not nullable, so this attribute is written on every call, even when it holds over.
	s = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_BlendMode>(blend);
	partManager.XmlWriteManager.WriteAttribute(name, s);
		}
		#endregion // Read/Write Methods

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Only the container id is handled and any other id is ignored. A value that is
                // not a CT_EffectContainer sets Cont to null through the as cast.
                case ElementPropertyIds.Cont_EffectContainer:
                    this.Cont = value as CT_EffectContainer;
                    break;
            }
        }
        #endregion 
		/// <summary>
		/// Returns the string representation of object.
		/// </summary>
		/// <returns>The class name.</returns>
		public override string ToString( )
		{
		    System.Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}
		#endregion // Public Methods and Properties
		#region Member Variables
		
		private CT_EffectContainer contField;
		
		private ST_BlendMode blendField;
		#endregion //Member Variables
}
}
