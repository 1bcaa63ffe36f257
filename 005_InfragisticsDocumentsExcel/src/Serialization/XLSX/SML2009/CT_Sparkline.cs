using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.Excel2006;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// A CT_Sparkline element
	/// </summary>
	internal class CT_Sparkline
	{
		// Fields
		private string fField;
		private CT_Sqref sqrefField;

		/// <summary>
		/// Creates a new CT_Sparkline instance.
		/// </summary>
		public CT_Sparkline()
		{
		}

		// Properties
		/// <summary>
		/// Gets or sets the value of the F property
		/// </summary>
		public string F
		{
			get { return this.fField; }
			set { this.fField = value; }
		}

		/// <summary>
		/// Gets or sets the Sqref child element
		/// </summary>
		public CT_Sqref Sqref
		{
			get { return this.sqrefField; }
			set { this.sqrefField = value; }
		}

		#region Methods

		#region Internal Methods

		#region Read

		/// <summary>
		/// This element has no attributes of its own; its content is the F text and the Sqref
		/// child. Calling this always throws, so callers must read that content some other way.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager)
		{
			throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
		}

		#endregion Read

		#region Write

		/// <summary>
		/// Always throws for the same reason as Read; the F text and the Sqref child have to be
		/// written by other code.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName)
		{
			throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
		}

		#endregion Write

		#endregion Internal Methods

		#endregion Methods
	}
}
