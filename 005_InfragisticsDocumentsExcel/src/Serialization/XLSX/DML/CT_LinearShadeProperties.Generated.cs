/*
 * Holds linear gradient shading: an optional angle and an optional scaled flag. Read parses both
 * from the current element's attributes. Write emits the start tag with whichever values are set
 * and leaves the element open for the caller to close, as the gradient fill save does.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System.Globalization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	
    
	///<summary>
	///Linear Shade Properties
	///</summary>
	internal class CT_LinearShadeProperties
	{
		#region Constructors
		
		///<summary>
		///Construct a new CT_LinearShadeProperties
		///</summary>
		public CT_LinearShadeProperties()
		{
		}
		#endregion Constructors
		
		#region Public Methods and Properties
		
		///<summary>
		///Gets/sets the current value of the Ang ( attribute ) member
		///</summary>
		public int? Ang
		{
			get
			{
				return this.angField;
			}
		
			set
			{
				this.angField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the Scaled ( attribute ) member
		///</summary>
		public bool? Scaled
		{
			get
			{
				return this.scaledField;
			}
		
			set
			{
				this.scaledField = value;
			}
		}
		#region Read/Write Methods
		internal static void Read ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out int? ang, 
			out bool? scaled
		)
		{
			// A null output means the attribute was absent, and Write then omits it when writing
			// back.
			ang = null;
			scaled = null;
			foreach ( Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo name = attribute.AttributeName;
				string localName = name.GetStrictQualifiedName( partManager.DocumentManager );
	switch (localName)
				{
					case "ang":
						// Parsed with the invariant culture, so the result does not depend on the
						// machine's locale. For example, "5400000" becomes 5400000, and text that
						// is not an integer or is out of range throws.
						ang = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "scaled":
                        scaled = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}
			
		internal static void Write ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName, 
			int? ang = null,
			bool? scaled = null
		)
		{
	        
			// The start tag opened here stays open; callers must end it.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
	string s = null;
	string name = null;
	if ( ang != null )
	{
		name = "ang";
		// Using the invariant culture mirrors Read, so 5400000 round-trips as "5400000" with no
		// group separators.
		s = ang.Value.ToString(CultureInfo.InvariantCulture);
		partManager.XmlWriteManager.WriteAttribute(name, s);
	}
	// Attributes are written in the order ang then scaled, each only when it is set.
	if ( scaled != null )
	{
		name = "scaled";
		s = ST_OnOff.ToString(scaled.Value);
		partManager.XmlWriteManager.WriteAttribute(name, s);
	}
		}
		#endregion // Read/Write Methods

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
		
		private int? angField;
		
		private bool? scaledField;
		#endregion //Member Variables
}
}
