/*
 * Holds one located point: an optional latitude and longitude, an entity name, an entity type and
 * a child address. Read parses the attributes into out values and Write emits them again, while
 * the address arrives separately through SetProperty. Latitude and longitude are nullable, so a
 * missing coordinate stays distinct from zero through a read and a write, unlike the bounds in
 * CT_GeoData.
 */
#region Using directives

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Globalization;

// BTW also look at https://msdn.microsoft.com/en-us/library/mt490432(v=office.15).aspx#Anchor_2

#endregion Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
#region CT_GeoLocation

internal class CT_GeoLocation : ISupportSetProperty
{
    #region Members

    
	#endregion //Members

	#region Methods

    public CT_GeoLocation()
    {
    }

    #region Child Properties
    public CT_Address Address { get; set; }    
    #endregion // Child Properties

	#region Attribute Properties
	private double? latitudeField;
	
	
	public double? Latitude
	{
			get	{ return this.latitudeField; }
			set	{ this.latitudeField = value; }
	}

	private double? longitudeField;
	
	
	public double? Longitude
	{
			get	{ return this.longitudeField; }
			set	{ this.longitudeField = value; }
	}

	private string entityNameField;
	
	
	public string EntityName
	{
			get	{ return this.entityNameField; }
			set	{ this.entityNameField = value; }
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
    /// Coordinates start as null and become values only when their attribute is present, and entity
    /// type starts at Address. Unknown attributes are skipped.
    /// </summary>
    static internal void Read(XmlPartManagerBase partManager, out double? latitude, out double? longitude, out string entityName, out ST_EntityType entityType )
    {   
			latitude = default( double? );
			longitude = default( double? );
			entityName = default( string );
			entityType = ST_EntityType.Address;

			foreach ( var attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{

				QualifiedNameInfo attributeQualifiedName = attrValue.AttributeName;

				switch ( attributeQualifiedName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "latitude":
						// Parsed with the invariant culture, so "47.6" reads as 47.6 whatever the
						// thread's culture. Non-numeric text throws FormatException out of this
						// method.
						latitude = double.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break; 
					case "longitude":
						longitude = double.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break; 
					case "entityName":
						entityName = attrValue.Value;
						break; 
					case "entityType":
						entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attrValue.Value,ST_EntityType.Address);
						break; 
				}
			}




	}

    /// <summary>
    /// Coordinates are written only when HasValue, so a location read without longitude is written
    /// without it too. entityName is skipped when null, and entityType is always written. The
    /// attribute order is latitude, longitude, entityName, entityType.
    /// </summary>
    static internal void Write(XmlPartManagerBase partManager, string elementName, double? latitude, double? longitude, string entityName, ST_EntityType entityType)
    {        
			partManager.XmlWriteManager.WriteStartElement( elementName, "cx");

			string result = ""; 
			string name = null;

       
			if (latitude.HasValue)
			{  
				name = @"latitude";
				// Formats with "R" and the invariant culture so the text matches what Read parses
				// back with double.Parse.
				result = latitude.Value.ToString("R", CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( name,result);
			}
		
			if (longitude.HasValue)
			{  
				name = @"longitude";
				result = longitude.Value.ToString("R", CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( name,result);
			}
		
				if (entityName != null)
				{  
					name = @"entityName";
				
					result = entityName; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
			{ 
               
               name = @"entityType";          
			   result = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_EntityType>(entityType);
		
			   // Required
			   partManager.XmlWriteManager.WriteAttribute( name, result); 
			}

        }

    /// <summary>
    /// Only the Address ID is handled, and a later Address replaces an earlier one.
    /// </summary>
    public void SetProperty(ElementPropertyIds propId, object value)
    {

        switch (propId)
        {
            
            case ElementPropertyIds.Address:
                this.Address = value as CT_Address;
                break;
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

#endregion CT_GeoLocation
}
