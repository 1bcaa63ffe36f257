/*
 * Holds the two attributes of an entity query, an ST_EntityType and an ID string, and reads and
 * writes them. Read has only the out-parameter form, so its results must be copied into an
 * instance by whoever calls it. Write emits the ID when it is set and always emits the entity
 * type.
 */
#region Using directives

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;

// BTW also look at https://msdn.microsoft.com/en-us/library/mt490432(v=office.15).aspx#Anchor_2

#endregion Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
#region CT_GeoDataEntityQuery

internal class CT_GeoDataEntityQuery
{
    #region Members

    
	#endregion //Members

	#region Methods
		#region Attribute Properties
		private ST_EntityType entityTypeField;
	
	
	public ST_EntityType EntityType
	{
			get	{ return this.entityTypeField; }
			set	{ this.entityTypeField = value; }
	}

	private string entityIdField;
	
	
	public string EntityId
	{
			get	{ return this.entityIdField; }
			set	{ this.entityIdField = value; }
	}
		#endregion // Attribute Properties

	#region Internal Methods

    /// <summary>
    /// entityType starts at ST_EntityType.Address, so an element without that attribute reads as
    /// Address. Address is also passed to the parse helper as its fallback argument.
    /// </summary>
    static internal void Read(XmlPartManagerBase partManager, out ST_EntityType entityType, out string entityId )
    {   
			entityType = ST_EntityType.Address;
			entityId = default( string );

			foreach ( var attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{

				QualifiedNameInfo attributeQualifiedName = attrValue.AttributeName;

				switch ( attributeQualifiedName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "entityType":
						entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attrValue.Value,ST_EntityType.Address);
						break; 
					case "entityId":
						entityId = attrValue.Value;
						break; 
				}
			}




	}

    /// <summary>
    /// entityId is written only when non-null. entityType has no such test, so even the default
    /// Address is written explicitly. The element is left open after its attributes.
    /// </summary>
    static internal void Write(XmlPartManagerBase partManager, string elementName, string entityId, ST_EntityType entityType)
    {        
			partManager.XmlWriteManager.WriteStartElement( elementName, "cx");

			string result = ""; 
			string name = null;

       
				if (entityId != null)
				{  
					name = @"entityId";
				
					result = entityId; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
			{ 
               
               name = @"entityType";          
			   // The enum value is turned into attribute text through the shared helper on
			   // XmlNamespaceDefinitionBase.
			   result = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_EntityType>(entityType);
		
			   // Required
			   partManager.XmlWriteManager.WriteAttribute( name, result); 
			}

        }

	#region Misc

	public override string ToString()
	{
        
        Type type = this.GetType();

		if (type != null)
			return type.Name;
		else
			return base.ToString();
	}

	#endregion // Misc

	#endregion // Internal Methods

	#endregion // Methods

}

#endregion CT_GeoDataEntityQuery
}
