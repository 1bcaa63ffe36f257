/*
 * Holds the seven string attributes of an address element and moves them between XML and this
 * object. The out-parameter Read scans the attributes of the element the part manager's read
 * manager is on and fills locals. The one-argument Read wraps that overload and builds a new
 * CT_Address from its results. Write goes the other way: it takes each value as an optional
 * argument and emits only the non-null ones as attributes of a new element. Read and Write share
 * no state, and Read must be called while the reader sits on the element to be read.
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
#region CT_Address

internal class CT_Address
{
    #region Members

    
	#endregion //Members

	#region Methods
		#region Attribute Properties
		private string address1Field;
	
	
	public string Address1
	{
			get	{ return this.address1Field; }
			set	{ this.address1Field = value; }
	}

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

	private string localityField;
	
	
	public string Locality
	{
			get	{ return this.localityField; }
			set	{ this.localityField = value; }
	}

	private string isoCountryCodeField;
	
	
	public string IsoCountryCode
	{
			get	{ return this.isoCountryCodeField; }
			set	{ this.isoCountryCodeField = value; }
	}
		#endregion // Attribute Properties

	#region Internal Methods

    /// <summary>
    /// Copies the out values of the overload below into a new instance, so any attribute missing
    /// from the element leaves its property null.
    /// </summary>
    static internal CT_Address Read(XmlPartManagerBase partManager)
    {
        string  address1; 
        string  countryRegion; 
        string  adminDistrict1; 
        string  adminDistrict2; 
        string  postalCode; 
        string  locality; 
        string  isoCountryCode; 

        Read( partManager,  out address1, out countryRegion, out adminDistrict1, out adminDistrict2, out postalCode, out locality, out isoCountryCode );

        return new CT_Address( ) { Address1 = address1, CountryRegion = countryRegion, AdminDistrict1 = adminDistrict1, AdminDistrict2 = adminDistrict2, IsoCountryCode = isoCountryCode, PostalCode = postalCode, Locality = locality };
    }

    /// <summary>
    /// Each out value starts at null and is set only when an attribute with a matching name is met.
    /// Unknown attributes fall through the switch and are ignored, and if a name repeats, the later
    /// value wins.
    /// </summary>
    static internal void Read(XmlPartManagerBase partManager, out string address1, out string countryRegion, out string adminDistrict1, out string adminDistrict2, out string postalCode, out string locality, out string isoCountryCode )
    {   
			address1 = default( string );
			countryRegion = default( string );
			adminDistrict1 = default( string );
			adminDistrict2 = default( string );
			postalCode = default( string );
			locality = default( string );
			isoCountryCode = default( string );

			foreach ( var attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{

				QualifiedNameInfo attributeQualifiedName = attrValue.AttributeName;

				// Each attribute's qualified name is turned into a string through
				// GetStrictQualifiedName with the document manager, and the case labels are
				// compared against that string.
				switch ( attributeQualifiedName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "address1":
						address1 = attrValue.Value;
						break; 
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
					case "locality":
						locality = attrValue.Value;
						break; 
					case "isoCountryCode":
						isoCountryCode = attrValue.Value;
						break; 
				}
			}




	}

    /// <summary>
    /// Opens an element named elementName, passing "cx" with it, and writes each non-null argument
    /// as an attribute in alphabetical order of attribute name, not in Read's parameter order. A
    /// null argument writes nothing, but an empty string still writes an empty attribute, so
    /// passing only locality: "" produces just locality="". This method does not end the element;
    /// ending it, and writing any child content, is left to the caller.
    /// </summary>
    static internal void Write(XmlPartManagerBase partManager, string elementName, string address1 = null, string adminDistrict1 = null, string adminDistrict2 = null, string countryRegion = null, string isoCountryCode = null, string locality = null, string postalCode = null)
    {        
			partManager.XmlWriteManager.WriteStartElement( elementName, "cx");

			// name and result are scratch values reused by every attribute block below; their
			// starting values are never written.
			string result = ""; 
			string name = null;

       
				if (address1 != null)
				{  
					name = @"address1";
				
					result = address1; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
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
		
				if (isoCountryCode != null)
				{  
					name = @"isoCountryCode";
				
					result = isoCountryCode; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
				if (locality != null)
				{  
					name = @"locality";
				
					result = locality; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
				if (postalCode != null)
				{  
					name = @"postalCode";
				
					result = postalCode; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
        }

	#region Misc

	/// <summary>
	/// Returns the runtime type name, e.g. "CT_Address", and falls back to the base implementation
	/// only if GetType gave null.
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

#endregion CT_Address
}
