/*
 * Reads and writes the extended-properties part of an XLSX package for the workbook object model.
 * On load, the constructor's registrations route each element to a static handler.
 * LoadPropertiesElement pushes the workbook's DocumentProperties onto the context stack, and the
 * Company and Manager handlers take it from there to store their text; the other handlers do not
 * change the workbook. On save, SaveCore opens the Properties element and writes, in order: fixed
 * default values, a heading-pairs vector of sheet and named-reference counts, a titles vector of
 * sheet names, optional Manager and Company, and more defaults, then closes Properties. Callers
 * use the shared Instance because the constructor is private.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelExtendedPropertiesPartManager : ExtendedPropertiesPartManager
	{
		#region Methods

		#region Private Methods

		/// <summary>
		/// These fixed values are what SaveCore writes on every save; values read from a loaded
		/// file do not replace them.
		/// </summary>
		private const string DefaultApplicationValue = "Microsoft Excel";
		private const string DefaultAppVersionValue = "12.0000";
		private const int DefaultDocSecurityValue = 0;
		private const bool DefaultHyperlinksChangedValue = false;
		private const bool DefaultLinksUpToDateValue = false;
		private const bool DefaultScaleCropValue = false;
		private const bool DefaultSharedDocValue = false;

		/// <summary>
		/// Every element handler is registered when the part manager is created, so this manager
		/// handles it when the part is loaded.
		/// </summary>
		private ObjectModelExtendedPropertiesPartManager()
			: base()
		{
			// Handlers are keyed by element name. Company and Manager find DocumentProperties only
			// if LoadPropertiesElement has already pushed it onto the context stack.
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.AppVersion,
				LoadAppVersionElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.Application,
				LoadApplicationElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.Company,
				LoadCompanyElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.DocSecurity,
				LoadDocSecurityElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.HeadingPairs,
				LoadHeadingPairsElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.HyperlinksChanged,
				LoadHyperlinksChangedElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.LinksUpToDate,
				LoadLinksUpToDateElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.Manager,
				LoadManagerElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.Properties,
				LoadPropertiesElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.ScaleCrop,
				LoadScaleCropElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.SharedDoc,
				LoadSharedDocElement,
				true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.OfficeDocumentExtendedProperties.TitlesOfParts,
				LoadTitlesOfPartsElement,
				true );

			// Registers the shared handlers for variant-typed child elements, plus a callback that
			// runs once a vector's children have been loaded.
			OfficeDocumentDocPropsVTypes.RegisterVariantElementCallbacks(this);
			this.RegisterOnChildrenLoadedCallback(OfficeDocumentDocPropsVTypes.Vector,
				LoadVectorEndElement,
				true);
		}
		
		/// <summary>
		/// Each Write...Element call opens an element that the following WriteEndElement closes.
		/// The Properties element opened first stays open until the last WriteEndElement, so every
		/// child must be written between the two, in this order.
		/// </summary>
		protected override WorkItem SaveCore(object context)
		{
			Workbook workbook = this.ExcelDocumentManager.Workbook;

			NamespaceDefinitions.OfficeDocumentExtendedProperties.WritePropertiesElement(this);

			
			NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteApplicationElement(this,
				DefaultApplicationValue);
			this.XmlWriteManager.WriteEndElement();


			NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteDocSecurityElement(this,
				DefaultDocSecurityValue);
			this.XmlWriteManager.WriteEndElement();


			NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteScaleCropElement(this,
				DefaultScaleCropValue);
			this.XmlWriteManager.WriteEndElement();


			//Collection of unique component counts
			IList<Sheet> sheetsList = this.ExcelDocumentManager.SaveManager.Sheets;
			// Only worksheets and chartsheets are counted. A sheet of any other type still gets a
			// title below, but no heading pair.
			int wsCount = 0;
			int chartsheetCount = 0;
			for (int sheetIndex = 0; sheetIndex < sheetsList.Count; sheetIndex++)
			{
				Sheet sheet = sheetsList[sheetIndex];
				if (sheet.Type == SheetType.Worksheet)
				{
					wsCount++;
					continue;
				}
				if (sheet.Type == SheetType.Chartsheet)
				{
					chartsheetCount++;
					continue;
				}
			}

			// Heading pairs alternate a label and its count, and a category with zero items is
			// left out. For example, 3 worksheets, no chartsheets and 2 named references give
			// ["Worksheets", 3, "Named Ranges", 2].
			List<object> vectorElements = new List<object>();
			if (wsCount > 0)
			{
				vectorElements.Add("Worksheets");
				vectorElements.Add(wsCount);
			}
			if (chartsheetCount > 0)
			{
				vectorElements.Add("Charts");
				vectorElements.Add(chartsheetCount);
			}
			if (workbook.NamedReferences.Count != 0)
			{
				vectorElements.Add("Named Ranges");
				vectorElements.Add(workbook.NamedReferences.Count);
			}

			NamespaceDefinitions.CT_Vector vectorProperties = new NamespaceDefinitions.CT_Vector(vectorElements,
				ST_VectorBaseType.variant);

			NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteHeadingPairsElement(this);
			NamespaceDefinitions.OfficeDocumentDocPropsVTypes.SaveVector(this,
				vectorProperties);
			this.XmlWriteManager.WriteEndElement();

			// The titles vector has one name per saved sheet, in SaveManager order, including
			// sheets that no heading pair counts.
			vectorProperties = new NamespaceDefinitions.CT_Vector(sheetsList.Count, ST_VectorBaseType.lpstr);
			for (int sheetIndex = 0; sheetIndex < vectorProperties.Elements.Length; sheetIndex++)
			{
				vectorProperties.Elements[sheetIndex] = sheetsList[sheetIndex].Name;
			}
			NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteTitlesOfPartsElement(this);
			NamespaceDefinitions.OfficeDocumentDocPropsVTypes.SaveVector(this,
				vectorProperties);
			this.XmlWriteManager.WriteEndElement();

			// Manager is skipped when it is null, empty or only whitespace, and is otherwise
			// written trimmed. Company is skipped only when null or empty and is written as is, so
			// a whitespace-only company is kept.
			if (!string.IsNullOrWhiteSpace(workbook.DocumentProperties.Manager))
			{
				NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteManagerElement(this,
					workbook.DocumentProperties.Manager.Trim());
				this.XmlWriteManager.WriteEndElement();
			}
			if (!string.IsNullOrEmpty(workbook.DocumentProperties.Company))
			{
				NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteCompanyElement(this,
					workbook.DocumentProperties.Company);
				this.XmlWriteManager.WriteEndElement();
			}

			NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteLinksUpToDateElement(this,
				DefaultLinksUpToDateValue);
			this.XmlWriteManager.WriteEndElement();

			NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteSharedDocElement(this,
				DefaultSharedDocValue);
			this.XmlWriteManager.WriteEndElement();

			NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteHyperlinksChangedElement(this,
				DefaultHyperlinksChangedValue);
			this.XmlWriteManager.WriteEndElement();

			NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteAppVersionElement(this,
				DefaultAppVersionValue);
			this.XmlWriteManager.WriteEndElement();

			// Closes the Properties element opened at the start of the method.
			this.XmlWriteManager.WriteEndElement();

			return null;
		}

		/// <summary>
		/// The text is read into a local only; the workbook is not changed, and the saved value
		/// always comes from DefaultAppVersionValue.
		/// </summary>
		private static void LoadAppVersionElement(XmlPartManagerBase partManager)
		{
			string appVersionText;
			NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadAppVersionElement(partManager,
				out appVersionText);
		}

		private static void LoadApplicationElement(XmlPartManagerBase partManager)
		{
			string elementText;
			NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadApplicationElement(
				partManager, out elementText);
		}

		/// <summary>
		/// Stores Company into the DocumentProperties found on the context stack. If none is there,
		/// it returns without reading the element and changes nothing.
		/// </summary>
		private static void LoadCompanyElement(XmlPartManagerBase partManager)
		{
			var properties = partManager.ContextStack.Get<DocumentProperties>();
			if (properties == null)
			{
				return;
			}

			string elementValue;
			NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadCompanyElement(partManager,
				out elementValue);
			properties.Company = elementValue;
		}

		private static void LoadDocSecurityElement(XmlPartManagerBase partManager)
		{
			int elementValue;
			NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadDocSecurityElement(
				partManager, out elementValue);
		}

		/// <summary>
		/// Nothing is taken from heading pairs on load; SaveCore recomputes them from the sheets
		/// and named references.
		/// </summary>
		private static void LoadHeadingPairsElement(XmlPartManagerBase partManager)
		{
		}

		private static void LoadHyperlinksChangedElement(XmlPartManagerBase partManager)
		{
			bool elementValue;
			NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadHyperlinksChangedElement(
				partManager, out elementValue);
		}

		private static void LoadLinksUpToDateElement(XmlPartManagerBase partManager)
		{
			bool elementValue;
			NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadLinksUpToDateElement(
				partManager, out elementValue);
		}

		private static void LoadManagerElement(XmlPartManagerBase partManager)
		{
			var properties = partManager.ContextStack.Get<DocumentProperties>();
			if (properties == null)
			{
				return;
			}

			string elementValue;
			NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadManagerElement(partManager,
				out elementValue);
			properties.Manager = elementValue;
		}

		/// <summary>
		/// Pushes the workbook's DocumentProperties so that LoadCompanyElement and
		/// LoadManagerElement can find it with ContextStack.Get.
		/// </summary>
		private static void LoadPropertiesElement(XmlPartManagerBase partManager)
		{
			var excelManager = GetExcelDocumentManager(partManager);
			partManager.ContextStack.Push(excelManager.Workbook.DocumentProperties);
		}

		private static void LoadScaleCropElement(XmlPartManagerBase partManager)
		{
			bool elementValue;
			NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadScaleCropElement(partManager,
				out elementValue);
		}

		private static void LoadSharedDocElement(XmlPartManagerBase partManager)
		{
			bool elementValue;
			NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadSharedDocElement(partManager,
				out elementValue);
		}

		/// <summary>
		/// Titles are not read on load; SaveCore rebuilds them from the sheet names on each save.
		/// </summary>
		private static void LoadTitlesOfPartsElement(XmlPartManagerBase partManager)
		{
		}

		private static void LoadVectorEndElement(XmlPartManagerBase partManager)
		{
			NamespaceDefinitions.CT_Vector elementValue = partManager.ContextStack.Get<NamespaceDefinitions.CT_Vector>();
		}

		#endregion Private Methods
		#region Internal Methods
		/// <summary>
		/// The property casts the generic document manager on each access; the cast throws if this
		/// part manager runs under any other kind of document manager.
		/// </summary>
		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}
		#endregion Internal Methods

		#region Static Methods

		#region Private Methods

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}

		#endregion // Private Methods
		#endregion // Static Methods

		#endregion // Methods

		#region Fields
		/// <summary>
		/// Because the constructor is private, this field is the only instance, so every callback
		/// registration runs once, when the field is initialized.
		/// </summary>
		public static readonly ObjectModelExtendedPropertiesPartManager Instance = new ObjectModelExtendedPropertiesPartManager();

		#endregion // Fields
	}


}
