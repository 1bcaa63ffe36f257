/*
 * Builds an object model for a chartEx XML part, one handler per element, each called with the
 * part manager while the reader is on that element. The handlers share per-part state through
 * ChartExDeserializer.Push and Get. LoadChartSpace runs first and pushes the deserializer and the
 * root CT_ChartSpaceEx, which later handlers fetch as their parent. Most handlers create or read a
 * CT_* object, fetch its parent, attach the object (returning early when the parent is missing),
 * and push it so handlers for nested elements can find it. LoadChartSpace_End finishes the part
 * and stores the chart space in the workbook's deserialization cache.
 */
using System;
using System.Globalization;

using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;

using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;

using Infragistics.Documents.OfficeOpenXml.Core;
using CT_ExternalData = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ExternalData;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartExDeserializer
	{
		#region Methods

		/// <summary>
		/// Root handler: sets up the per-part state that every other handler in this class relies
		/// on.
		/// </summary>
		public static void LoadChartSpace(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			ChartExDeserializer deserializer = new ChartExDeserializer(part);
			// The short name of the part being read becomes the key under which LoadChartSpace_End
			// caches the finished chart space.
			deserializer.PartName = SerializationUtils.GetShortPartName(part.ExcelDocumentManager.ActivePart.Uri);

			// The deserializer is pushed before the chart space so LoadChartSpace_End can fetch
			// both later by type.
			ChartExDeserializer.Push(part, deserializer);

			CT_ChartSpaceEx chartSpaceEx = new CT_ChartSpaceEx();

			ChartExDeserializer.Push(part, chartSpaceEx);

		}

		/// <summary>
		/// Closing handler for the root element; it runs after all nested handlers have filled in
		/// the chart space.
		/// </summary>
		public static void LoadChartSpace_End(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			ChartExDeserializer deserializer = ChartExDeserializer.Get<ChartExDeserializer>(part, true);

			CT_ChartSpaceEx chartSpaceEx = ChartExDeserializer.Get<CT_ChartSpaceEx>(partManager, true);

			// Named references gathered while reading the chart space are handed to the workbook's
			// load manager here.
			PopulateNamedReferenceTable(part.ExcelDocumentManager.LoadManager, chartSpaceEx.NamedReferences);

			chartSpaceEx.Excel2007ChartData = part.ExcelDocumentManager.Excel2007ChartData;

			// The cache is created lazily on the workbook, so the first chart part read creates it
			// and later parts reuse it.
			if (deserializer.Workbook.ChartDeserializationCache == null)
			{
				deserializer.Workbook.ChartDeserializationCache = new ChartDeserializationCache();
			}

			// Cache entries are keyed by the short part name taken in LoadChartSpace.
			deserializer.Workbook.ChartDeserializationCache._Charts.Add(deserializer.PartName, chartSpaceEx);
		}

		/// <summary>
		/// Attaches an empty CT_ChartData to the chart space and pushes it so LoadExternalData and
		/// LoadData can find it as their parent.
		/// </summary>
		public static void LoadChartData(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_ChartData chartData = new CT_ChartData();

			CT_ChartSpaceEx chartSpaceEx = ChartExDeserializer.Get<CT_ChartSpaceEx>(part, true);

			if (chartSpaceEx == null)
				return;

			chartSpaceEx.ChartData = chartData;

			ChartExDeserializer.Push(part, chartData);

		}

		/// <summary>
		/// Attaches an empty CT_ChartEx to the chart space; LoadTitle, LoadPlotArea and LoadLegend
		/// later fetch it as their parent.
		/// </summary>
		public static void LoadChart(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_ChartEx chartEx = new CT_ChartEx();

			CT_ChartSpaceEx chartSpaceEx = ChartExDeserializer.Get<CT_ChartSpaceEx>(part, true);

			if (chartSpaceEx == null)
				return;

			chartSpaceEx.Chart = chartEx;

			ChartExDeserializer.Push(part, chartEx);
		}

        /// <summary>
        /// Shape properties can belong to any of the parent types listed below, so the parent is
        /// found by type instead of being fetched directly.
        /// </summary>
        public static void LoadSpPr(XmlPartManagerBase partManager)
        {
            #region Parent Types
            Type[] parentTypes = new Type[] {
				typeof(CT_ChartSpaceEx),
				typeof(CT_ChartTitle),
				typeof(CT_PlotAreaEx),
				typeof(CT_PlotSurface),
				typeof(CT_Series),
				typeof(CT_DataPoint),
				typeof(CT_DataLabels),
				typeof(CT_DataLabel),
				typeof(CT_Axis),
				typeof(CT_AxisTitle),
				typeof(CT_AxisUnitsLabel),
				typeof(CT_Gridlines),
				typeof(CT_LegendEx),
				typeof(CT_FormatOverride),
			};
            #endregion // Parent Types

            ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			ST_BlackWhiteMode? bwMode;

			// Only the black-and-white mode attribute is read here; the new object is given that
			// value.
			CT_ShapeProperties_DML.Read(part, out bwMode);

			CT_ShapeProperties_DML shapeProperties = new CT_ShapeProperties_DML()
			{
				BwMode = bwMode
			};

			// When no parent of a listed type is found, the object is still pushed so its child
			// elements have a target, but it is not attached to anything.
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(part, parentTypes, false);

			if (parent != null)
				parent.SetProperty(ElementPropertyIds.ShapeProperties, shapeProperties);

			ChartExDeserializer.Push(part, shapeProperties);


		}

		/// <summary>
		/// Same parent lookup as LoadSpPr, over a shorter list of types that can carry text
		/// properties.
		/// </summary>
		public static void LoadTxPr(XmlPartManagerBase partManager)
		{
			#region Parent Types
			Type[] parentTypes = new Type[] {
				typeof(CT_ChartSpaceEx),
				typeof(CT_ChartTitle),
				typeof(CT_DataLabels),
				typeof(CT_DataLabel),
				typeof(CT_Axis),
				typeof(CT_AxisTitle),
				typeof(CT_AxisUnitsLabel),
				typeof(CT_LegendEx),
			};
			#endregion // Parent Types

			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_TextBody_DML textProperties = new CT_TextBody_DML();

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(part, parentTypes, false);

			if (parent != null)
				parent.SetProperty(ElementPropertyIds.TextProperties, textProperties);

			ChartExDeserializer.Push(part, textProperties);
		}

		public static void LoadClrMapOvr(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			// Unlike most handlers here, the color mapping is read before the parent check, so its
			// attributes are consumed even when there is no chart space.
			CT_ColorMapping clrMapOvr = CT_ColorMapping.Read(partManager);

			CT_ChartSpaceEx chartSpaceEx = ChartExDeserializer.Get<CT_ChartSpaceEx>(part, true);

			if (chartSpaceEx == null)
				return;

			chartSpaceEx.ClrMapOvr = clrMapOvr;

			ChartExDeserializer.Push(part, clrMapOvr);
		}

       /// <summary>
       /// The new wrapper is given the chart space's FmtOvrs value instead of being assigned to a
       /// property of the chart space.
       /// </summary>
       public static void LoadFmtOvrs(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

            CT_FormatOverrides fmtOvrs = new CT_FormatOverrides();

            CT_ChartSpaceEx chartSpaceEx = ChartExDeserializer.Get<CT_ChartSpaceEx>(part, true);

            if (chartSpaceEx == null)
                return;

            fmtOvrs.FmtOvr = chartSpaceEx.FmtOvrs;

            ChartExDeserializer.Push(part, fmtOvrs);
        }

		public static void LoadPrintSettings(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

            CT_PrintSettingsEx chartSpacePrintSettings = new CT_PrintSettingsEx();

            CT_ChartSpaceEx chartSpaceEx = ChartExDeserializer.Get<CT_ChartSpaceEx>(part, true);

            if (chartSpaceEx == null)
                return;

            chartSpaceEx.PrintSettings = chartSpacePrintSettings;

            ChartExDeserializer.Push(part, chartSpacePrintSettings);
        }

		/// <summary>
		/// Extension lists can appear under almost every element, so this list covers the most
		/// parent types of any handler here.
		/// </summary>
		public static void LoadExtLst(XmlPartManagerBase partManager)
		{
			#region Parent Types
			Type[] parentTypes = new Type[] {
				typeof(CT_ChartSpaceEx),
				typeof(CT_ChartData),
				typeof(CT_Data),
				typeof(CT_ChartEx),
				typeof(CT_ChartTitle),
				typeof(CT_PlotAreaEx),
				typeof(CT_PlotAreaRegion),
				typeof(CT_PlotSurface),
				typeof(CT_Series),
				typeof(CT_DataPoint),
				typeof(CT_DataLabels),
				typeof(CT_DataLabel),
				typeof(CT_SeriesLayoutProperties),
				typeof(CT_Axis),
				typeof(CT_AxisTitle),
				typeof(CT_AxisUnits),
				typeof(CT_AxisUnitsLabel),
				typeof(CT_Gridlines),
				typeof(CT_TickMarks),
				typeof(CT_TickLabels),
				typeof(CT_LegendEx),
				typeof(CT_FormatOverride)
			};
			#endregion // Parent Types

			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_ExtensionList extLst = new CT_ExtensionList();

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(part, parentTypes, false);

			if (parent != null)
				parent.SetProperty(ElementPropertyIds.ExtensionList, extLst);

			ChartExDeserializer.Push(part, extLst);

		}

		/// <summary>
		/// Nothing is pushed, so this handler expects no nested elements that need the external
		/// data as a parent.
		/// </summary>
		public static void LoadExternalData(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			bool? autoUpdate;

			String Id;

			CT_ExternalData.Read(part, out autoUpdate, out Id);

			CT_ExternalDataEx externalDataEx = new CT_ExternalDataEx()
			{
				Id = Id
			};

			// AutoUpdate is set only when the attribute was present; otherwise it keeps its
			// default.
			if (autoUpdate.HasValue)
				externalDataEx.AutoUpdate = (CT_Boolean)autoUpdate.Value;

			CT_ChartData chartData = ChartExDeserializer.Get<CT_ChartData>(part, true);

			if (chartData == null)
				return;

			chartData.ExternalData = externalDataEx;
		}

		/// <summary>
		/// A chart data element can hold several data entries, so each is added to the Data
		/// collection rather than assigned.
		/// </summary>
		public static void LoadData(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			UInt32 Id;

			CT_Data.Read(part, out Id);

			CT_Data Data = new CT_Data()
			{
				Id = Id
			};

			CT_ChartData chartData = ChartExDeserializer.Get<CT_ChartData>(part, true);

			if (chartData == null)
				return;

			chartData.Data.Add(Data);

			ChartExDeserializer.Push(part, Data);
		}

		/// <summary>
		/// Attaches a numeric dimension to the most recent CT_Data; LoadLvl later adds levels to
		/// it.
		/// </summary>
		public static void LoadNumDim(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_Data data = ChartExDeserializer.Get<CT_Data>(part, true);

			if (data == null)
				return;

			ST_NumericDimensionType type;

			CT_NumericDimension.Read(part, out type);

			CT_NumericDimension numDim = new CT_NumericDimension()
			{
				Type = type
			};

			data.NumDim = numDim;

			ChartExDeserializer.Push(part, numDim);
		}

		public static void LoadStrDim(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_Data data = ChartExDeserializer.Get<CT_Data>(part, true);

			if (data == null)
				return;

			ST_StringDimensionType type;

			CT_StringDimension.Read(part, out type);

			CT_StringDimension strDim = new CT_StringDimension()
			{
				Type = type
			};

			// The dimension type decides which slot the dimension fills: cat goes to StrDim and
			// colorStr to StrDimColor. For any other type the dimension is attached to nothing but
			// is still pushed so its child elements have a parent.
			switch (type)
			{
				case ST_StringDimensionType.cat:
					data.StrDim = strDim;
					break;

				case ST_StringDimensionType.colorStr:
					data.StrDimColor = strDim;
					break;
			}

			ChartExDeserializer.Push(part, strDim);
		}

        /// <summary>
        /// Formula handler shared by numeric dimensions, string dimensions and text data; the first
        /// matching parent receives it under ElementPropertyIds.Formula.
        /// </summary>
        public static void LoadF(XmlPartManagerBase partManager)
        {
            #region Parent Types
            Type[] parentTypes = new Type[] { 
				typeof(CT_NumericDimension), 
                typeof(CT_StringDimension), 
				typeof(CT_TextData),
            };
            #endregion // Parent Types

            ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_Formula f = CT_Formula.Read(partManager);

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(part, parentTypes, false);

			if (parent != null)
				parent.SetProperty(ElementPropertyIds.Formula, f);
			
			ChartExDeserializer.Push(part, f);
       
        }

        /// <summary>
        /// Reads with CT_Formula.Read like LoadF, but stores the result under
        /// ElementPropertyIds.NumFmt, and only on dimensions.
        /// </summary>
        public static void LoadNf(XmlPartManagerBase partManager)
        {
            #region Parent Types
            Type[] parentTypes = new Type[] { 
				typeof(CT_NumericDimension), 
				typeof(CT_StringDimension), 
            };
            #endregion // Parent Types

            ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_Formula nf = CT_Formula.Read(partManager);

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(part, parentTypes, false);

			if (parent != null)
				parent.SetProperty(ElementPropertyIds.NumFmt, nf);
		
			ChartExDeserializer.Push(part, nf);
        
        }

		/// <summary>
		/// Levels are added in document order to the numeric dimension pushed by LoadNumDim.
		/// </summary>
		public static void LoadLvl(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_NumericDimension numDim = ChartExDeserializer.Get<CT_NumericDimension>(part, true);

			if (numDim == null)
				return;

			UInt32 ptCount;

			String formatCode;

			String name;

			// Reads the point count, format code and name attributes of the level.
			CT_NumericLevel.Read(partManager, out ptCount, out formatCode, out name);

			CT_NumericLevel numLevel = new CT_NumericLevel()
			{
				FormatCode = formatCode,
				Name = name,
				PtCount = ptCount
			};

			numDim.Lvl.Add(numLevel);

			ChartExDeserializer.Push(part, numLevel);
		}
		/// <summary>
		/// Point handler: the value is taken from the element's text, not from an attribute.
		/// </summary>
		public static void LoadPt(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_NumericLevel lvl = ChartExDeserializer.Get<CT_NumericLevel>(part, true);

			if (lvl == null)
				return;

			CT_NumericValue pt = CT_NumericValue.Read(partManager);

			String body = partManager.XmlReadManager.CurrentElementValue;

			double d;

			// Parsing uses the invariant culture, so a body such as 3.5 reads as 3.5 on any
			// machine. When the text does not parse, TryParse leaves d at 0 and the point gets the
			// value 0.
			bool parseResult = !Double.TryParse(body, NumberStyles.Float, CultureInfo.InvariantCulture, out d);

			pt.Value = d;

			// Points are not pushed, so no nested element can use a point as its parent.
			lvl.Pt.Add(pt);
		}

		/// <summary>
		/// One title element serves both axes and the chart; an axis found on the stack takes
		/// precedence.
		/// </summary>
		public static void LoadTitle(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_ChartTitle _value;

			object pushObj = null;

			CT_Axis axis = ChartExDeserializer.Get<CT_Axis>(part, false);

			// For an axis title no attributes are read; an empty CT_AxisTitle is attached.
			if (axis != null)
			{
				CT_AxisTitle axisTitle = new CT_AxisTitle();

				axis.Title = axisTitle;

				pushObj = axisTitle;
			}

			else
			{
				// The chart title's attributes are read before checking for a chart, so they are
				// consumed even when no CT_ChartEx is found.
				_value = CT_ChartTitle.Read(partManager);

				CT_ChartEx chartEx = ChartExDeserializer.Get<CT_ChartEx>(part, false);

				if (chartEx != null)
				{
					chartEx.Title = _value;

					pushObj = _value;
				}
			}

			// With neither an axis nor a chart found, nothing is pushed and child elements of this
			// title find no parent of these types.
			if (pushObj != null)
				ChartExDeserializer.Push(part, pushObj);
		}

		public static void LoadPlotArea(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_PlotAreaEx _value = new CT_PlotAreaEx();

			CT_ChartEx chartEx = ChartExDeserializer.Get<CT_ChartEx>(part, true);

			if (chartEx == null)
				return;

			chartEx.PlotArea = _value;
			
			ChartExDeserializer.Push(part, _value);
		}

		/// <summary>
		/// The chart is checked before the legend is read, so the legend's attributes are not read
		/// when no chart is present.
		/// </summary>
		public static void LoadLegend(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_ChartEx chartEx = ChartExDeserializer.Get<CT_ChartEx>(part, true);

			if (chartEx == null)
				return;

			CT_LegendEx _value = CT_LegendEx.Read(partManager);

			chartEx.Legend = _value;

			ChartExDeserializer.Push(part, _value);
		}


		/// <summary>
		/// A text element can belong to chart titles, series, axis titles and axis unit labels; the
		/// parent receives it under ElementPropertyIds.Text.
		/// </summary>
		public static void LoadTx(XmlPartManagerBase partManager)
        {
            #region Parent Types
            Type[] parentTypes = new Type[] { 
				typeof(CT_ChartTitle),
				typeof(CT_Series),
				typeof(CT_AxisTitle),
				typeof(CT_AxisUnitsLabel)
			};
            #endregion // Parent Types

            ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

			CT_Text tx = new CT_Text();

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(part, parentTypes, false);

			if (parent != null)
				parent.SetProperty(ElementPropertyIds.Text, tx);

			ChartExDeserializer.Push(part, tx);
        }

		/// <summary>
		/// Text data hangs off the CT_Text pushed by LoadTx and is pushed so LoadF can attach a
		/// formula to it.
		/// </summary>
		public static void LoadTxData(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager part = partManager as ObjectModelChartExPartManager;

            CT_Text _parent = ChartExDeserializer.Get<CT_Text>(part, true);

            if (_parent == null)
                return;

            CT_TextData _value = new CT_TextData();
			
			_parent.TxData = _value;
	
            ChartExDeserializer.Push(part, _value);
        }
		#endregion // Methods
	}
}
