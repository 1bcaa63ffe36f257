namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System.Globalization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	
    
	///<summary>
	///Blur Effect
	///</summary>
	internal class CT_BlurEffect
	{
		#region Constants
		///<summary>
		///Specifies the default value of the Grow member
		///</summary>
		internal const bool DefaultGrow = true;
		///<summary>
		///Specifies the default value of the Rad member
		///</summary>
		internal const long DefaultRad = 0L;
		#endregion //Constants
		
		#region Constructors
		
		///<summary>
		///Construct a new CT_BlurEffect
		///</summary>
		public CT_BlurEffect()
		{
		}
		#endregion Constructors
		
		#region Public Methods and Properties
		
		///<summary>
		///Gets/sets the current value of the Rad ( attribute ) member
		///</summary>
		///<seealso cref="DefaultRad"/>
		public long? Rad
		{
			get
			{
				return this.radField;
			}
		
			set
			{
				this.radField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the Grow ( attribute ) member
		///</summary>
		///<seealso cref="DefaultGrow"/>
		public bool? Grow
		{
			get
			{
				return this.growField;
			}
		
			set
			{
				this.growField = value;
			}
		}
		#region Read/Write Methods
		/// <summary>
		/// Leaves rad and grow null when they are absent; the defaults (grow true, rad 0) are not
		/// filled in here.
		/// </summary>
		internal static void Read ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out long? rad, 
			out bool? grow
		)
		{
			rad = null;
			grow = null;
			foreach ( Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo name = attribute.AttributeName;
				string localName = name.GetStrictQualifiedName( partManager.DocumentManager );
	switch (localName)
				{
					case "rad":
						// Read as a 64-bit integer in the invariant culture; text that is not a
						// whole number makes long.Parse throw.
						rad = long.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "grow":
                        grow = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}
			
		/// <summary>
		/// grow comes before rad in the parameters, the reverse of Read's outputs, so use named
		/// arguments to avoid swapping them. The element is left open for the caller to close.
		/// </summary>
		internal static void Write ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName, 
			bool? grow = null,
			long? rad = null
		)
		{
	        
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
	string s = null;
	string name = null;
	if ( grow != null )
	{
		name = "grow";
		s = ST_OnOff.ToString(grow.Value);
		partManager.XmlWriteManager.WriteAttribute(name, s);
	}
	if ( rad != null )
	{
		name = "rad";
		s = rad.Value.ToString(CultureInfo.InvariantCulture);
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
		
		private long? radField;
		
		private bool? growField;
		#endregion //Member Variables
}
}
