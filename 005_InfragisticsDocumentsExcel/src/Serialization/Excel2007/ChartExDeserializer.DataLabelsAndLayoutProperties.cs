/*
 * Static handlers that each turn one ChartEx XML element into an object-model instance and attach
 * it to the object already under construction. Each handler casts the part manager to
 * ObjectModelChartExPartManager and asks Get<T> for the expected parent type, returning early when
 * none is there. Handlers for container elements then Push their new object, and handlers for
 * nested elements fetch it back by type. For example, LoadBinning pushes a CT_Binning that
 * LoadBinSize and LoadBinCount later retrieve. Elements that can sit under several parents use
 * SerializationUtils.GetISupportSetPropertyImpl with a list of candidate types and hand the value
 * over through SetProperty with an ElementPropertyIds key.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartExDeserializer
	{
		/// <summary>
		/// Appends an axis id to the enclosing series; a series may collect several, one per
		/// element read.
		/// </summary>
		public static void LoadAxisId(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager opm = partManager as ObjectModelChartExPartManager;
			CT_Series ser = Get<CT_Series>(opm, true);
			if (ser == null)
				return;
			// The id is read only after the parent check, so an axis id element with no CT_Series
			// in context is skipped without reading it.
			ST_AxisId st = ST_AxisId.Read(opm);
			ser.AxisIds.Add(st);
		}
		/// <summary>
		/// LoadMinColor, LoadMidColor and LoadMaxColor differ only in which CT_ValueColors slot
		/// receives the new solid fill.
		/// </summary>
		public static void LoadMinColor(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager opm = partManager as ObjectModelChartExPartManager;
			CT_ValueColors cvc = Get<CT_ValueColors>(opm, true);
			if (cvc == null)
				return;
			var solid = new CT_SolidColorFillProperties();
			cvc.MinColor = solid;

			// Pushed so the fill's nested color elements have a target; nothing fills it before
			// this point.
			Push(opm, solid);
		}
		public static void LoadMidColor(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager opm = partManager as ObjectModelChartExPartManager;
			CT_ValueColors cvc = Get<CT_ValueColors>(opm, true);
			if (cvc == null)
				return;
			var solid = new CT_SolidColorFillProperties();
			cvc.MidColor = solid;

			Push(opm, solid);
		}
		public static void LoadMaxColor(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager opm = partManager as ObjectModelChartExPartManager;
			CT_ValueColors cvc = Get<CT_ValueColors>(opm, true);
			if (cvc == null)
				return;
			var solid = new CT_SolidColorFillProperties();
			cvc.MaxColor = solid;

			Push(opm, solid);
		}
		/// <summary>
		/// The min and max slots both take a CT_ValueColorEndPosition and the mid slot takes a
		/// CT_ValueColorMiddlePosition. This is why LoadNumber and LoadPercent search for either of
		/// these two types.
		/// </summary>
		public static void LoadMin(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager opm = partManager as ObjectModelChartExPartManager;
			CT_ValueColorPositions cvcp = Get<CT_ValueColorPositions>(opm, true);
			if (cvcp == null)
				return;
			CT_ValueColorEndPosition cvcep = new CT_ValueColorEndPosition();
			cvcp.Min = cvcep;

			Push(opm, cvcep);
		}
		public static void LoadMid(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager opm = partManager as ObjectModelChartExPartManager;
			CT_ValueColorPositions cvcp = Get<CT_ValueColorPositions>(opm, true);
			if (cvcp == null)
				return;
			CT_ValueColorMiddlePosition cvcep = new CT_ValueColorMiddlePosition();
			cvcp.Mid = cvcep;
			Push(opm, cvcep);
		}
		public static void LoadMax(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager opm = partManager as ObjectModelChartExPartManager;
			CT_ValueColorPositions cvcp = Get<CT_ValueColorPositions>(opm, true);
			if (cvcp == null)
				return;
			CT_ValueColorEndPosition cvcep = new CT_ValueColorEndPosition();
			cvcp.Max = cvcep;
			Push(opm, cvcep);
		}
		/// <summary>
		/// Only end positions, meaning min and max, accept an extreme value. The new object is
		/// attached but not pushed, so no handler can later retrieve it by type.
		/// </summary>
		public static void LoadExtremeValue(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager opm = partManager as ObjectModelChartExPartManager;
			CT_ValueColorEndPosition cvcep = Get<CT_ValueColorEndPosition>(opm, true);
			if (cvcep == null)
				return;
			CT_ExtremeValueColorPosition cevcp = new CT_ExtremeValueColorPosition();
			cvcep.ExtremeValue = cevcp;
		}
		/// <summary>
		/// Reads the numeric position and gives it to whichever end or middle position is in
		/// context. When neither is found, the value is read and then dropped.
		/// </summary>
		public static void LoadNumber(XmlPartManagerBase partManager)
		{
			var types = new System.Type[] { typeof(CT_ValueColorEndPosition),
			typeof(CT_ValueColorMiddlePosition)};
			ObjectModelChartExPartManager opm = partManager as ObjectModelChartExPartManager;
			double _Val;
			CT_NumberColorPosition.Read(opm, out _Val);

			CT_NumberColorPosition _new = new CT_NumberColorPosition
			{
				Val = _Val
			};

			// The third argument is false here, whereas most Get<T> lookups in this file pass
			// true.
			ISupportSetProperty iosp = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
			if (iosp != null)
			{
				iosp.SetProperty(ElementPropertyIds.NumberColorPosition, _new);
			}
		}
		/// <summary>
		/// Same flow as LoadNumber, but the value is stored under the percentage key rather than
		/// the number key.
		/// </summary>
		public static void LoadPercent(XmlPartManagerBase partManager)
		{
			var types = new System.Type[] { typeof(CT_ValueColorEndPosition),
			typeof(CT_ValueColorMiddlePosition)};
			ObjectModelChartExPartManager opm = partManager as ObjectModelChartExPartManager;
			double _Val;
			CT_PercentageColorPosition.Read(opm, out _Val);

			CT_PercentageColorPosition _new = new CT_PercentageColorPosition
			{
				Val = _Val
			};

			ISupportSetProperty iosp = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
			if (iosp != null)
			{
				iosp.SetProperty(ElementPropertyIds.PercentageColorPosition, _new);
			}
		}
		#region Element Data Labels
		/// <summary>
		/// A number format can belong to a data-labels group, a single data label or an axis, and
		/// all three are accepted as targets.
		/// </summary>
		public static void LoadNumFmt(XmlPartManagerBase partManager)
		{
			var types = new System.Type[] { typeof(CT_DataLabels),
			typeof(CT_DataLabel),
			typeof(CT_Axis)};
			var opm = partManager as ObjectModelChartExPartManager;
			string formatCode;
			bool? sourceLinked;
			// Format code and the nullable source-linked flag come from the element, and an absent
			// flag stays null.
			CT_NumberFormat.Read(opm, out formatCode, out sourceLinked);
			var numFmt = new CT_NumberFormat
			{
				FormatCode = formatCode,
				SourceLinked = sourceLinked
			};

			ISupportSetProperty iosp = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
			if (iosp != null)
			{
				iosp.SetProperty(ElementPropertyIds.NumberFormat, numFmt);
			}
		}

		/// <summary>
		/// The same element name is handled in two ways, depending on context.
		/// </summary>
		public static void LoadVisibility(XmlPartManagerBase partManager)
		{
			var types = new System.Type[] { typeof(CT_DataLabels),
			typeof(CT_DataLabel)};
			var opm = partManager as ObjectModelChartExPartManager;
			// Series layout properties are checked first. When they are present, the element is
			// read as series element visibilities and the data label path is skipped entirely.
			var layoutProps = Get<CT_SeriesLayoutProperties>(opm, false);
			if (layoutProps != null)
			{
				CT_SeriesElementVisibilities visibility = CT_SeriesElementVisibilities.Read(opm);
				layoutProps.Visibility = visibility;
				return;
			}

			// The data label case reads the three nullable flags only after a label target is
			// found.
			ISupportSetProperty iosp = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
			if (iosp == null)
				return;
			bool? seriesName;
			bool? categoryName;
			bool? value;
			CT_DataLabelVisibilities.Read(opm, out seriesName, out categoryName, out value);
			var _new = new CT_DataLabelVisibilities
			{
				Value = value,
				CategoryName = categoryName,
				SeriesName = seriesName
			};

			iosp.SetProperty(ElementPropertyIds.DataLabelVisibilities, _new);
		}
		public static void LoadSeparator(XmlPartManagerBase partManager)
		{
			var types = new System.Type[] { typeof(CT_DataLabels),
			typeof(CT_DataLabel)};
			var opm = partManager as ObjectModelChartExPartManager;
			// The separator is the element's text value, not an attribute, and it is passed
			// through as read.
			string val = partManager.XmlReadManager.CurrentElementValue;
			ISupportSetProperty iosp = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
			if (iosp != null)
			{
				iosp.SetProperty(ElementPropertyIds.DataLabelSeparator, val);
			}
		}
		/// <summary>
		/// Adds an individual label override, with its index and optional position, to the
		/// enclosing labels group. It is then pushed so that later elements such as number format,
		/// visibility and separator can target this label.
		/// </summary>
		public static void LoadDataLabel(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_DataLabels dlbls = Get<CT_DataLabels>(opm, true);
			if (dlbls == null)
				return;

			uint idx;
			ST_DataLabelPos? pos;

			CT_DataLabel.Read(opm, out idx, out pos);

			var _new = new CT_DataLabel
			{
				Idx = idx,
				Pos = pos
			};

			dlbls.DataLabels.Add(_new);

			Push(opm, _new);
		}
		public static void LoadDataLabelHidden(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			uint idx;
			// The index is read before the parent lookup, so it is consumed even when no
			// CT_DataLabels is in context.
			CT_DataLabelHidden.Read(opm, out idx);

			CT_DataLabelHidden dlh = new CT_DataLabelHidden
			{
				Idx = idx
			};

			CT_DataLabels dlbls = Get<CT_DataLabels>(opm, true);
			if (dlbls == null)
				return;
			dlbls.HiddenDataLabels.Add(dlh);
		}
		#endregion
		#region Element SeriesLayoutProperties
		/// <summary>
		/// Layout handlers from here to LoadSubtotals all attach to the CT_SeriesLayoutProperties
		/// in context. Only binning, geography and subtotals are pushed as containers.
		/// </summary>
		public static void LoadParentLabelLayout(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_SeriesLayoutProperties slp = Get<CT_SeriesLayoutProperties>(opm, true);
			if (slp == null)
				return;
			ST_ParentLabelLayout layout;
			CT_ParentLabelLayout.Read(opm, out layout);
			var _new = new CT_ParentLabelLayout
			{
				Val = layout
			};
			slp.ParentLabelLayout = _new;
		}
		public static void LoadRegionLabelLayout(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_SeriesLayoutProperties slp = Get<CT_SeriesLayoutProperties>(opm, true);
			if (slp == null)
				return;
			ST_RegionLabelLayout layout;
			CT_RegionLabelLayout.Read(opm, out layout);

			var _new = new CT_RegionLabelLayout
			{
				Val = layout
			};
			slp.RegionLabelLayout = _new;
		}
		public static void LoadAggregation(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_SeriesLayoutProperties slp = Get<CT_SeriesLayoutProperties>(opm, true);
			if (slp == null)
				return;
			// Aggregation is stored as an empty marker object, and nothing further is read for it
			// here.
			CT_Aggregation agg = new CT_Aggregation();
			slp.Aggregation = agg;
		}
		public static void LoadBinning(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_SeriesLayoutProperties slp = Get<CT_SeriesLayoutProperties>(opm, true);
			if (slp == null)
				return;
			CT_Binning bin = CT_Binning.Read(opm);
			slp.Binning = bin;

			// Pushed so that LoadBinSize and LoadBinCount can find this instance.
			Push(opm, bin);
		}
		public static void LoadGeography(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_SeriesLayoutProperties slp = Get<CT_SeriesLayoutProperties>(opm, true);
			if (slp == null)
				return;
			CT_Geography geo = CT_Geography.Read(opm);
			slp.Geography = geo;

			Push(opm, geo);
		}
		/// <summary>
		/// The quartile method is nullable and stays null when the element does not specify it.
		/// </summary>
		public static void LoadStatistics(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_SeriesLayoutProperties slp = Get<CT_SeriesLayoutProperties>(opm, true);
			if (slp == null)
				return;
			ST_QuartileMethod? quartMeth;

			CT_Statistics.Read(opm, out quartMeth);

			var _new = new CT_Statistics
			{
				QuartileMethod = quartMeth
			};

			slp.Statistics = _new;
		}
		public static void LoadSubtotals(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_SeriesLayoutProperties slp = Get<CT_SeriesLayoutProperties>(opm, true);
			if (slp == null)
				return;
			CT_Subtotals sub = new CT_Subtotals();
			slp.Subtotals = sub;
			Push(opm, sub);
		}
		#endregion
		#region Binning
		/// <summary>
		/// Bin size and bin count each fill their own property on the pushed CT_Binning.
		/// </summary>
		public static void LoadBinSize(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_Binning bin = Get<CT_Binning>(opm, true);
			if (bin == null)
				return;
			double? size;
			// The reader's result decides whether a size is present; a null result leaves BinSize
			// as it was.
			size = null;
			CT_Binning.ReadBinSize(opm, out size);
			if (size != null)
				bin.BinSize = new CT_Double
				{
					Val = size.Value
				};
		}
		/// <summary>
		/// Same flow as LoadBinSize, but for an unsigned count wrapped in CT_UnsignedInt.
		/// </summary>
		public static void LoadBinCount(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_Binning bin = Get<CT_Binning>(opm, true);
			if (bin == null)
				return;
			uint? size;
			size = null;
			CT_Binning.ReadBinCount(opm, out size);
			if (size != null)
				bin.BinCount = new CT_UnsignedInt
				{
					Val = size.Value
				};
		}
		#endregion
		#region Geography
		/// <summary>
		/// Reads the provider attribute into a new geo cache, then attaches it to the geography
		/// pushed by LoadGeography.
		/// </summary>
		public static void LoadGeoCache(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			string provider;

			CT_GeoCache.Read(opm, out provider);
			var _new = new CT_GeoCache
			{
				Provider = provider
			};

			// The element is read before this lookup, so with no CT_Geography in context the
			// parsed cache is discarded.
			CT_Geography geo = Get<CT_Geography>(opm, true);
			if (geo == null)
				return;
			geo.GeoCache = _new;

			Push(opm, _new);
		}
		/// <summary>
		/// Pushed so the two query-result handlers below can find the CT_Clear.
		/// </summary>
		public static void LoadClear(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_GeoCache cache = Get<CT_GeoCache>(opm, true);
			if (cache == null)
				return;
			CT_Clear clear = new CT_Clear();
			cache.Clear = clear;
			Push(opm, clear);
		}
		/// <summary>
		/// Nothing new is attached to the CT_Clear. A wrapper is created, given the CT_Clear's
		/// existing GeoLocationQueryResults, and pushed for nested result elements.
		/// </summary>
		public static void LoadGeoLocationQueryResults(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_Clear clear = Get<CT_Clear>(opm, true);
			if (clear == null)
				return;
			CT_GeoLocationQueryResults query = new CT_GeoLocationQueryResults();
			query.GeoLocationQueryResult = clear.GeoLocationQueryResults;
			Push(opm, query);
		}
		/// <summary>
		/// Mirrors LoadGeoLocationQueryResults for the CT_Clear's GeoDataEntityQueryResults.
		/// </summary>
		public static void LoadGeoDataEntityQueryResults(XmlPartManagerBase partManager)
		{
			var opm = partManager as ObjectModelChartExPartManager;
			CT_Clear clear = Get<CT_Clear>(opm, true);
			if (clear == null)
				return;
			CT_GeoDataEntityQueryResults query = new CT_GeoDataEntityQueryResults();
			query.GeoDataEntityQueryResult = clear.GeoDataEntityQueryResults;
			Push(opm, query);
		}
		#endregion
	}
}
