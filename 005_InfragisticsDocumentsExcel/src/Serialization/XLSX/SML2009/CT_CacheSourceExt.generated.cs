namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	using System;

	using Infragistics.Documents.OfficeOpenXml;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


	/// <summary>
	/// This class represents the &lt;cacheSourceExt&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_CacheSourceExt
	{
		public CT_CacheSourceExt()
		{
		}

		#region Private Members

        /// <summary>
        /// One connection is held here even though the element may repeat; stays null until
        /// assigned.
        /// </summary>
        private CT_SourceConnection sourceConnectionField = null;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

        /// <summary>
        /// This class represents the &lt;sourceConnection&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.This element in declared with a cardinality of [0, &#160;unbounded] in its parent element which is located in the  &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace
        /// </summary>
        public CT_SourceConnection SourceConnection
        {
            get { return this.sourceConnectionField; }
            set { this.sourceConnectionField = value; }
        }

		#endregion // Public Properties

		#region Read/Write Methods

		/// <summary>
		/// Always throws, because this element carries no attributes to read; callers must handle
		/// its child elements directly.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager )
        {
            throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

		/// <summary>
		/// Always throws for the same reason, so callers must open and write this element
		/// themselves.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName )
        {
            throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }

		#endregion // Read/Write Methods

    }
}
