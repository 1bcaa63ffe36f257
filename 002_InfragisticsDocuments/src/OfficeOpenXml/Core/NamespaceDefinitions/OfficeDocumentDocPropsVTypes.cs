/*
 * Reads and writes the vt:vector values of document properties. RegisterVariantElementCallbacks
 * hooks load callbacks onto a part manager, and it must run before the part is read for vectors to
 * be captured. A loaded vector element pushes a CT_Vector, sized from its size attribute, onto the
 * part manager's context stack. Each lpstr, lpwstr or i4 element read afterwards stores its value
 * in the next free slot of the CT_Vector the stack returns. SaveVector does the reverse, writing
 * the vector, optional variant wrappers and one value element per item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// Document property variant types, prefix "vt": the vectors and variants inside the extended
	/// properties (HeadingPairs, TitlesOfParts).
	/// </summary>
	internal sealed class OfficeDocumentDocPropsVTypes : XmlNamespaceDefinitionBase
	{
		/// <summary>
		/// Single shared instance; the constructor is private, so no other instance can be made.
		/// </summary>
		public static readonly OfficeDocumentDocPropsVTypes Instance = new OfficeDocumentDocPropsVTypes();

		private const string NamespaceTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
		private const string NamespaceStrict = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes";
		private const string _NamespacePrefix = "vt";

		#region Definitions
		/// <summary>
		/// Element names are strict-qualified, as in OpenXmlNamespaceDefinition. They serve both as
		/// load callback keys and as the names given to the writer together with the vt prefix.
		/// </summary>
		public const string Vector = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/vector";
		public const string Variant = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/variant";
		public const string lpstr = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/lpstr";
		public const string lpwstr = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/lpwstr";
		public const string i4 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/i4";
		/// <summary>
		/// Attribute names are plain local names with no namespace.
		/// </summary>
		private const string baseType_Attribute = "baseType";
		private const string size_Attribute = "size";
		#endregion // Definitions

		private OfficeDocumentDocPropsVTypes()
		{
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			// Only the strict class selects the purl.oclc.org URI; transitional yields the
			// schemas.openxmlformats.org one.
			return conformance == ST_ConformanceClass.strict ? NamespaceStrict : NamespaceTransitional;
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		/// <summary>
		/// A vector is pushed on the context stack with its base type and size; each lpstr, lpwstr
		/// or i4 inside it, directly or in a variant, fills its next element.
		/// </summary>
		public static void RegisterVariantElementCallbacks(XmlPartManagerBase partManager)
		{
			partManager.RegisterOnElementLoadedCallback(Vector, LoadVectorElement);
			// A variant element stores nothing itself. The value element inside it loads into the
			// enclosing vector, so variant vectors and plain vectors fill the same way.
			partManager.RegisterOnElementLoadedCallback(Variant, p => { });
			partManager.RegisterOnElementLoadedCallback(lpstr, p => LoadVectorItem(p, p.XmlReadManager.CurrentElementValue));
			partManager.RegisterOnElementLoadedCallback(lpwstr, p => LoadVectorItem(p, p.XmlReadManager.CurrentElementValue));
			// int.Parse with the invariant culture throws on text that is not a whole number or is
			// outside Int32 range. The value is stored boxed, which is what SaveVector later tests
			// for with "is int".
			partManager.RegisterOnElementLoadedCallback(i4, p => LoadVectorItem(p, int.Parse(p.XmlReadManager.CurrentElementValue, CultureInfo.InvariantCulture)));
		}

		private static void LoadVectorElement(XmlPartManagerBase partManager)
		{
			ST_VectorBaseType baseType = ParseAttributeEnumValue<ST_VectorBaseType>(partManager.GetOnlyAttributeValue(baseType_Attribute));
			string size = partManager.GetOnlyAttributeValue(size_Attribute);
			// A missing size attribute gives a zero-length vector, so LoadVectorItem's bound check
			// drops every item that follows; size="4" gives four null slots.
			var vector = new CT_Vector(size == null ? 0 : int.Parse(size, CultureInfo.InvariantCulture), baseType);
			partManager.ContextStack.Push(vector);
		}

		private static void LoadVectorItem(XmlPartManagerBase partManager, object value)
		{
			CT_Vector vector = partManager.ContextStack.Get<CT_Vector>();
			// Items are dropped when the stack yields no CT_Vector or every slot is filled. For
			// example, with size 2 a third lpstr is ignored instead of overrunning the array.
			// LoadedCount advances only after a store.
			if (vector != null && vector.LoadedCount < vector.Elements.Length)
				vector.Elements[vector.LoadedCount++] = value;
		}

		/// <summary>
		/// Writes the whole vt:vector element. In a variant vector each string becomes an lpstr and
		/// each int an i4, both wrapped in a variant.
		/// </summary>
		public static void SaveVector(XmlPartManagerBase partManager, CT_Vector vector)
		{
			XmlWriteManager writer = partManager.XmlWriteManager;
			writer.WriteStartElement(Vector, _NamespacePrefix);
			// size is the array length, so slots never filled during loading are still counted and
			// written.
			writer.WriteAttribute(size_Attribute, vector.Elements.Length.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttribute(baseType_Attribute, GetEnumAttributeString(vector.BaseType));

			foreach (object element in vector.Elements)
			{
				// Example: a variant vector holding "Worksheets" and 1 writes variant/lpstr
				// Worksheets, then variant/i4 1.
				bool isVariant = vector.BaseType == ST_VectorBaseType.variant;
				if (isVariant)
					writer.WriteStartElement(Variant, _NamespacePrefix);

				if (element is int)
				{
					writer.WriteStartElement(i4, _NamespacePrefix);
					writer.WriteValue(((int)element).ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					// Only an lpwstr base type yields lpwstr; every other base type, variant
					// included, writes non-int values as lpstr.
					writer.WriteStartElement(vector.BaseType == ST_VectorBaseType.lpwstr ? lpwstr : lpstr, _NamespacePrefix);
					writer.WriteValue(Convert.ToString(element, CultureInfo.InvariantCulture));
				}

				// Closes the value element before the wrapper, which keeps the variant-then-value
				// nesting intact.
				writer.WriteEndElement();

				if (isVariant)
					writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// The values of a vt:vector element.
	/// </summary>
	internal class CT_Vector
	{
		/// <summary>
		/// Load-time form: slots start null and are filled in order through LoadedCount.
		/// </summary>
		public CT_Vector(int size, ST_VectorBaseType baseType)
		{
			this.Elements = new object[size];
			this.BaseType = baseType;
		}

		/// <summary>
		/// Save-time form: ToArray copies the list, so later changes to the list do not reach the
		/// vector; LoadedCount stays zero.
		/// </summary>
		public CT_Vector(List<object> elements, ST_VectorBaseType baseType)
		{
			this.Elements = elements.ToArray();
			this.BaseType = baseType;
		}

		public ST_VectorBaseType BaseType { get; private set; }

		public object[] Elements { get; private set; }

		/// <summary>
		/// Index of the next slot to fill while loading, equal to the number of items stored so
		/// far.
		/// </summary>
		internal int LoadedCount { get; set; }
	}

}
