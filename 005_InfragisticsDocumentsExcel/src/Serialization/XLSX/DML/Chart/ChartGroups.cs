using System;

using Infragistics.Documents.OfficeOpenXml.Core;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
#pragma warning disable 1591

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// ECMA-376, 21.2.2.29 Shared Group of Descriptive Data Label Properties
    /// </summary>
    internal class Group_DLbl
    {
        #region Private Members

        /// <summary>
        /// This is created on first access through Group, so it is never null once read.
        /// </summary>
        private EG_DLblShared _group;

        #endregion //Private Members

        #region Public Members
        
        // Original value of attribute name = layout
        #region Layout

        /// <summary>
        /// http://purl.oclc.org/ooxml/drawingml/chart/layout
        /// </summary>
        public CT_Layout Layout
        {
            get;
            set;
        }

        #endregion //Layout

        // Original value of attribute name = tx
        #region Tx

        /// <summary>
        /// http://purl.oclc.org/ooxml/drawingml/chart/tx
        /// </summary>
        public CT_Tx Tx
        {
            get;
            set;
        }

        #endregion //Tx

        // Original value of attribute name = group
        #region Group

        /// <summary>
        /// http://purl.oclc.org/ooxml/drawingml/chart/group
        /// </summary>
        public EG_DLblShared Group
        {
            // Reading Group always creates it. HasProperty and Save therefore allocate an empty
            // shared group even when no shared id was ever set.
            get
            {
                if (this._group == null)
                {
                    this._group = new EG_DLblShared();
                }
                return this._group;
            }
        }

        #endregion //Group

        #endregion //Public Members

        #region SetProperty

        /// <summary>
        /// Sets the value of a specified property.
        /// </summary>
        /// <param name="propId">The property to be set.</param>
        /// <param name="value">The value to set the property to.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Layout and Tx belong to this group. Every other id goes to the shared data label
            // group, which asserts in debug builds on ids it does not know.
            switch (propId)
            {
                case ElementPropertyIds.Layout:
                    this.Layout = value as CT_Layout;
                    break;
                case ElementPropertyIds.Tx:
                    this.Tx = value as CT_Tx;
                    break;
                default:
                    this.Group.SetProperty(propId, value);
                    break;
            }
        }

        #endregion //SetProperty

        #region HasProperty

        /// <summary>
        /// Returns whether the specified element has the specified property set all the way down the heirarchy.
        /// </summary>
        /// <param name="propId">The property to inspect.</param>
        /// <returns>Whether the specified element has the specified property set all the way down the heirarchy.</returns>
        public bool HasProperty(ElementPropertyIds propId)
        {
            // Layout and Tx are answered here and every other id is passed to the shared group.
            // The answer means the id is accepted, not that a value is present.
            switch (propId)
            {
                case ElementPropertyIds.Layout:
                case ElementPropertyIds.Tx:
                    return true;
                default:
                    return this.Group.HasProperty(propId);
            }
        }

        #endregion //HasProperty

        #region Save

        /// <summary>
        /// Writes this instance to its own part.
        /// </summary>
        /// <param name="partManager">The part manager used to manage the parts.</param>
        /// <param name="saveManager">Save manager to be used during the save process.</param>
        /// <param name="writer">The writer used to save the content.</param>
        /// <param name="elementName">Writes the specified value for val.</param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, String elementName)
        {
            // http://purl.oclc.org/ooxml/drawingml/chart/layout
            if (this.Layout != null)
            {
                // Layout and Tx must come before the shared children, to keep the schema order of
                // a single data label.
                Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/tx
            if (this.Tx != null)
            {
                Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/group
            this.Group.Save(partManager, saveManager, writer, null);
        }

        #endregion //Save
    }
    /// <summary>
    /// ECMA-376, 21.2.2.31 Shared Group of Data Label Properties
    /// </summary>
    internal class Group_DLbls
    {
        #region Private Members

        /// <summary>
        /// This is created lazily by Group, the same way as in Group_DLbl.
        /// </summary>
        private EG_DLblShared _group;

        #endregion //Private Members

        #region Public Members

        // Original value of attribute name = group
        #region Group

        /// <summary>
        /// http://purl.oclc.org/ooxml/drawingml/chart/group
        /// </summary>
        public EG_DLblShared Group
        {
            get
            {
                if (this._group == null)
                {
                    this._group = new EG_DLblShared();
                }
                return this._group;
            }
        }

        #endregion //Group

        // Original value of attribute name = showLeaderLines
        #region ShowLeaderLines

        /// <summary>
        /// http://purl.oclc.org/ooxml/drawingml/chart/showLeaderLines
        /// </summary>
        public CT_Boolean ShowLeaderLines
        {
            get;
            set;
        }

        #endregion //ShowLeaderLines

        // Original value of attribute name = leaderLines
        #region LeaderLines

        /// <summary>
        /// http://purl.oclc.org/ooxml/drawingml/chart/leaderLines
        /// </summary>
        public CT_ChartLines LeaderLines
        {
            get;
            set;
        }

        #endregion //LeaderLines
        #endregion //Public Members

        #region Save

        /// <summary>
        /// Writes this instance to its own part.
        /// </summary>
        /// <param name="partManager">The part manager used to manage the parts.</param>
        /// <param name="saveManager">Save manager to be used during the save process.</param>
        /// <param name="writer">The writer used to save the content.</param>
        /// <param name="elementName">Writes the specified value for val.</param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, String elementName)
        {
            // http://purl.oclc.org/ooxml/drawingml/chart/group
            this.Group.Save(partManager, saveManager, writer, null);

            // http://purl.oclc.org/ooxml/drawingml/chart/showLeaderLines
            if (this.ShowLeaderLines != null)
            {
                // This is written with the "c" prefix, like the other CT_Boolean children.
                this.ShowLeaderLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showLeaderLines", "c");
            }

            // http://purl.oclc.org/ooxml/drawingml/chart/leaderLines
            if (this.LeaderLines != null)
            {
                this.LeaderLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/leaderLines");
            }
        }

        #endregion //Save

        #region SetProperty
        /// <summary>
        /// Sets the value of a specified property.
        /// </summary>
        /// <param name="propId">The property to be set.</param>
        /// <param name="value">The value to set the property to.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Leader line ids are handled here and everything else is sent to the shared group.
            switch (propId)
            {
                case ElementPropertyIds.LeaderLines:
                    this.LeaderLines = value as CT_ChartLines;
                    break;

                case ElementPropertyIds.ShowLeaderLines:
                    this.ShowLeaderLines = value as CT_Boolean;
                    break;
                default:
                    this.Group.SetProperty(propId, value);
                    break;
            }
        }

        #endregion //SetProperty

        #region HasProperty
        /// <summary>
        /// Returns whether the specified element has the specified property set all the way down the heirarchy.
        /// </summary>
        /// <param name="propId">The property to inspect.</param>
        /// <returns>Whether the specified element has the specified property set all the way down the heirarchy.</returns>
        public bool HasProperty(ElementPropertyIds propId)
        {
            // This must stay in step with SetProperty, so that an id accepted here never reaches
            // the shared group's debug assert.
            switch (propId)
            {
                case ElementPropertyIds.LeaderLines:
                case ElementPropertyIds.ShowLeaderLines:
                    return true;
                default:
                    return this.Group.HasProperty(propId);
            }
        }

        #endregion //HasProperty
    }
}
