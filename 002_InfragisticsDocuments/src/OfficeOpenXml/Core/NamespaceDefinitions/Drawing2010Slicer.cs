/*
 * Defines the Office 2010 drawing slicer namespace, prefix sle, as one shared instance with
 * helpers for its slicer element, whose only handled data is the name attribute.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	internal sealed class Drawing2010Slicer : XmlNamespaceDefinitionBase
	{
		public static readonly Drawing2010Slicer Instance = new Drawing2010Slicer();


		private Drawing2010Slicer()
		{

		}

		private const string Namespace = @"http://schemas.microsoft.com/office/drawing/2010/slicer";

		private const string _NamespacePrefix = @"sle";

        public const sbyte Default_CT_TextFont_CharsetValue = 1;

		#region Definitions
		public const string slicer = @"http://schemas.microsoft.com/office/drawing/2010/slicer/slicer";
		#endregion // Definitions

        public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return Namespace;
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		#region ElementHelpers

		#region slicer






		private const string name_Attribute = "name";


		/// <summary>
		/// Takes the name attribute from the current element's attributes; the value is null when
		/// no attribute matches.
		/// </summary>
		public static void ReadSlicerElement(XmlPartManagerBase partManager, out string nameValue)
		{
			nameValue = partManager.GetOnlyAttributeValue(name_Attribute);
		}




		/// <summary>
		/// Writes the sle:slicer start tag and then its name attribute; the element is not ended in
		/// this method.
		/// </summary>
		public static void WriteSlicerElement(XmlPartManagerBase partManager, string nameValue)
		{
			partManager.XmlWriteManager.WriteStartElement(Drawing2010Slicer.slicer, _NamespacePrefix);

			partManager.XmlWriteManager.WriteAttribute(name_Attribute, nameValue);
		}





		#endregion // slicer
		#endregion // ElementHelpers

	}

}
