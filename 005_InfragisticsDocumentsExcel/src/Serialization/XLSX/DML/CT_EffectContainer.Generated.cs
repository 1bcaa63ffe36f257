/*
 * Holds an effect container element: its type and name attributes, a list of items, and a lazily
 * created EG_Effect group that receives child effects. Reading happens in two steps. The static
 * Read builds the object from the current element's attributes only. Child elements arrive later
 * through SetProperty, which forwards them to the group. Write emits only the start tag and
 * attributes; the caller writes the children and ends the element.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System.Collections.Generic;
	
	using DML = Infragistics.Documents.OfficeOpenXml.Core;
	
    
	///<summary>
	///Effect Container
	///</summary>
	internal class CT_EffectContainer: DML.ISupportSetProperty
	{
		#region Constants
		///<summary>
		///Specifies the default value of the Type member
		///</summary>
		internal const ST_EffectContainerType DefaultType = ST_EffectContainerType.sib;
		#endregion //Constants
		
		#region Constructors
		
		///<summary>
		///Construct a new CT_EffectContainer
		///</summary>
		public CT_EffectContainer()
		{
		}
		#endregion Constructors
		
		#region Public Methods and Properties
		
		///<summary>
		///Gets/sets the current value of the Items member
		///</summary>
		public List<object> Items
		{
			get
			{
				return this.itemsField;
			}
		
			set
			{
				this.itemsField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the Type ( attribute ) member
		///</summary>
		///<seealso cref="ST_EffectContainerType"/>
		public ST_EffectContainerType? Type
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
		
		///<summary>
		///Gets/sets the current value of the Name ( attribute ) member
		///</summary>
		public string Name
		{
			get
			{
				return this.nameField;
			}
		
			set
			{
				this.nameField = value;
			}
		}
		
		///<summary>
		///Gets the current value of the Group member
		///</summary>
		///<seealso cref="EG_Effect"/>
		public EG_Effect Group
		{
			get
			{
				// Group is created on first access, so it never returns null. Reading it, even
				// from SetProperty, allocates an empty EG_Effect.
				if ( _group == null )
				{
					_group = new EG_Effect(); 
	}
				return this._group;
			}
		
		}
		#region Read/Write Methods
		/// <summary>
		/// Returns a new container that carries only name and type. Items and Group stay untouched
		/// until child elements are delivered.
		/// </summary>
		internal static CT_EffectContainer Read ( DML.PartManagers.XmlPartManagerBase partManager
		)
		{
			CT_EffectContainer element = new CT_EffectContainer();
			Read(partManager, out ST_EffectContainerType? type, out string name);
			element.Name = name;
			element.Type = type;
			return element;
		}
			
		internal static void Read ( DML.PartManagers.XmlPartManagerBase partManager, 
			out ST_EffectContainerType? type, 
			out string name
		)
		{
			// Both outputs start as null, so a missing attribute is reported as absent rather than
			// as a default. For example, an element with only name="x" gives type null and name
			// "x".
			type = null;
			name = null;
			foreach ( DML.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				DML.QualifiedNameInfo attributeName = attribute.AttributeName;
				string localName = attributeName.GetStrictQualifiedName( partManager.DocumentManager );
	switch (localName)
				{
					case "type":
                        // sib, the DefaultType constant, is passed as the default argument of the
                        // enum parse.
                        type = DML.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EffectContainerType>(attribute.Value, CT_EffectContainer.DefaultType);
						break;
					case "name":
						name = attribute.Value;
						break;
				}
			}
		}
			
		internal static void Write ( DML.PartManagers.XmlPartManagerBase partManager,
			string elementName, 
            string name = null,
			ST_EffectContainerType? type = null
		)
		{
	        
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
	string s = null;
	string objname = null;
	// Name is written before type, and each attribute is written only when its argument is
	// non-null, so null values drop out of the output.
	if ( name != null )
	{
		objname = "name";
		s = name;
		partManager.XmlWriteManager.WriteAttribute(objname, s);
	}
	if ( type != null )
	{
		objname = "type";
		s = DML.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_EffectContainerType>(type.Value);
		partManager.XmlWriteManager.WriteAttribute(objname, s);
	}
		}
		#endregion // Read/Write Methods

        #region ISupportSetProperty Members

        public void SetProperty(DML.ElementPropertyIds propId, object value)
        {
            // Ids that the group does not recognise are dropped without error.
            if (this.Group.HasProperty(propId))
            {
                this.Group.SetProperty(propId, value);
                return;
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
		
		private List<object> itemsField;
		
		private ST_EffectContainerType? typeField;
		
		private string nameField;
		private EG_Effect _group;
		#endregion //Member Variables
}
}
