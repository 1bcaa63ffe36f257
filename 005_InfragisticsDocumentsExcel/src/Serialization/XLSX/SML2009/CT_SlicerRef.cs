/*
 * Reads and writes the slicer-reference element, whose only handled attribute is a relationship
 * id. Read walks the attributes of the element the read manager is positioned on and hands back
 * the id via an out parameter. Write starts the named element and adds the id if it is non-null.
 * The Id property only stores a value, and neither static method touches it.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// A CT_SlicerRef element
	/// </summary>
	internal class CT_SlicerRef
	{
		// Fields
		private string idField;

		// Properties
		/// <summary>
		/// Gets or sets the value of the id attribute
		/// </summary>
		public string Id
		{
			get { return this.idField; }
			set { this.idField = value; }
		}

		#region Methods

		#region Internal Methods

		#region Read

		internal static void Read(XmlPartManagerBase partManager, out string id)
		{
			id = null;
			foreach (AttributeValue attribValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attribName;
				QualifiedNameInfo attribTypeName = attribValue.AttributeName;
				attribName = attribTypeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attribName)
				{
					// Only an attribute whose strict qualified name equals this
					// relationships-namespace string sets id, and every other attribute is
					// skipped.
					case "http://schemas.openxmlformats.org/officeDocument/2006/relationships:id":
					{
						id = attribValue.Value;
						break;
					}
				}
			}
		}

		#endregion Read

		#region Write

		internal static void Write(XmlPartManagerBase partManager, string elementName, string id)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string attribVal = null;
			string attribName = null;
			if (id != null)
			{
				attribName = "http://schemas.openxmlformats.org/officeDocument/2006/relationships:id";
				attribVal = id;
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
		} 

		#endregion Write

		#endregion Internal Methods

		#endregion Methods
	}
}
