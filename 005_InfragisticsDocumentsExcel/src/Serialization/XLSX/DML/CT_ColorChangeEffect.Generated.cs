namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	
    
	///<summary>
	///Color Change Effect
	///</summary>
	internal class CT_ColorChangeEffect: ISupportSetProperty
	{
		#region Constants
		///<summary>
		///Specifies the default value of the UseA member
		///</summary>
		internal const bool DefaultUseA = true;
		#endregion //Constants
		
		#region Constructors
		
		///<summary>
		///Construct a new CT_ColorChangeEffect
		///</summary>
		public CT_ColorChangeEffect()
		{
		}
		#endregion Constructors
		
		#region Public Methods and Properties
		
		///<summary>
		///Gets/sets the current value of the ClrFrom member
		///</summary>
		public CT_Color_DML ClrFrom
		{
			get
			{
				return this.clrFromField;
			}
		
			set
			{
				this.clrFromField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the ClrTo member
		///</summary>
		public CT_Color_DML ClrTo
		{
			get
			{
				return this.clrToField;
			}
		
			set
			{
				this.clrToField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the UseA ( attribute ) member
		///</summary>
		public bool? UseA
		{
			get
			{
				return this.useAField;
			}
		
			set
			{
				this.useAField = value;
			}
		}
		#region Read/Write Methods
		/// <summary>
		/// Leaves useA null when the attribute is absent, so DefaultUseA applies only where a
		/// caller chooses to use it.
		/// </summary>
		internal static void Read ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out bool? useA
		)
		{
			useA = null;
			foreach ( Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo name = attribute.AttributeName;
				string localName = name.GetStrictQualifiedName( partManager.DocumentManager );
	switch (localName)
				{
					case "useA":
                        useA = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}
			
		/// <summary>
		/// Opens the element without closing it; the caller writes the colour children and the
		/// closing tag.
		/// </summary>
		internal static void Write ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName, 
			bool? useA = null
		)
		{
	        
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
	string s = null;
	string name = null;
	// useA is written only when it has been set explicitly; a null value is not replaced by
	// DefaultUseA.
	if ( useA != null )
	{
		name = "useA";
		s = ST_OnOff.ToString(useA.Value);
		partManager.XmlWriteManager.WriteAttribute(name, s);
	}
		}
		#endregion // Read/Write Methods

        #region ISupportSetProperty Members

        /// <summary>
        /// Only the from and to colours are settable here; useA comes from Read, and any other id
        /// is ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.ClrFrom_Color:
                    this.ClrFrom = value as CT_Color_DML;
                    break;
                case ElementPropertyIds.ClrTo_Color:
                    this.ClrTo = value as CT_Color_DML;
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
		
		private CT_Color_DML clrFromField;
		
		private CT_Color_DML clrToField;
		
		private bool? useAField;
		#endregion //Member Variables
}
}
