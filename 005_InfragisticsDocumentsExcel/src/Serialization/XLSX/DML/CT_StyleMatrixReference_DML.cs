using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Globalization;
using System.Linq;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_StyleMatrixReference. Complex Type <c>CT_StyleMatrixReference</c> (xsd:complexType)
    /// </summary>
	internal class CT_StyleMatrixReference_DML : ISupportSetProperty
	{

		/// <summary>
        /// Constructor for CT_StyleMatrixReference.
        /// </summary>
		/// <remarks><para class="body">Required Attributes: <c>yes</c>.  Choice Type: This element's content, defined in its child elements, allows for either a scheme color choice or an explicit RGB color to be referenced. In the case of a scheme color, this element also has a reference to which color from that color scheme should be used.</para></remarks>
		public CT_StyleMatrixReference_DML()
		{
		}

		/// <summary>
        /// Property Idx (Associated Attribute: <c>idx</c>).
        /// </summary>
		public uint		Idx
		{
			// Idx has no null state. An element read without an idx attribute gives 0.
			get { return this.idxField;}
			set { this.idxField = value; }
		}

		/// <summary>
        /// Property Group (Associated Element<b>(s)</b> (optional - (<c>prstClr</c>, <c>schemeClr</c>, <c>scrgbClr</c>, <c>srgbClr</c>, <c>sysClr</c>))).
        /// </summary>
		/// <remarks><para class="body">Choice of these elements: hslClr, prstClr, schemeClr, scrgbClr, srgbClr or sysClr.</para></remarks>
		public EG_ColorChoice_DML	Group
		{
			// The group is created on first read, so Group is never null.
			get { return this._group == null ? this._group = new EG_ColorChoice_DML() : this._group; }
		}


		#region <<< Implementation Code>>>
		
		#region <<< internal >>>

		#region <attribute reading>
		/// <summary>
		/// Read the contents of the current CT_StyleMatrixReference element
		/// </summary>
		/// <param name="partManager">the part manager being read</param>
		/// <param name="idx">the value of the idx attribute</param>
		internal static void Read( XmlPartManagerBase partManager
									  ,out uint idx
									  )
		{
			//define the attribute's default values
			idx = 0;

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
					case "idx": 
						// uint.Parse throws on negative, non-numeric or overflowing text, and the
						// exception is not caught.
						idx = uint.Parse(av.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		#endregion <attribute reading>
		
		#region <attribute writing>
		/// <summary>
		/// write out a CT_StyleMatrixReference element
		/// </summary>
		/// <param name="partManager">the part manager being write to</param>
		/// <param name="idx">the value of the idx attribute</param>
		/// <param name="elementName">the name of the element being written</param>
		internal static void Write(XmlPartManagerBase partManager
			,string elementName
			,uint idx
			)
		{
			// The element is left open so the caller can write the color child.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attribValue = null;
			string attribName = null;
			// idx is always written, including 0.
			attribName = @"idx";
			attribValue = idx.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attribName, attribValue);
		}
		#endregion //attribute writing
		
		#endregion <<< internal >>>
		
		#region <<ISupportSetProperty Members>>
		/// <summary>
		/// Method that supports the setting of properties.
		/// </summary>
		/// <param name="propId">The xml element name id (<b>Enum ElementPropertyIds</b>)</param>
		/// <param name="value">The element value.</param>
		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			{
				// Only the color choice group takes children. Any other id is ignored.
				if (this.Group.HasProperty(propId)) // Group choice
				{
					this.Group.SetProperty(propId, value);
					return;
				}
			}
		}
		#endregion <<ISupportSetProperty Members>>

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
		private uint	idxField;
		private EG_ColorChoice_DML _group;
		#endregion <<Backing Fields>>
		
	}
}
