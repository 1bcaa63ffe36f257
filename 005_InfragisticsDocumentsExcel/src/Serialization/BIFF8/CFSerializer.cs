using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    /// <summary>
    /// Utility class for serializing CF records to BIFF8.
    /// </summary>
    internal class CFSerializer
    {
        #region Members

        private List<CONDFMTSerializer> _CONDFMTs;

        #endregion Members

        #region Private Constructor

        private CFSerializer(Worksheet ws)
        {
            this.Worksheet = ws;
        }
        #endregion Private Constructor
        
        #region Methods

        #region Create

        /// <summary>
        /// Creates a <see cref="CFSerializer"/> for a worksheet if necessary.
        /// </summary>
        /// <param name="ws"></param>
        public static CFSerializer Create(Worksheet ws)
        {
            // Returns null for a missing worksheet or one with no conditional formats, so callers
            // must check for null before using the serializer.
            if (ws == null || ws.ConditionalFormats.Count == 0)
                return null;

            CFSerializer cfSerializer = new CFSerializer(ws);
            cfSerializer.Initialize(ws.ConditionalFormats);
            return cfSerializer;
        }
        #endregion Create

        #region Initialize
        
        /// <summary>
        /// Initializes the <see cref="CFSerializer"/> by creating <see cref="CONDFMTSerializer"/>
        /// instances for serializing CF's off the Worksheet.
        /// </summary>
        /// <param name="collection"></param>
        private void Initialize(ConditionalFormatCollection collection)
        {
            Dictionary<string, CONDFMTSerializer> rangeToCondFmtSerializerMap = new Dictionary<string, CONDFMTSerializer>();
            foreach (ConditionBase cf in collection)
            {
                // A CF record holds a cell value or a formula rule; the other rules need CF12 records.
                if (cf.ConditionType != FormatConditionType.CellValue && cf.ConditionType != FormatConditionType.Expression)
                    continue;

                // Rules are grouped by the A1 text of their regions, so only exactly the same
                // region text shares a group; ranges that overlap but are written differently end
                // up in separate groups.
                string rng = cf.RegionsToString(CellReferenceMode.A1, false);

                //grouping by regions - cells
                CONDFMTSerializer cfSer;
                if (!rangeToCondFmtSerializerMap.TryGetValue(rng, out cfSer))
                {
                    cfSer = new CONDFMTSerializer();
                    // Ids are numbered from 1 in the order each distinct range is first seen, for
                    // example three ranges get 1, 2 and 3.
                    cfSer.Id = rangeToCondFmtSerializerMap.Count + 1;
                    // The group keeps the regions of the first rule seen for that text; later
                    // rules with the same text reuse them.
                    cfSer.Regions = cf.Regions;
                    //set bounding range
                    cfSer.BoundingRange = cfSer.UnionAllRegions();
                    
                    // Each new group is stored under its range text so that later rules with the
                    // same text join it.
                    rangeToCondFmtSerializerMap.Add(rng, cfSer);
                }

                //add CF
                cfSer.Conditions.Add(cf);

                //increment 
                cfSer.RuleCount = cfSer.Conditions.Count;
            }

            //create list of copy
            _CONDFMTs = new List<CONDFMTSerializer>(rangeToCondFmtSerializerMap.Count);
            // The list follows the dictionary's value order, which in practice matches insertion
            // order when nothing is removed, though that is not guaranteed.
            foreach (CONDFMTSerializer cfSer in rangeToCondFmtSerializerMap.Values)
            {
                _CONDFMTs.Add(cfSer);
            }
        }
        #endregion Initialize
        
        #endregion Methods

        #region Properties

        #region CondFmts
        /// <summary>
        /// List of <see cref="CONDFMTSerializer"/> instances.
        /// </summary>
        public IList<CONDFMTSerializer> CondFmts
        {
            // Is only ever null before Initialize runs; Create always runs Initialize before
            // returning an instance.
            get
            {
                // Returns the list itself, so changes made by a caller affect what gets written.
                return _CONDFMTs;
            }
        }
        #endregion CondFmts

        #region Worksheet

        /// <summary>
        /// <see cref="Worksheet"/> being serialized.
        /// </summary>
        public Worksheet Worksheet { get; private set; }
        #endregion Worksheet

        #endregion Properties
    }
}
