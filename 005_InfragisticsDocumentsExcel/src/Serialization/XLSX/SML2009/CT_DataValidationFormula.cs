/*
 * Holds the text of a data-validation formula element in F as a plain, unparsed string, while the
 * static Read and Write that the other element classes use for attributes throw
 * NotSupportedException on every call here.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// A CT_DataValidationFormula element
	/// </summary>
	internal class CT_DataValidationFormula
	{
		// Fields
		private string fField;

		// Properties
		/// <summary>
		/// Gets or sets the value of the F property
		/// </summary>
		public string F
		{
			get { return this.fField; }
			set { this.fField = value; }
		}

		#region Methods

		#region Internal Methods

		#region Read

		/// <summary>
		/// Throws unconditionally, so no caller can read the element through this method;
		/// partManager is never touched.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager)
		{
			throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
		}

		#endregion Read

		#region Write

		internal static void Write(XmlPartManagerBase partManager, string elementName)
		{
			throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
		}

		#endregion Write

		#endregion Internal Methods

		#endregion Methods
	}
}
