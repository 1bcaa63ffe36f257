using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// Local names of the DrawingML main elements that the theme part managers load, and the
	/// registration of their callbacks by namespace and local name.
	/// </summary>
	internal static class DrawingMLMainNamespacePartManager
	{
		public const string ElementName_Accent1 = "accent1";
		public const string ElementName_Accent2 = "accent2";
		public const string ElementName_Accent3 = "accent3";
		public const string ElementName_Accent4 = "accent4";
		public const string ElementName_Accent5 = "accent5";
		public const string ElementName_Accent6 = "accent6";
		public const string ElementName_ClrScheme = "clrScheme";
		public const string ElementName_Dk1 = "dk1";
		public const string ElementName_Dk2 = "dk2";
		public const string ElementName_FolHlink = "folHlink";
		public const string ElementName_Font = "font";
		public const string ElementName_FontScheme = "fontScheme";
		public const string ElementName_Hlink = "hlink";
		public const string ElementName_Latin = "latin";
		public const string ElementName_Lt1 = "lt1";
		public const string ElementName_Lt2 = "lt2";
		public const string ElementName_MajorFont = "majorFont";
		public const string ElementName_MinorFont = "minorFont";
		public const string ElementName_SrgbClr = "srgbClr";
		public const string ElementName_SysClr = "sysClr";
		public const string ElementName_Theme = "theme";
		public const string ElementName_ThemeElements = "themeElements";
		public const string ElementName_ThemeManager = "themeManager";

		extension(XmlPartManagerBase partManager)
		{
			/// <summary>
			/// The DrawingML main namespace definition.
			/// </summary>
			public XmlNamespaceDefinitionBase Namespace_DrawingMLMain
			{
				get { return DrawingMLMain.Instance; }
			}

			/// <summary>
			/// Registers the callback of an element given by namespace URI (either conformance
			/// form) and local name. Callbacks are looked up by strict qualified name, so the
			/// Transitional URI of the DrawingML main namespace is mapped to its Strict URI.
			/// </summary>
			public void RegisterOnElementLoadedCallback(string namespaceUri, string localName, Action<XmlPartManagerBase> onElementLoaded, bool checkForPreviousRegistration)
			{
				if (namespaceUri == DrawingMLMain.Instance.GetNamespaceUri(ST_ConformanceClass.transitional))
					namespaceUri = DrawingMLMain.Instance.GetNamespaceUri(ST_ConformanceClass.strict);

				partManager.RegisterOnElementLoadedCallback(namespaceUri + "/" + localName, onElementLoaded, checkForPreviousRegistration);
			}
		}
	}
}
