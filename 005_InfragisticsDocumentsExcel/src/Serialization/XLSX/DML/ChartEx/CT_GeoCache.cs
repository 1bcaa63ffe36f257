/*
 * Holds a cache element's provider attribute and two children: a string kept as Binary and a
 * CT_Clear. Read and Write handle only the provider attribute. The children arrive through
 * SetProperty, which keeps the latest value for each ID. The static Read does not touch any
 * instance, so its out value must be copied into Provider by whoever calls it.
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
#region CT_GeoCache

internal class CT_GeoCache : ISupportSetProperty
{
    #region Members

    
	#endregion //Members

	#region Methods

    public CT_GeoCache()
    {
    }

    #region Child Properties
    public string Binary { get; set; }    
    public CT_Clear Clear { get; set; }    
    #endregion // Child Properties

	#region Attribute Properties
	private string providerField;
	
	
	public string Provider
	{
			get	{ return this.providerField; }
			set	{ this.providerField = value; }
	}
		#endregion // Attribute Properties

	#region Internal Methods

    /// <summary>
    /// provider stays null unless the current element has an attribute whose resolved name is
    /// "provider"; every other attribute is skipped.
    /// </summary>
    static internal void Read(XmlPartManagerBase partManager, out string provider )
    {   
			provider = default( string );

			foreach ( var attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string value;

				var attributeQualifiedName = attrValue.AttributeName;

				value = attributeQualifiedName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( value )
				{
					case "provider":
						provider = attrValue.Value;
						break; 
				}
			}




	}

    /// <summary>
    /// Opens the element with "cx" and writes provider only when it is non-null. No child content
    /// is written here, and the element is left open for the caller.
    /// </summary>
    static internal void Write(XmlPartManagerBase partManager, string elementName, string provider)
    {        
			partManager.XmlWriteManager.WriteStartElement( elementName, "cx");

			string result = ""; 
			string name = null;

       
				if (provider != null)
				{  
					name = @"provider";
				
					result = provider; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		}
    /// <summary>
    /// Each call replaces the earlier value, so a second Clear child overwrites the first. A value
    /// of the wrong type becomes null through as.
    /// </summary>
    public void SetProperty(ElementPropertyIds propId, object value)
    {

        switch (propId)
        {

            case ElementPropertyIds.Binary:
                this.Binary = value as string;
                break;
            
            case ElementPropertyIds.Clear:
                this.Clear = value as CT_Clear;
                break;
        }
    }
   

   #endregion // Write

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

	#endregion // Methods

}

#endregion CT_GeoCache
}
