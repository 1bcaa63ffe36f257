using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// A CT_CalculatedMember_SML2009 element
	/// </summary>
	internal class CT_CalculatedMember_SML2009
	{
		// Fields
		internal const bool DefaultHierarchizeDistinct = true;
		internal const bool DefaultDynamicSet = false;
		internal const bool DefaultFlattenHierarchies = true;
		private CT_TupleSet tupleSetField;
		private string displayFolderField;
		private bool? flattenHierarchiesField;
		private bool? dynamicSetField;
		private bool? hierarchizeDistinctField;
		private string mdxLongField;

		/// <summary>
		/// Creates a new CT_CalculatedMember_SML2009 instance.
		/// </summary>
		public CT_CalculatedMember_SML2009()
		{
		}

		// Properties
		/// <summary>
		/// Gets or sets the CT_TupleSet child element
		/// </summary>
		public CT_TupleSet TupleSet
		{
			get { return this.tupleSetField; }
			set { this.tupleSetField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the displayFolder attribute
		/// </summary>
		/// <remarks>Specifies the display location for a top-level measure, set, or KPI.</remarks>
		public string DisplayFolder
		{
			get { return this.displayFolderField; }
			set { this.displayFolderField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the flattenHierarchies attribute
		/// </summary>
		/// <remarks>This setting instructs to return all visible hierarchies based on this member's attribute hierarchy.</remarks>
		public bool? FlattenHierarchies
		{
			get { return this.flattenHierarchiesField; }
			set { this.flattenHierarchiesField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the dynamicSet attribute
		/// </summary>
		/// <remarks>If true, means the member is a default dynamic set. This property is used only in conjunction with the <calculatedMember> element.</remarks>
		public bool? DynamicSet
		{
			get { return this.dynamicSetField; }
			set { this.dynamicSetField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the hierarchizeDistinct attribute
		/// </summary>
		/// <remarks>If true, this member is unique in the set when duplicates occur.</remarks>
		public bool? HierarchizeDistinct
		{
			get { return this.hierarchizeDistinctField; }
			set { this.hierarchizeDistinctField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the mdxLong attribute
		/// </summary>
		/// <remarks>
		/// A long MDX syntax when using sets with calculated members. If not specified, the client application assumes the MDX
		/// specified in the mdx attribute supports long MDX. This property is used only in conjunction with the <calculatedMember> element.
		/// </remarks>
		public string MdxLong
		{
			get { return this.mdxLongField; }
			set { this.mdxLongField = value; }
		}

		#region Methods

		#region Internal Methods

		#region Read

		/// <summary>
		/// Reads the attributes of the current element into the out values. Every out value starts
		/// as null, so null means the attribute was absent and a caller can tell that apart from an
		/// explicit value equal to the Default constants.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out string displayFolder, out bool? flattenHierarchies, out bool? dynamicSet, out bool? hierarchizeDistinct, out string mdxLong)
		{
			displayFolder = null;
			flattenHierarchies = null;
			dynamicSet = null;
			hierarchizeDistinct = null;
			mdxLong = null;

			// Attribute names are compared in their strict qualified form, so an attribute whose
			// name does not match any case is ignored rather than reported.
			foreach (AttributeValue attribValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attribName = attribValue.AttributeName;
				switch (attribName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "displayFolder":
					{
						displayFolder = attribValue.Value;
						break;
					}
					case "flattenHierarchies":
					{
						// The flag attributes go through ST_OnOff rather than bool.Parse, so the
						// value is read as the format's on/off type and not as a .NET boolean
						// literal.
						flattenHierarchies = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "dynamicSet":
					{
						dynamicSet = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "hierarchizeDistinct":
					{
						hierarchizeDistinct = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "mdxLong":
					{
						mdxLong = attribValue.Value;
						break;
					}
				}
			}
		}

		#endregion Read

		#region Write

		/// <summary>
		/// Opens the element and writes only the attributes that have a value, leaving the close of
		/// the element to the caller so that child elements such as the tuple set can follow.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, string displayFolder = null, bool? dynamicSet = null, bool? flattenHierarchies = null, bool? hierarchizeDistinct = null, string mdxLong = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			// These two locals are reused for every attribute, so each branch must set both before
			// calling WriteAttribute.
			string attribVal = null;
			string attribName = null;

			// A null folder or mdxLong means the attribute is omitted, while an empty string is
			// still written.
			if (displayFolder != null)
			{
				attribName = "displayFolder";
				attribVal = displayFolder;
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			// The flags are written only when they have a value, so a null leaves the reader to
			// apply its own default rather than DefaultDynamicSet or the other constants.
			if (dynamicSet.HasValue == true)
			{
				attribName = "dynamicSet";
				attribVal = ST_OnOff.ToString(dynamicSet.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (flattenHierarchies.HasValue == true)
			{
				attribName = "flattenHierarchies";
				attribVal = ST_OnOff.ToString(flattenHierarchies.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (hierarchizeDistinct.HasValue == true)
			{
				attribName = "hierarchizeDistinct";
				attribVal = ST_OnOff.ToString(hierarchizeDistinct.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (mdxLong != null)
			{
				attribName = "mdxLong";
				attribVal = mdxLong;
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
		} 

		#endregion Write

		#endregion Internal Methods

		#endregion Methods
	}
}
