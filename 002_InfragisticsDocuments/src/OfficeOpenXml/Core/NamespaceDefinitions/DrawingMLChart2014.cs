/*
 * Describes the 2014 chartex namespace, with prefix cx, as one shared object that returns the same
 * URI for every conformance class. It holds a single element constant and a read and write pair
 * for a chart reference element that carries a relationship id. The pair matches the one in
 * DrawingMLChart, except that the element is opened under cx and this namespace is declared on it.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	internal sealed class DrawingMLChart2014 : XmlNamespaceDefinitionBase
	{
		#region Default Singleton

		public static readonly DrawingMLChart2014 Instance = new DrawingMLChart2014();

		private DrawingMLChart2014()
		{
		}

		#endregion Default Singleton

		#region Base class overrides

		/// <summary>
		/// NamespaceTransitional and NamespaceStrict hold the same string, so every conformance
		/// value, including any that matches neither case, yields the same URI.
		/// </summary>
		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					return NamespaceTransitional;
				case ST_ConformanceClass.strict:
					return NamespaceStrict;
			}

			// default to transitional
			//
			return NamespaceTransitional;
		}

		public override string NamespacePrefix
		{
			get
			{
				return _NamespacePrefix;
			}
		}
		#endregion // Base class overrides
		#region Namespace Declarations
		#region Namespaces
        /// <summary>
		///  "http://schemas.microsoft.com/office/drawing/2014/chartex"
		/// </summary>
		private const string NamespaceTransitional = "http://schemas.microsoft.com/office/drawing/2014/chartex";

		/// <summary>
		///  "http://schemas.microsoft.com/office/drawing/2014/chartex"
		/// </summary>
		private const string NamespaceStrict = "http://schemas.microsoft.com/office/drawing/2014/chartex";
        #endregion //Namespaces

		#region Prefixes

		internal const string _NamespacePrefix = "cx";

        /// <summary>
        /// Equal to both URI constants above, so it matches whatever GetNamespaceUri returns.
        /// </summary>
        internal const string Namespace = @"http://schemas.microsoft.com/office/drawing/2014/chartex";

		#endregion // Prefixes

	    #region Namespace local name declarations	    

	    /// <summary>
	    /// Shares its name with DrawingMLChart.chart but has a different string, so code that uses
	    /// both classes must qualify the name.
	    /// </summary>
	    internal const string chart = "http://schemas.microsoft.com/office/drawing/2014/chartex/chart";
        #endregion
        #endregion

        #region Public Methods
        /// <summary>
        /// Same lookup as DrawingMLChart.ReadChartElement: the relationship id is fetched through
        /// GetOnlyAttributeValue and passed out unchanged through idValue.
        /// </summary>
        public static void ReadChartElement(PartManagers.XmlPartManagerBase partManager, out string idValue)
        {
            idValue = partManager.GetOnlyAttributeValue(OfficeDocumentRelationships.id);
        }

        /// <summary>
        /// Opens the chart element under cx, declares cx and the relationships namespace, then
        /// writes the id attribute, which may be null. The element is left open for the caller to
        /// close.
        /// </summary>
        public static void WriteChartElement(PartManagers.XmlPartManagerBase partManager, string idValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(chart, _NamespacePrefix);
            partManager.XmlWriteManager.WriteNamespaceDeclaration(DrawingMLChart2014.Instance, false);
            partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentRelationships.Instance, false);
            partManager.XmlWriteManager.WriteAttribute(OfficeDocumentRelationships.id, idValue);
        }

        #endregion Public Methods
    }
}
