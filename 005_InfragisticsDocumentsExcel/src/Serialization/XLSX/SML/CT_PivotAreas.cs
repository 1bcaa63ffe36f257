/*
 * Maps an element that carries a count attribute and holds CT_PivotArea children. Static Read
 * takes count from the current element, static Write opens the element and writes count, and
 * SetProperty appends each child to PivotArea. Nothing here ties Count to the number of items in
 * PivotArea, so the caller supplies the count it wants written.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// ROString="CT_PivotAreas"
	/// </summary>

	internal class CT_PivotAreas : ISupportSetProperty
	{
		#region Constructors

		public CT_PivotAreas()
		{
		}
		#endregion //Constructors
		#region Methods

		#region Internal Methods

		#region Read
		/// <summary>
		/// count is a non-nullable uint, so a missing attribute reads as 0 and cannot be told apart
		/// from an explicit 0.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out uint count )
		{
			// set all out variables to their defaults
			//
			count = 0u;

			// pass out the values of the attributes
			//
			foreach (AttributeValue nextAttribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Cache out the attribute name
				string attributeName;
				QualifiedNameInfo qualifiedAttributeName = nextAttribute.AttributeName;
				attributeName = (qualifiedAttributeName.GetStrictQualifiedName(partManager.DocumentManager));

				switch ( attributeName )
				{
					case "count":
						// Parsing uses the invariant culture; a negative or non-numeric count
						// throws instead of falling back to 0.
						count = uint.Parse(nextAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}
		#endregion //Read

		#region Write

		/// <summary>
		/// count has no null state to skip, so it is always written, e.g. 0 becomes count="0".
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, uint count)
		{
			// write the start tag
			//
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string attributeValue = null;
			string attributeName = null;

			// write the attributes
			//
			attributeName = "count";
			attributeValue = count.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );

		}
		#endregion //Write

		#endregion // Internal Methods

		#region Public Methods
		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch( propId )
			{
				// PivotArea is created here when no list has been assigned to it yet.
				case ElementPropertyIds.PivotArea:
					if (this.PivotArea == null)
						this.PivotArea = new List<CT_PivotArea>();
					// A value that is not a CT_PivotArea is added as a null entry by the as cast.
					this.PivotArea.Add(value as CT_PivotArea);
					break;
			}
		}
		#endregion // Public Methods

		/// <summary>
		/// Returns the runtime type name, e.g. "CT_PivotAreas".
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // Methods

		#region Properties


		// DataType is 'List`1,System.Collections.Generic.List`1[Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_PivotArea]'

		public System.Collections.Generic.List<CT_PivotArea> PivotArea
		{
			get
			{
				return this.pivotAreaField;
			}
			set
			{
				this.pivotAreaField = value;
			}
		}


		// DataType is 'UInt32,System.UInt32'

		public uint Count
		{
			get
			{
				return this.countField;
			}
			set
			{
				this.countField = value;
			}
		}


		#endregion //Properties

		#region Member Variables
		/// <summary>
		/// Starts null and stays null until SetProperty receives a first child, so code reading
		/// PivotArea must handle null.
		/// </summary>
		private List<CT_PivotArea> pivotAreaField;
		private uint countField;
		#endregion //Member Variables
	}
}
