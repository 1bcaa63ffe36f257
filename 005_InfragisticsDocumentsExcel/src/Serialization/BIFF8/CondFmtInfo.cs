using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	#region WorkbookCFInfo

	/// <summary>
	/// Caches information about conditional formats from records in the stream.
	/// </summary>
	internal class WorkbookCFInfo
	{
		#region Member fields

		private Dictionary<Worksheet, WorksheetCFInfo> _worksheetInfos;

		#endregion // Member fields

		#region Methods

		/// <summary>
		/// Creates the dictionary and the sheet's entry on first use, so this never returns null.
		/// </summary>
		public WorksheetCFInfo GetWorksheetInfo( Worksheet ws )
		{
			if ( _worksheetInfos == null )
                _worksheetInfos = new Dictionary<Worksheet, WorksheetCFInfo>();

			WorksheetCFInfo info = null;
			if ( _worksheetInfos.TryGetValue( ws, out info ) == false )
			{
				info = new WorksheetCFInfo( ws );
				_worksheetInfos.Add( ws, info );
			}

			return info;
		}

		/// <summary>
		/// Why is this used instead of calling Worksheet.ConditionalFormats
		/// Because the Worksheet CF's get set after all records are processed,
		/// which would cause the CF records to be processed after the records they reference
		/// which causes deflexification of formulas to fail because at that point it has
		/// no info about the subsequent records.
		/// </summary>
		public IList<CondFmtWrapper> GetCondFmts( Worksheet ws )
		{
			// Needs GetWorksheetInfo to have run at least once before, or _worksheetInfos is still
			// null; a sheet without an entry returns null, not an empty list.
			WorksheetCFInfo info = null;
			if ( _worksheetInfos.TryGetValue( ws, out info ) )
				return info.GetAllCondFmts();

			return null;
		}

		#endregion // Methods
	}

	#endregion // WorkbookCFInfo

	#region WorksheetCFInfo

	/// <summary>
	/// Caches information, for a worksheet, about conditional formats from records in the stream.
	/// </summary>
	internal class WorksheetCFInfo
	{
		#region Member fields

		private Dictionary<int, CondFmtWrapper> _condFmts;
		private List<CondFmtWrapper> _anonymousCondFmts;

		#endregion // Member fields

		#region Constructor

		public WorksheetCFInfo( Worksheet ws )
		{
			this.Worksheet = ws;

			_condFmts = new Dictionary<int, CondFmtWrapper>();
			_anonymousCondFmts = new List<CondFmtWrapper>();
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Id 0 means the format has no key, so any number of them are kept in a list; a nonzero Id
		/// that is already present leaves the first one stored.
		/// </summary>
		public void AddCondFmt( CondFmtWrapper condFmt )
		{
			CondFmtWrapper existing = null;

			if ( condFmt.Id == 0 )
			{
				_anonymousCondFmts.Add( condFmt );
			}
			else if ( _condFmts.TryGetValue( condFmt.Id, out existing ) )
			{
				string recordName = ( condFmt.IsV12 ? "CONDFMT12" : "CONDFMT" );
			}
			else
			{
				_condFmts.Add( condFmt.Id, condFmt );
			}

			// CurrentCondFmt is set even when a duplicate Id was not stored, so records that
			// follow attach to this format.
			this.CurrentCondFmt = condFmt;
		}

		public CondFmtWrapper GetCondFmt( int id )
		{
			CondFmtWrapper existing = null;
			if ( _condFmts.TryGetValue( id, out existing ) )
				return existing;

			return null;
		}

		/// <summary>
		/// Anonymous formats come first in the order they were added, then formats with an Id in
		/// dictionary order.
		/// </summary>
		public IList<CondFmtWrapper> GetAllCondFmts()
		{
			List<CondFmtWrapper> condFmts = new List<CondFmtWrapper>( _condFmts.Count );

			if (_anonymousCondFmts != null)
				foreach ( CondFmtWrapper anonymous in _anonymousCondFmts )
					condFmts.Add( anonymous );

			foreach ( CondFmtWrapper condFmt in _condFmts.Values )
				condFmts.Add( condFmt );

			return condFmts;
		}

		#endregion // Methods

		#region Properties

		public CondFmtWrapper CurrentCondFmt { get; set; }

		public Worksheet Worksheet { get; private set; }

		public CfExWrapper PendingCfEx { get; set; }

		#endregion // Properties
	}

	#endregion // WorksheetCFInfo

    #region CondFmtBase

    internal class CondFmtBase
    {
		#region Public properties

		/// <summary>
        /// Gets or sets the number of CF records.
        /// </summary>
        public int RuleCount { get; set; }

        /// <summary>
        /// Gets or sets the flag telling whether to perform a more expensive CF recalculation.
        /// </summary>
        public bool ToughRecalc { get; set; }

        /// <summary>
        /// Gets or sets a value used to identify a conditional formatting.
        /// </summary>
        public int Id { get; set; }

		public WorksheetRegion BoundingRange { get; set; }

		public IList<WorksheetRegion> Regions { get; set; }

		#endregion // Public properties

		#region Overrides

		public override string ToString()
		{
			// With no regions the base text is returned; Regions must not be null.
			if ( this.Regions.Count == 0 )
			{
				return base.ToString();
			}

			Worksheet ws = this.Regions[0].Worksheet;
			string regionsStr = Infragistics.Documents.Excel.ConditionalFormatting.ConditionBase.RegionsToStringHelper( ws, this.Regions, CellReferenceMode.A1, false, false, null, null );

			return string.Format( "ID={0} ({1})", Id, regionsStr );
		}

		#endregion // Overrides
	}

    #endregion // CondFmtBase
	
    #region CONDFMTSerializer

    internal class CONDFMTSerializer : CondFmtBase
    {
        public CONDFMTSerializer()
        {
            this.Conditions = new List<Infragistics.Documents.Excel.ConditionalFormatting.ConditionBase>();
        }

        public IList<Infragistics.Documents.Excel.ConditionalFormatting.ConditionBase> Conditions { get; private set; }

        /// <summary>
        /// With one region that region is returned as is; with more, each is unioned in turn, for
        /// example A1:A2 with C3 gives A1:C3. Regions must hold at least one entry.
        /// </summary>
        public WorksheetRegion UnionAllRegions()
        {
            if ( this.Regions.Count == 1 )
                return this.Regions[0];

            WorksheetRegion totalRegion = this.Regions[0];
            for ( int i = 1; i < this.Regions.Count; i++ )
            {
                WorksheetRegion region = this.Regions[i];
                totalRegion = WorksheetRegion.Union( totalRegion, region );
            }

            return totalRegion;
        }
    }

    #endregion // CONDFMTSerializer

	#region CondFmtWrapper

    internal class CondFmtWrapper : CondFmtBase
    {
        public CondFmtWrapper()
        {
            this.Cfs = new List<CfWrapper>();
        }

        public IList<CfWrapper> Cfs { get; private set; }

        public CfExWrapper CfEx { get; set; }

        public bool IsV12 { get; set; }
    }

	#endregion // CondFmtWrapper
    
    #region CfWrapper

    internal class CfWrapper
    {
        internal CfWrapper()
        {
            this.CommonProps = new CfCommonProps();
        }

        public CfCommonProps CommonProps { get; set; }
        public CfTemplateParams TemplateParams { get; set; }
        public CfType Type { get; set; }
        public CfOperator Operator { get; set; }
        public WorksheetCellFormatData Dxf { get; set; }
        public Formula Formula { get; set; }
        public Formula Formula1 { get; set; }
        public Formula Formula2 { get; set; }
        public CfExWrapper CfEx { get; set; }
        public CfExNonCf12Wrapper NonCf12 { get; set; }
        public CfColorScale ColorScale { get; set; }
        public CFExFilterParams Rank { get; set; }
        public CfDataBar DataBar { get; set; }
        public CfIconSet IconSet { get; set; }
        /// <summary>
        /// Both the CFEX and SXVD records are what map a CF1/CF12 to a Topn or Bottomn type rule.
        /// They also are in random order within the stream, unike the other records which are contiguous.
        /// This is called when the SXVD is finally loaded.
        /// </summary>
        public void AssignPendingCfEx( CfExWrapper cfEx )
        {
            int cfIndex = cfEx.CondFmt.Cfs.IndexOf( this );
        }
    }

    #endregion // CfWrapper

	#region CfExWrapper

    /// <summary>
    /// A loosly defined but common base class for the CFEx and NonCf12Ex records.
    /// </summary>
    internal class CfExWrapper
    {
        /// <summary>
        /// Tells which record this wrapper was read from.
        /// </summary>
        public ushort RecordTypeId { get; set; }
        
        public bool IsCellRange { get; set; }
        
        public bool Alert { get; set; }
        
        public WorksheetRegion Range { get; set; }

        /// <summary>
        /// The format this record belongs to; AssignPendingCfEx looks the rule up in its Cfs list.
        /// </summary>
        public CondFmtWrapper CondFmt { get; set; }
        
        public CfExNonCf12Wrapper NonCf12 { get; set; }
    }

    /// <summary>
    /// A loosly defined but common base class for the NonCf12Ex records of the SXVD and Sxrange12 records.
    /// </summary>
	internal class CfExNonCf12Wrapper
    {
        internal CfExNonCf12Wrapper()
        {
            this.CommonProps = new CfCommonProps();
        }

        public CfCommonProps CommonProps { get; set; }
        public CfTemplateParams TemplateParams { get; set; }
        
        /// <summary>
        /// This index is zero-based, even though many codepaths subtract 1 to make it one-based.
        /// </summary>
        public int CfIndex { get; set; }
        
        public CfOperator Operator { get; set; }
        public WorksheetCellFormatData Format { get; set; }
    }

    internal class CfTemplateParams
    {
        // One of them is supposed to be populated
        public CFExFilterParams RankParams { get; set; }
        public CFExTextTemplateParams TextParams { get; set; }
        public CFExDateTemplateParams DateParams { get; set; }
        public CFExAveragesTemplateParams AverageParams { get; set; }
    }

	#endregion // CfExWrapper
}
