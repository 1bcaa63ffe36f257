/*
 * Reads and writes a DrawingML picture-fill element. Read builds an instance from the current
 * element's dpi and rotWithShape attributes only. Save calls Write to open the element with its
 * attributes, then writes the Blip, SrcRect and fill-mode group children, and finally closes the
 * element, so Write must run first and WriteEndElement last. SetProperty sends the Blip id to Blip
 * and hands every other id to the fill-mode group, which is created on demand.
 */
using System;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Describes the properties used to fill the blip.
	/// </summary>
	internal class CT_BlipFillProperties_DML : CT_BlipFillPropertiesBase, ISaveToXLSX, ISupportSetProperty
	{
		#region Properties

		#region Blip

		/// <summary>
		/// Describes a picture
		/// </summary>
		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/blip")]
		public CT_Blip_DML Blip
		{
			get;
			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBlipBak", typeof(CT_Blip_DML), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.Blip)]
			set;
		}
		#endregion Blip

		#region Group
		/// <summary>
		/// Backing field for Group; it stays null until the Group getter first runs.
		/// </summary>
		EG_FillModeProperties _group;
		public EG_FillModeProperties Group
		{
			get
			{
				// The group is created on first access, so Group never returns null, and any read
				// of it (SetProperty and Save both read it) leaves an instance behind.
				if (_group == null)
				{
					_group = new EG_FillModeProperties();
				}
				return _group;
			}
		}
		#endregion //Group
		#endregion Properties

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (propId == ElementPropertyIds.Blip)
			{
				// A value of any other type becomes null through the as cast, which clears Blip.
				this.Blip = value as CT_Blip_DML;
			}
			else
			{
				// Every id other than Blip goes to the group, creating the group if needed; what
				// happens to ids it does not know is up to that group.
				this.Group.SetProperty(propId, value);
			}
		}

		#endregion ISupportSetProperty Members

		#region Methods

		#region Read

		public static CT_BlipFillProperties_DML Read(XmlPartManagerBase pm)
		{

			uint? dpi = null;
			bool? rotWithShape = null;

			foreach (AttributeValue attr in pm.XmlReadManager.CurrentElementAttributes)
			{

				QualifiedNameInfo qNameInfo = attr.AttributeName;
				string attributeName = qNameInfo.GetStrictQualifiedName(pm.DocumentManager);

				// Attributes other than dpi and rotWithShape are ignored, and an absent attribute
				// leaves its value null.
				switch (attributeName)
				{

					case "dpi":
						// Parsed with the invariant culture; uint.Parse throws for text that is
						// not an integer in uint range, such as "-1".
						dpi = uint.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;

					case "rotWithShape":
						rotWithShape = ST_OnOff.ParseBool(attr.Value);
						break;

				}

			}

			// Only the attributes are set here; Read leaves Blip, SrcRect and Group unset.
			CT_BlipFillProperties_DML t_BlipFillProperties_DML = new CT_BlipFillProperties_DML()
			{
				Dpi = dpi,

				RotWithShape = rotWithShape,
			};
			return t_BlipFillProperties_DML;
		}

		#endregion Read

		#region Write

		public static void Write(XmlPartManagerBase partManager, String elementName, uint? dpi = null, bool? rotWithShape = null)
		{

			// Opens the element and leaves it open; the caller must write the children and the end
			// tag, as Save does.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			String val = null;
			string nom = null;

			// A null value writes no attribute.
			if (dpi != null)
			{
				nom = "dpi";
				val = dpi.Value.ToString(CultureInfo.CurrentCulture);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (rotWithShape != null)
			{
				nom = "rotWithShape";
				val = ST_OnOff.ToString(rotWithShape.Value);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}

		}

		#endregion Write

		#region Save

		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			Write(partManager, elementName, this.Dpi, this.RotWithShape);

			CT_Blip_DML blip = this.Blip;
			if (blip != null)
				blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");

			CT_RelativeRect srcRect = this.SrcRect;
			if (srcRect != null)
				DMLUtils.Write_CT_RelativeRect(partManager, srcRect, "http://purl.oclc.org/ooxml/drawingml/main/srcRect");

			// Always true, because the Group getter creates its instance on demand, so the group's
			// Save runs on every save.
			if (this.Group != null)
			{
				this.Group.Save(partManager, saveManager, writer, elementName);
			}

			// Closes the element that Write opened.
			writer.WriteEndElement();
		}

		#endregion Save

		#region ISaveToXLSX Members

		string ISaveToXLSX.ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/blipFill"; }
		}

		void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
		{
			// A save manager of any other type arrives as null through the as cast.
			this.Save(partManager, saveManager as WorkbookSaveManagerExcel2007, writer, elementName);
		}

		#endregion ISaveToXLSX Members

		#endregion Methods
	}
}
