namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009 {
    using System.Collections.Generic;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;

    /// <summary>
    /// This class is used to deserialize/serialize a CT_SlicerRefs object.
    /// </summary>
    internal class CT_SlicerRefs {
        
        #region Private Fields.
        
        /// <summary>
        /// The list is null until a caller assigns one, because the constructor does not create it,
        /// so readers of Slicer must handle null.
        /// </summary>
        private List<CT_SlicerRef> slicerField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_SlicerRefs"/> class.
        /// </summary>
        public CT_SlicerRefs() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of Slicer objects.
        /// </summary>
        public List<CT_SlicerRef> Slicer {
            // Returns the stored list reference itself, so changes a caller makes to it change
            // this object as well.
            get {
                return this.slicerField;
            }
            // Stores the given list as it is, null included, with no copy and no check for
            // duplicate entries.
            set {
                this.slicerField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_SlicerRefs object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // This always throws, so element data for this type has to be gathered by the code
            // that reads its child elements, never by this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_SlicerRefs element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // This always throws NotSupportedException, so a writer must emit the element and its
            // children itself and must never route this type through here.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_ProtectedRanges object.
    /// </summary>
    internal class CT_ProtectedRanges_SML2009 {
        
        #region Private Fields.
        
        /// <summary>
        /// The global-qualified type names the CT_ProtectedRange from the SML namespace, which
        /// keeps it distinct from any type of the same name in this one; the list stays null until
        /// assigned.
        /// </summary>
        private List<global::Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ProtectedRange> protectedRangeField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_ProtectedRanges_SML2009"/> class.
        /// </summary>
        public CT_ProtectedRanges_SML2009() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of ProtectedRange objects.
        /// </summary>
        public List<global::Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ProtectedRange> ProtectedRange {
            // Returns the live list, which is null until set.
            get {
                return this.protectedRangeField;
            }
            // Accepts null, and the list is not copied.
            set {
                this.protectedRangeField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_ProtectedRanges object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws, so protected ranges are never read through this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_ProtectedRanges element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws, so protected ranges are never written through this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_SlicerCaches object.
    /// </summary>
    internal class CT_SlicerCaches {
        
        #region Private Fields.
        
        /// <summary>
        /// Stays null until a caller assigns a list.
        /// </summary>
        private List<CT_SlicerCache> slicerCacheField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_SlicerCaches"/> class.
        /// </summary>
        public CT_SlicerCaches() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of SlicerCache objects.
        /// </summary>
        public List<CT_SlicerCache> SlicerCache {
            // Returns the same list instance that was assigned, not a copy.
            get {
                return this.slicerCacheField;
            }
            // Stores the reference as given, null included.
            set {
                this.slicerCacheField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_SlicerCaches object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws NotSupportedException, so a caller must not reach it on input.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_SlicerCaches element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws NotSupportedException, so a caller must not reach it on output.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_Slicers object.
    /// </summary>
    internal class CT_Slicers {
        
        #region Private Fields.
        
        /// <summary>
        /// The element type is the core CT_Slicer, named with global qualification, and not
        /// CT_SlicerRef; the list is null until assigned.
        /// </summary>
        private List<global::Infragistics.Documents.OfficeOpenXml.Core.CT_Slicer> slicerField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_Slicers"/> class.
        /// </summary>
        public CT_Slicers() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of Slicer objects.
        /// </summary>
        public List<global::Infragistics.Documents.OfficeOpenXml.Core.CT_Slicer> Slicer {
            // Returns the live list, which may be null.
            get {
                return this.slicerField;
            }
            // Stores the value as given, null included.
            set {
                this.slicerField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_Slicers object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws, so slicers are never read through this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_Slicers element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws, so slicers are never written through this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_SlicerCachePivotTables object.
    /// </summary>
    internal class CT_SlicerCachePivotTables {
        
        #region Private Fields.
        
        /// <summary>
        /// Null until assigned, because the constructor leaves the list unset.
        /// </summary>
        private List<CT_SlicerCachePivotTable> pivotTableField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_SlicerCachePivotTables"/> class.
        /// </summary>
        public CT_SlicerCachePivotTables() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of PivotTable objects.
        /// </summary>
        public List<CT_SlicerCachePivotTable> PivotTable {
            // Returns the same list instance, so changes a caller makes are shared with this
            // object.
            get {
                return this.pivotTableField;
            }
            // Stores the value as given, null included.
            set {
                this.pivotTableField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_SlicerCachePivotTables object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_SlicerCachePivotTables element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_OlapSlicerCacheRanges object.
    /// </summary>
    internal class CT_OlapSlicerCacheRanges {
        
        #region Private Fields.
        
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<CT_OlapSlicerCacheRange> rangeField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_OlapSlicerCacheRanges"/> class.
        /// </summary>
        public CT_OlapSlicerCacheRanges() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of Range objects.
        /// </summary>
        public List<CT_OlapSlicerCacheRange> Range {
            // Returns the live list reference.
            get {
                return this.rangeField;
            }
            // Stores the value as given, null included.
            set {
                this.rangeField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_OlapSlicerCacheRanges object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws, so these ranges are never read through this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_OlapSlicerCacheRanges element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws, so these ranges are never written through this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_Sparklines object.
    /// </summary>
    internal class CT_Sparklines {
        
        #region Private Fields.
        
        /// <summary>
        /// Null until assigned, so callers must check before they iterate.
        /// </summary>
        private List<CT_Sparkline> sparklineField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_Sparklines"/> class.
        /// </summary>
        public CT_Sparklines() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of Sparkline objects.
        /// </summary>
        public List<CT_Sparkline> Sparkline {
            // Returns the same list instance that was assigned.
            get {
                return this.sparklineField;
            }
            // Stores the value as given, null included.
            set {
                this.sparklineField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_Sparklines object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_Sparklines element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_TupleSetHeaders object.
    /// </summary>
    internal class CT_TupleSetHeaders {
        
        #region Private Fields.
        
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<CT_TupleSetHeader> headerField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_TupleSetHeaders"/> class.
        /// </summary>
        public CT_TupleSetHeaders() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of Header objects.
        /// </summary>
        public List<CT_TupleSetHeader> Header {
            // Returns the live list reference.
            get {
                return this.headerField;
            }
            // Stores the value as given, null included.
            set {
                this.headerField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_TupleSetHeaders object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws, so headers are never read through this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_TupleSetHeaders element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws, so headers are never written through this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_TupleSetRows object.
    /// </summary>
    internal class CT_TupleSetRows {
        
        #region Private Fields.
        
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<CT_TupleSetRow> rowField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_TupleSetRows"/> class.
        /// </summary>
        public CT_TupleSetRows() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of Row objects.
        /// </summary>
        public List<CT_TupleSetRow> Row {
            // Returns the live list reference.
            get {
                return this.rowField;
            }
            // Stores the value as given, null included.
            set {
                this.rowField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_TupleSetRows object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_TupleSetRows element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_TupleSetRow object.
    /// </summary>
    internal class CT_TupleSetRow {
        
        #region Private Fields.
        
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<CT_TupleSetRowItem> rowItemField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_TupleSetRow"/> class.
        /// </summary>
        public CT_TupleSetRow() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of RowItem objects.
        /// </summary>
        public List<CT_TupleSetRowItem> RowItem {
            // Returns the live list reference.
            get {
                return this.rowItemField;
            }
            // Stores the value as given, null included.
            set {
                this.rowItemField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_TupleSetRow object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_TupleSetRow element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_PivotEdits object.
    /// </summary>
    internal class CT_PivotEdits {
        
        #region Private Fields.
        
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<CT_PivotEdit> pivotEditField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_PivotEdits"/> class.
        /// </summary>
        public CT_PivotEdits() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of PivotEdit objects.
        /// </summary>
        public List<CT_PivotEdit> PivotEdit {
            // Returns the live list reference.
            get {
                return this.pivotEditField;
            }
            // Stores the value as given, null included.
            set {
                this.pivotEditField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_PivotEdits object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws, so pivot edits are never read through this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_PivotEdits element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws, so pivot edits are never written through this method.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_PivotChanges object.
    /// </summary>
    internal class CT_PivotChanges {
        
        #region Private Fields.
        
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<CT_PivotChange> pivotChangeField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_PivotChanges"/> class.
        /// </summary>
        public CT_PivotChanges() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of PivotChange objects.
        /// </summary>
        public List<CT_PivotChange> PivotChange {
            // Returns the live list reference.
            get {
                return this.pivotChangeField;
            }
            // Stores the value as given, null included.
            set {
                this.pivotChangeField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_PivotChanges object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_PivotChanges element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_TupleItems object.
    /// </summary>
    internal class CT_TupleItems {
        
        #region Private Fields.
        
        /// <summary>
        /// This is a list of plain strings, one per tuple item, and it is null until assigned.
        /// </summary>
        private List<string> tupleItemField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_TupleItems"/> class.
        /// </summary>
        public CT_TupleItems() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the TupleItem attribute value.
        /// </summary>
        public List<string> TupleItem {
            // Returns the live list reference.
            get {
                return this.tupleItemField;
            }
            // Stores the value as given, null included.
            set {
                this.tupleItemField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_TupleItems object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_TupleItems element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// This class is used to deserialize/serialize a CT_SlicerStyleElements object.
    /// </summary>
    internal class CT_SlicerStyleElements {
        
        #region Private Fields.
        
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<CT_SlicerStyleElement> slicerStyleElementField;

        #endregion // Private Fields.

        #region Constructor.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_SlicerStyleElements"/> class.
        /// </summary>
        public CT_SlicerStyleElements() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the collection of SlicerStyleElement objects.
        /// </summary>
        public List<CT_SlicerStyleElement> SlicerStyleElement {
            // Returns the live list reference.
            get {
                return this.slicerStyleElementField;
            }
            // Stores the value as given, null included.
            set {
                this.slicerStyleElementField = value;
            }
        }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_SlicerStyleElements object.
        /// </summary>
        /// <param name="partManager"></param>
        internal static void Read(XmlPartManagerBase partManager) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }

        /// <summary>
        /// Method that starts the serialization of a CT_SlicerStyleElements element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName) {
            // Always throws NotSupportedException.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Corresponding XML Element Methods.
    }

    /// <summary>
    /// Possible attributes that may be in the SML2009 schema.
    /// </summary>
    internal class SML2009Attributes {
        /// <summary>
        /// These are unqualified local attribute names, so each value must match the schema
        /// spelling exactly for lookups by name to succeed.
        /// </summary>
        internal const string aboveAverage = "aboveAverage";
        internal const string accuracyVersion = "accuracyVersion";
        internal const string activePresent = "activePresent";
        internal const string advise = "advise";
        internal const string algorithmName = "algorithmName";
        internal const string allocationMethod = "allocationMethod";
        internal const string allowBlank = "allowBlank";
        internal const string altText = "altText";
        internal const string altTextSummary = "altTextSummary";
        internal const string and = "and";
        internal const string autoApply = "autoApply";
        internal const string axisPosition = "axisPosition";
        internal const string border = "border";
        internal const string bottom = "bottom";
        internal const string c = "c";
        internal const string cache = "cache";
        internal const string calculatedColumn = "calculatedColumn";
        internal const string calculatedMembersInFilters = "calculatedMembersInFilters";
        internal const string caption = "caption";
        /// <summary>
        /// The @ prefix lets the C# keyword "checked" be used as an identifier.
        /// </summary>
        internal const string @checked = "checked";
        internal const string colored = "colored";
        internal const string columnCount = "columnCount";
        internal const string count = "count";
        internal const string crossFilter = "crossFilter";
        internal const string culture = "culture";
        internal const string custom = "custom";
        internal const string customList = "customList";
        internal const string customListSort = "customListSort";
        internal const string d = "d";
        internal const string dateAxis = "dateAxis";
        internal const string defaultImageDpi = "defaultImageDpi";
        internal const string defaultSlicerStyle = "defaultSlicerStyle";
        internal const string descending = "descending";
        internal const string direction = "direction";
        internal const string disablePrompts = "disablePrompts";
        internal const string discardImageEditData = "discardImageEditData";
        internal const string displayEmptyCellsAs = "displayEmptyCellsAs";
        internal const string displayFolder = "displayFolder";
        internal const string displayHidden = "displayHidden";
        internal const string displayXAxis = "displayXAxis";
        internal const string dropLines = "dropLines";
        internal const string dropStyle = "dropStyle";
        internal const string dx = "dx";
        internal const string dxfId = "dxfId";
        internal const string dynamicSet = "dynamicSet";
        internal const string editVal = "editVal";
        internal const string embeddedDataId = "embeddedDataId";
        internal const string emptyCellReference = "emptyCellReference";
        internal const string enableEdit = "enableEdit";
        internal const string equalAverage = "equalAverage";
        internal const string error = "error";
        internal const string errorStyle = "errorStyle";
        internal const string errorTitle = "errorTitle";
        internal const string evalError = "evalError";
        internal const string fillDownLabels = "fillDownLabels";
        internal const string fillDownLabelsDefault = "fillDownLabelsDefault";
        internal const string first = "first";
        internal const string firstButton = "firstButton";
        internal const string flattenHierarchies = "flattenHierarchies";
        internal const string fmlaGroup = "fmlaGroup";
        internal const string fmlaLink = "fmlaLink";
        internal const string fmlaRange = "fmlaRange";
        internal const string fmlaTxbx = "fmlaTxbx";
        internal const string formula = "formula";
        internal const string formulaRange = "formulaRange";
        internal const string gradient = "gradient";
        internal const string gte = "gte";
        internal const string hashValue = "hashValue";
        internal const string hideValuesRow = "hideValuesRow";
        internal const string hierarchizeDistinct = "hierarchizeDistinct";
        internal const string hierarchy = "hierarchy";
        internal const string hierarchyName = "hierarchyName";
        internal const string high = "high";
        internal const string horiz = "horiz";
        internal const string icon = "icon";
        internal const string iconId = "iconId";
        internal const string iconSet = "iconSet";
        internal const string id = "id";
        internal const string ignore = "ignore";
        internal const string imeMode = "imeMode";
        internal const string inc = "inc";
        internal const string justLastX = "justLastX";
        internal const string last = "last";
        internal const string level = "level";
        internal const string lineWeight = "lineWeight";
        internal const string listDataValidation = "listDataValidation";
        internal const string lockedPosition = "lockedPosition";
        internal const string lockText = "lockText";
        internal const string low = "low";
        internal const string manualMax = "manualMax";
        internal const string manualMin = "manualMin";
        internal const string markers = "markers";
        internal const string max = "max";
        internal const string maxAxisType = "maxAxisType";
        internal const string maxLength = "maxLength";
        internal const string mdxLong = "mdxLong";
        internal const string measuresSet = "measuresSet";
        internal const string min = "min";
        internal const string minAxisType = "minAxisType";
        internal const string minLength = "minLength";
        internal const string multiLine = "multiLine";
        internal const string multiSel = "multiSel";
        internal const string n = "n";
        internal const string name = "name";
        internal const string nd = "nd";
        internal const string negative = "negative";
        internal const string negativeBarBorderColorSameAsPositive = "negativeBarBorderColorSameAsPositive";
        internal const string negativeBarColorSameAsPositive = "negativeBarColorSameAsPositive";
        internal const string noThreeD = "noThreeD";
        internal const string noThreeD2 = "noThreeD2";
        internal const string numberStoredAsText = "numberStoredAsText";
        internal const string objectType = "objectType";
        /// <summary>
        /// The @ prefix lets the C# keyword "operator" be used as an identifier.
        /// </summary>
        internal const string @operator = "operator";
        internal const string page = "page";
        internal const string password = "password";
        internal const string passwordEdit = "passwordEdit";
        internal const string percent = "percent";
        internal const string pivot = "pivot";
        internal const string pivotCacheId = "pivotCacheId";
        internal const string pivotShowAs = "pivotShowAs";
        internal const string preferPic = "preferPic";
        internal const string priority = "priority";
        internal const string prompt = "prompt";
        internal const string promptTitle = "promptTitle";
        internal const string rank = "rank";
        /// <summary>
        /// The @ prefix lets the C# keyword "ref" be used as an identifier.
        /// </summary>
        internal const string @ref = "ref";
        internal const string reverse = "reverse";
        internal const string rightToLeft = "rightToLeft";
        internal const string rowCount = "rowCount";
        internal const string rowHeight = "rowHeight";
        internal const string s = "s";
        internal const string saltValue = "saltValue";
        internal const string scope = "scope";
        internal const string securityDescriptor = "securityDescriptor";
        internal const string sel = "sel";
        internal const string seltype = "seltype";
        internal const string showCaption = "showCaption";
        internal const string showDropDown = "showDropDown";
        internal const string showErrorMessage = "showErrorMessage";
        internal const string showInputMessage = "showInputMessage";
        internal const string showMissing = "showMissing";
        internal const string showValue = "showValue";
        internal const string slicerData = "slicerData";
        internal const string sortBy = "sortBy";
        internal const string sortOrder = "sortOrder";
        internal const string sourceCaption = "sourceCaption";
        internal const string sourceField = "sourceField";
        internal const string sourceName = "sourceName";
        internal const string spinCount = "spinCount";
        internal const string startItem = "startItem";
        internal const string stdDev = "stdDev";
        internal const string stopIfTrue = "stopIfTrue";
        internal const string style = "style";
        internal const string supportAddCalcMems = "supportAddCalcMems";
        internal const string supportSubqueryCalcMem = "supportSubqueryCalcMem";
        internal const string supportSubqueryNonVisual = "supportSubqueryNonVisual";
        internal const string tabId = "tabId";
        internal const string text = "text";
        internal const string textHAlign = "textHAlign";
        internal const string textVAlign = "textVAlign";
        internal const string timePeriod = "timePeriod";
        internal const string twoDigitTextYear = "twoDigitTextYear";
        internal const string type = "type";
        internal const string u = "u";
        internal const string uniqueName = "uniqueName";
        internal const string unlockedFormula = "unlockedFormula";
        internal const string val = "val";
        internal const string verticalBar = "verticalBar";
        internal const string visualTotalsForSets = "visualTotalsForSets";
        internal const string weightExpression = "weightExpression";
        internal const string widthMin = "widthMin";
        internal const string x = "x";
        internal const string xWindow = "xWindow";
        internal const string yWindow = "yWindow";
    }
}
