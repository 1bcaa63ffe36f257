/*
 * Reads and writes the uri attribute of an extension element. Write emits the start tag and, when
 * uri is not null, the attribute, and leaves the element open. The virtual Save is empty here.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX
{
	internal class CT_Extension
	{
		#region properties

		public string Uri
		{
			get;
			set;
		}

		#endregion properties

		#region methods

		internal static void Read(XmlPartManagerBase partManager, out string uri)
		{
			// If the element has no uri attribute, uri stays null; other attributes are ignored.
			uri = null;
			foreach (AttributeValue attVal in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attribute;
				{
					QualifiedNameInfo tempName = attVal.AttributeName;

					// Attribute names are compared in strict qualified form, so the match does not
					// depend on the prefix used in the file.
					attribute = tempName.GetStrictQualifiedName(partManager.DocumentManager);
				}

				switch (attribute)
				{
					case "uri":
						uri = attVal.Value;
						break;

				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, string uri)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string attribute = null, value = null;

			if (uri != null)
			{
				attribute = "uri";
				value = uri;
				partManager.XmlWriteManager.WriteAttribute(attribute, value);
			}

		}

		public override string ToString()
		{
			Type t = this.GetType();
			return t != null ? t.Name : base.ToString();
		}


		#endregion methods


		public virtual void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, Type context)
		{ 
		}
	}
}
