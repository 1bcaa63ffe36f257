namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	using System;
    using System.Collections.Generic;

	using Infragistics.Documents.OfficeOpenXml;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


	/// <summary>
	/// This class represents the &lt;ignoredErrors&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_IgnoredErrors_SML2009
	{
		public CT_IgnoredErrors_SML2009()
		{
		}

		#region Private Members

        /// <summary>
        /// Holds the ignoredError items from the base spreadsheet namespace; null until assigned.
        /// </summary>
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_IgnoredError> ignoredErrorField;
        private CT_ExtensionList extLstField = null;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

		public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_IgnoredError> IgnoredError
		{
			get { return this.ignoredErrorField; }
			set { this.ignoredErrorField = value; }
		}

        /// <summary>
        /// This class represents the &lt;ext&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.This element in declared with a cardinality of [0, 1] in its parent element which is located in the  &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace
        /// </summary>
        public CT_ExtensionList ExtLst
        {
            get { return this.extLstField; }
            set { this.extLstField = value; }
        }

		#endregion // Public Properties

		#region Read/Write Methods

		/// <summary>
		/// Always throws, because the element has no attributes; its children must be read
		/// elsewhere.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager )
        {
            throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

		/// <summary>
		/// Always throws, so callers must open this element themselves before writing its children.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName )
        {
            throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }

		#endregion // Read/Write Methods

    }
}
