/*
 * Holds the attributes of a location query: country or region, two administrative districts, a
 * postal code and an entity type. Read turns the current element's attributes into out values, and
 * Write writes values back as attributes of a new element. Read has no overload that builds an
 * instance, so its out values must be copied into the properties by whoever calls it. Nothing is
 * held between calls.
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
#region CT_GeoLocationQuery

internal class CT_GeoLocationQuery
{
    #region Members

    
	#endregion //Members

	#region Methods
		#region Attribute Properties
		private string countryRegionField;
	
	
	public string CountryRegion
	{
			get	{ return this.countryRegionField; }
			set	{ this.countryRegionField = value; }
	}

	private string adminDistrict1Field;
	
	
	public string AdminDistrict1
	{
			get	{ return this.adminDistrict1Field; }
			set	{ this.adminDistrict1Field = value; }
	}

	private string adminDistrict2Field;
	
	
	public string AdminDistrict2
	{
			get	{ return this.adminDistrict2Field; }
			set	{ this.adminDistrict2Field = value; }
	}

	private string postalCodeField;
	
	
	public string PostalCode
	{
			get	{ return this.postalCodeField; }
			set	{ this.postalCodeField = value; }
	}

	private ST_EntityType entityTypeField;
	
	
	public ST_EntityType EntityType
	{
			get	{ return this.entityTypeField; }
			set	{ this.entityTypeField = value; }
	}
		#endregion // Attribute Properties

	#region Internal Methods

    /// <summary>
    /// The four strings start null and entityType starts at Address. A query element carrying only
    /// postalCode="98052" therefore yields that code, three nulls and Address. A repeated attribute
    /// keeps its last value.
    /// </summary>
    static internal void Read(XmlPartManagerBase partManager, out string countryRegion, out string adminDistrict1, out string adminDistrict2, out string postalCode, out ST_EntityType entityType )
    {   
			countryRegion = default( string );
			adminDistrict1 = default( string );
			adminDistrict2 = default( string );
			postalCode = default( string );
			entityType = ST_EntityType.Address;

			foreach ( var attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{

				QualifiedNameInfo attributeQualifiedName = attrValue.AttributeName;

				switch ( attributeQualifiedName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "countryRegion":
						countryRegion = attrValue.Value;
						break; 
					case "adminDistrict1":
						adminDistrict1 = attrValue.Value;
						break; 
					case "adminDistrict2":
						adminDistrict2 = attrValue.Value;
						break; 
					case "postalCode":
						postalCode = attrValue.Value;
						break; 
					case "entityType":
						// Address is also passed as the fallback to the enum parse helper.
						entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attrValue.Value,ST_EntityType.Address);
						break; 
				}
			}




	}

    /// <summary>
    /// The parameter order differs from Read's out order: the districts come first, then
    /// countryRegion and postalCode, which matches the alphabetical order in which the attributes
    /// are written. Each string is written only when non-null, and an empty string counts as
    /// non-null.
    /// </summary>
    static internal void Write(XmlPartManagerBase partManager, string elementName, string adminDistrict1, string adminDistrict2, string countryRegion, string postalCode, ST_EntityType entityType)
    {        
			partManager.XmlWriteManager.WriteStartElement( elementName, "cx");

			string result = ""; 
			string name = null;

       
				if (adminDistrict1 != null)
				{  
					name = @"adminDistrict1";
				
					result = adminDistrict1; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
				if (adminDistrict2 != null)
				{  
					name = @"adminDistrict2";
				
					result = adminDistrict2; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
				if (countryRegion != null)
				{  
					name = @"countryRegion";
				
					result = countryRegion; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
				if (postalCode != null)
				{  
					name = @"postalCode";
				
					result = postalCode; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
			{ 
               
               // entityType is written without a check, so every query written carries it, Address
               // included.
               name = @"entityType";          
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

#endregion CT_GeoLocationQuery
}
