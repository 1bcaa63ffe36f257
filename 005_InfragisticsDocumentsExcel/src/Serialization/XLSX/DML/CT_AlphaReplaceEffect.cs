using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Globalization;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_AlphaReplaceEffect. Complex Type <c>CT_AlphaReplaceEffect</c> (xsd:complexType)
    /// </summary>
	internal class CT_AlphaReplaceEffect
	{

		/// <summary>
        /// Constructor for CT_AlphaReplaceEffect.
        /// </summary>
		/// <remarks><para class="body">Required Attributes: <c>yes</c>.</para></remarks>
		public CT_AlphaReplaceEffect()
		{
		}

		/// <summary>
        /// Property A (Associated Attribute: <c>a</c>).
        /// </summary>
		public int		A
		{
			get { return this.aField;}
			set { this.aField = value; }
		}

		#region <<< Implementation Code>>>
		
		#region <<< internal >>>

		#region <attribute reading>
		/// <summary>
		/// Read the contents of the current CT_AlphaReplaceEffect element
		/// </summary>
		/// <param name="partManager">the part manager being read</param>
		/// <param name="a">the value of the a attribute</param>
		internal static void Read( XmlPartManagerBase partManager
									  ,out int a
									  )
		{
			//define the attribute's default values
			a = 0;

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
					case "a": 
						// int.Parse throws on text that is not an int, and that exception is not
						// handled here.
						a = int.Parse(av.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		#endregion <attribute reading>
		
		#region <attribute writing>
		/// <summary>
		/// write out a CT_AlphaReplaceEffect element
		/// </summary>
		/// <param name="partManager">the part manager being write to</param>
		/// <param name="a">the value of the a attribute</param>
		/// <param name="elementName">the name of the element being written</param>
		internal static void Write(XmlPartManagerBase partManager
			,string elementName
			,int a
			)
		{
			// The caller is responsible for closing the element opened here.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attribValue = null;
			string attribName = null;
			// a is always written, even when it is 0, because this attribute has no optional form
			// here.
			attribName = @"a";
			attribValue = a.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attribName, attribValue);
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
		private int	aField;
		#endregion <<Backing Fields>>
		
	}
}
