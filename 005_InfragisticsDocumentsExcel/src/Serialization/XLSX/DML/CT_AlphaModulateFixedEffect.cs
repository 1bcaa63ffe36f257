using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Globalization;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_AlphaModulateFixedEffect. Complex Type <c>CT_AlphaModulateFixedEffect</c> (xsd:complexType)
    /// </summary>
	internal class CT_AlphaModulateFixedEffect
	{
		/// <summary>
		/// Amt is never set to this value, so a missing amt stays null rather than becoming 100000.
		/// Code that needs the effective amount must fall back to this constant itself.
		/// </summary>
		internal const int DefaultAmt = 100000;

		/// <summary>
        /// Constructor for CT_AlphaModulateFixedEffect.
        /// </summary>
		/// <remarks><para class="body">Default Value: 100000.  Required Attributes: <c>no</c></para><para class="body"> Amount of Alpha Modulation</para></remarks>
		public CT_AlphaModulateFixedEffect()
		{
		}

		/// <summary>
        /// Property Amt (Associated Attribute: <c>amt</c>).
        /// </summary>
		public Nullable<int>	Amt
		{
			get { return this.amtField;}
			set { this.amtField = value; }
		}

		#region <<< Implementation Code>>>
		
		#region <<< internal >>>

		#region <attribute reading>
		/// <summary>
		/// Read the contents of the current CT_AlphaModulateFixedEffect element
		/// </summary>
		/// <param name="partManager">the part manager being read</param>
		/// <param name="amt">the value of the amt attribute</param>
		internal static void Read( XmlPartManagerBase partManager
									  ,out Nullable<int> amt
									  )
		{
			//define the attribute's default values
			amt = null;

			// Every attribute of the current element is visited. If one appears twice, the last
			// value wins.
			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string	attributeName;
				QualifiedNameInfo attribNameInfo = av.AttributeName;
				// The switch below compares strict names, so a transitional-namespace attribute
				// that maps to the same strict name is matched too.
				attributeName = attribNameInfo.GetStrictQualifiedName( partManager.DocumentManager );

				// process the attribute; the result of calling GetStrictQualifiedName will
				// return the "strict" namespace equivalent for the attribute if it is known,
				// else it will return the qualified name of the attribute
				switch (attributeName)
				{
					case "amt": 
						// int.Parse throws on an empty, non-numeric or out-of-range value. Nothing
						// is caught here, so a bad amt aborts the read.
						amt = int.Parse(av.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		#endregion <attribute reading>
		
		#region <attribute writing>
		/// <summary>
		/// write out a CT_AlphaModulateFixedEffect element
		/// </summary>
		/// <param name="partManager">the part manager being write to</param>
		/// <param name="amt">the value of the amt attribute</param>
		/// <param name="elementName">the name of the element being written</param>
		internal static void Write(XmlPartManagerBase partManager
			,string elementName
			,Nullable<int> amt = null
			)
		{
			// Only the start tag and its attribute are written here. The caller must close the
			// element.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attribValue = null;
			string attribName = null;
			// A null amt writes no attribute, which is how an absent attribute round-trips as
			// absent.
			if (amt.HasValue == true)
			{
				attribName = @"amt";
				// The invariant culture keeps the digits free of group separators whatever the
				// current culture is.
				attribValue = amt.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribValue);
			}
		}
		#endregion //attribute writing
		
		#endregion <<< internal >>>
		
		#region <<Object Methods>>
		/// <summary>
		/// Provides intelligible output for this object
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
		#endregion <<Object Methods>>

		#endregion <<< Implementation Code>>>
		
		#region <<Backing Fields>>
		private Nullable<int>	amtField;
		#endregion <<Backing Fields>>
		
	}
}
