#region Using directives

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Collections.Generic;
using System;
using System.Globalization;

// BTW also look at https://msdn.microsoft.com/en-us/library/mt490432(v=office.15).aspx#Anchor_2

#endregion Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
#region CT_GeoData

internal class CT_GeoData : ISupportSetProperty
{
    #region Members

    
    #endregion //Members

	#region Methods

    /// <summary>
    /// Both lists start empty so SetProperty can append to them at once.
    /// </summary>
    public CT_GeoData()
    {
        this.GeoPolygons = new List<CT_GeoPolygon>();
        this.Copyrights = new List<string>();
    }

    #region Child Properties
    public List<CT_GeoPolygon> GeoPolygons { get; private set; }
    #endregion // Child Properties

    #region Child Properties
    public List<string> Copyrights { get; private set; }
    #endregion // Child Properties

	#region Attribute Properties
	private string entityNameField;
	
	
	public string EntityName
	{
			get	{ return this.entityNameField; }
			set	{ this.entityNameField = value; }
	}

	private string entityIdField;
	
	
	public string EntityId
	{
			get	{ return this.entityIdField; }
			set	{ this.entityIdField = value; }
	}

	private double eastField;
	
	
	public double East
	{
			get	{ return this.eastField; }
			set	{ this.eastField = value; }
	}

	private double westField;
	
	
	public double West
	{
			get	{ return this.westField; }
			set	{ this.westField = value; }
	}

	private double northField;
	
	
	public double North
	{
			get	{ return this.northField; }
			set	{ this.northField = value; }
	}

	private double southField;
	
	
	public double South
	{
			get	{ return this.southField; }
			set	{ this.southField = value; }
	}
		#endregion // Attribute Properties

	#region Internal Methods

    static internal CT_GeoData Read(XmlPartManagerBase partManager)
    {
        string  entityName; 
        string  entityId; 
        double  east; 
        double  west; 
        double  north; 
        double  south; 

        Read( partManager,  out entityName, out entityId, out east, out west, out north, out south );

        return new CT_GeoData( ) { East = east, West = west, North = north, South = south, EntityId = entityId, EntityName = entityName };
    }

    /// <summary>
    /// Bounds start at 0 and strings at null, so after reading, a missing bound cannot be told
    /// apart from an explicit zero. Unknown attributes are skipped, and a repeated attribute keeps
    /// its last value.
    /// </summary>
    static internal void Read(XmlPartManagerBase partManager, out string entityName, out string entityId, out double east, out double west, out double north, out double south )
    {   
			entityName = default( string );
			entityId = default( string );
			east = default( double );
			west = default( double );
			north = default( double );
			south = default( double );

			foreach ( var attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{

				QualifiedNameInfo attributeQualifiedName = attrValue.AttributeName;

				switch ( attributeQualifiedName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "entityName":
						entityName = attrValue.Value;
						break; 
					case "entityId":
						entityId = attrValue.Value;
						break; 
					case "east":
						// The invariant culture makes "12.5" parse as twelve and a half even where
						// the comma is the local decimal mark. Text that is not a number makes
						// double.Parse throw FormatException, and that exception leaves this
						// method.
						east = double.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break; 
					case "west":
						west = double.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break; 
					case "north":
						north = double.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break; 
					case "south":
						south = double.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break; 
				}
			}




	}

    /// <summary>
    /// The four bounds are value types and are always written, so an element read without west is
    /// written back with west="0". Attributes go out in alphabetical order: east, entityId,
    /// entityName, north, south, west.
    /// </summary>
    static internal void Write(XmlPartManagerBase partManager, string elementName,  double east, string entityId, string entityName, double north, double south, double west)
    {        
			partManager.XmlWriteManager.WriteStartElement( elementName, "cx");

			string result = ""; 
			string name = null;

			{ 
               
			   // Required
			   name = @"east";
			   // Formats with "R" and the invariant culture so the text matches what Read parses
			   // with double.Parse, e.g. 0.1 is written as "0.1".
			   result = east.ToString("R", CultureInfo.InvariantCulture);
			   partManager.XmlWriteManager.WriteAttribute( name, result); 
			}

       
				// A null string is skipped, but an empty string is still written as an empty
				// attribute.
				if (entityId != null)
				{  
					name = @"entityId";
				
					result = entityId; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
				if (entityName != null)
				{  
					name = @"entityName";
				
					result = entityName; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
			{ 
               
			   // Required
			   name = @"north";
			   result = north.ToString("R", CultureInfo.InvariantCulture);
			   partManager.XmlWriteManager.WriteAttribute( name, result); 
			}

		
			{ 
               
			   // Required
			   name = @"south";
			   result = south.ToString("R", CultureInfo.InvariantCulture);
			   partManager.XmlWriteManager.WriteAttribute( name, result); 
			}

		
			{ 
               
			   // Required
			   name = @"west";
			   result = west.ToString("R", CultureInfo.InvariantCulture);
			   partManager.XmlWriteManager.WriteAttribute( name, result); 
			}

        }

    public void SetProperty(ElementPropertyIds propId, object value)
    {

        switch (propId)
        {

            case ElementPropertyIds.GeoPolygon:
                this.GeoPolygons.Add(value as CT_GeoPolygon);
                break;
            
                
            case ElementPropertyIds.Copyrights:
                this.Copyrights.Add(value as string);
                break;
        }
    }
   

	#region Misc

	/// <summary>
	/// Returns the runtime type name, e.g. "CT_GeoData".
	/// </summary>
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

#endregion CT_GeoData
}
