using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Globalization;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_AlphaOutsetEffect. Complex Type <c>CT_AlphaOutsetEffect</c> (xsd:complexType)
    /// </summary>
	internal class CT_AlphaOutsetEffect
	{
		/// <summary>
		/// Rad is never set to this value. An absent rad reads back as null, not as 0.
		/// </summary>
		internal const long DefaultRad = 0;

		/// <summary>
        /// Constructor for CT_AlphaOutsetEffect.
        /// </summary>
		/// <remarks><para class="body">Default Value: 0.  Required Attributes: <c>no</c>.</para></remarks>
		public CT_AlphaOutsetEffect()
		{
		}

		/// <summary>
        /// Property Rad (Associated Attribute: <c>rad</c>).
        /// </summary>
		public Nullable<long>	Rad
		{
			get { return this.radField;}
			set { this.radField = value; }
		}

		#region <<< Implementation Code>>>
		
		#region <<< internal >>>

		#region <attribute reading>
		/// <summary>
		/// Read the contents of the current CT_AlphaOutsetEffect element
		/// </summary>
		/// <param name="partManager">the part manager being read</param>
		/// <param name="rad">the value of the rad attribute</param>
		internal static void Read( XmlPartManagerBase partManager
									  ,out Nullable<long> rad
									  )
		{
			//define the attribute's default values
			rad = null;

			// Attributes are matched by strict qualified name. A repeated rad keeps the last
			// value.
			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string	attributeName;
				QualifiedNameInfo attribNameInfo = av.AttributeName;
				attributeName = attribNameInfo.GetStrictQualifiedName( partManager.DocumentManager );

				// process the attribute; the result of calling GetStrictQualifiedName will
				// return the "strict" namespace equivalent for the attribute if it is known,
				// else it will return the qualified name of the attribute
				switch (attributeName)
				{
					case "rad": 
						// rad is parsed as a long. long.Parse throws on non-numeric or overflowing
						// text, and that error reaches the caller.
						rad = long.Parse(av.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		#endregion <attribute reading>
		
		#region <attribute writing>
		/// <summary>
		/// write out a CT_AlphaOutsetEffect element
		/// </summary>
		/// <param name="partManager">the part manager being write to</param>
		/// <param name="rad">the value of the rad attribute</param>
		/// <param name="elementName">the name of the element being written</param>
		internal static void Write(XmlPartManagerBase partManager
			,string elementName
			,Nullable<long> rad = null
			)
		{
			// The element is opened but not closed. The caller writes any children and ends the
			// element.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attribValue = null;
			string attribName = null;
			// A null rad is left off entirely instead of being written as 0.
			if (rad.HasValue == true)
			{
				attribName = @"rad";
				attribValue = rad.Value.ToString(CultureInfo.InvariantCulture);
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
		private Nullable<long>	radField;
		#endregion <<Backing Fields>>
		
	}
}
