/*
 * Models numeric chart data either as a reference (CT_NumRef) or as literal points (CT_NumData),
 * and turns the points into doubles for IProvideXValuesData consumers. A reader builds these
 * objects and feeds each parsed child to SetProperty along with its element id. Point elements get
 * their idx and formatCode attributes from CT_NumVal.Read, and their text arrives through
 * SetProperty. CT_NumData.GetValues passes its point count and list to CT_StrData.GetValuesHelper,
 * then parses each string result as an invariant-culture double.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows.Markup;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Infragistics.Documents.Excel.Serialization.Common;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal class CT_NumDataSource : ISupportSetProperty
	{
		private object itemField;
		#region Properties

		public object Item { get { return itemField; } set { itemField = value; } }

		#endregion // Properties

		#region Methods

		#region Overridden Methods

		public override string ToString()
		{
			Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}


		#endregion	// Overridden Methods

		#region Interface implementation

		#region ISupportSetProperty

		/// <summary>
		/// Only the literal and reference cases are handled; other ids leave both properties as
		/// they were. Nothing stops NumLit and NumRef from both being set.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.NumLit1092:
					this.NumLit = value as CT_NumData;
					break;
				case ElementPropertyIds.NumRef1095:
					this.NumRef = value as CT_NumRef;
					break;
			}
		}

		#endregion	// ISupportSetProperty

		#endregion	// Interface implementation

		public CT_NumRef NumRef { get; set; }

		public CT_NumData NumLit { get; set; }

		#endregion	// Methods
	}

    /// <summary>
    /// Nothing here checks that the length of Pt matches PtCount.
    /// </summary>
    internal class CT_NumData : ISupportSetProperty, IProvideXValuesData
    {
        private string formatCodeField;
        private CT_UnsignedInt ptCountField;
        private List<CT_NumVal> ptField;
        private List<CT_Extension> extLstField;

        public string FormatCode { get { return formatCodeField; } set { formatCodeField = value; } }

		public CT_UnsignedInt PtCount
        {
            get { return this.ptCountField; }
            set
            {
                this.ptCountField = value;
            }
        }

		public List<CT_NumVal> Pt
        {
            get { return this.ptField; }
            set
            {
                this.ptField = value;
            }
        }

		public List<CT_Extension> ExtLst
        {
            get { return this.extLstField; }
            set
            {
                this.extLstField = value;
            }
        }

        #region Interface implementation

        #region ISupportSetProperty

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.FormatCode673:
                    this.FormatCode = value as string;
                    break;
                case ElementPropertyIds.PtCount1278:
                    this.PtCount = value as CT_UnsignedInt;
                    break;
                // Points are appended, not assigned, so Pt must already hold a list when the first
                // point arrives. Each pt element adds one entry in arrival order. GetIndexAndValue
                // reports a point's Idx, not its list position.
                case ElementPropertyIds.Pt1277:
                    this.Pt.Add(value as CT_NumVal);
                    break;
                case ElementPropertyIds.ExtLst601:
                    this.ExtLst = (value as CT_ExtensionList);
                    break;

                default:
                    break;
            }
        }

        #endregion	// ISupportSetProperty

        #endregion	// Interface implementation

        #region Overridden Methods

        public override string ToString()
		{
			Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}

		#endregion // Overridden Methods

        #region IProvideXValuesData

        /// <summary>
        /// The item must be a CT_NumVal: the as-cast yields null for anything else, and reading Idx
        /// then throws. The value is the raw V string, not converted, and the uint Idx is cast to
        /// int.
        /// </summary>
        void IProvideXValuesData.GetIndexAndValue(object item, out int index, out object value)
        {
            var dataPoint = item as CT_NumVal;

            index = (int)dataPoint.Idx;
            value = dataPoint.V;
        }

        object[] IProvideXValuesData.GetValues()
        {
            object[] v = CT_StrData.GetValuesHelper(this, PtCount, Pt);
            List<object> converted = new List<object>(v.Length);

            foreach (var str in v)
            {
                // An entry that is not a string becomes null here, and parsing null fails.
                string strValue = str as string;
                double numValue = 0;

                // TryParse sets numValue to 0 on failure, so empty, null or non-numeric text
                // yields 0.0 instead of an error. Float allows a sign, a decimal point, an
                // exponent and surrounding spaces, and AllowThousands adds commas. For example,
                // "1,234.5" gives 1234.5, "-2E3" gives -2000, and "n/a" gives 0.
                double.TryParse(strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out numValue);

                converted.Add(numValue);
            }
            
            // The result is a new array of boxed doubles, the same length as the helper's array.
            v = converted.ToArray();

            return v;
        }

		#endregion IProvideXValuesData
	}

	/// <summary>
	/// One numeric point, holding its text V, its index and an optional per-point format code.
	/// </summary>
	internal class CT_NumVal : ISupportSetProperty
	{
		private string vField;
		private System.UInt32 idxField;
		private string formatCodeField;
		#region Properties

		public string V { get { return vField; } set { vField = value; } }

		public uint Idx { get { return idxField; } set { idxField = value; } }

		public string FormatCode { get { return formatCodeField; } set { formatCodeField = value; } }

		#endregion // Properties

		#region Methods

		#region Internal Methods

		/// <summary>
		/// The defaults are idx 0 and no format code. uint.Parse throws FormatException for
		/// non-numeric text and OverflowException above 4294967295, and either exception propagates
		/// out of Read.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager,
			out uint idx,
			out string formatCode)
		{
			idx = 0u;
			formatCode = null;


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case XmlConstantsDocument.idx:
						idx = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;

					case XmlConstantsDocument.formatCode:
						formatCode = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// formatCode is written only when it is not null, and always before idx. idx is always
		/// written with invariant digits, so 7 becomes "7". The element stays open for the caller.
		/// </summary>
		internal static void Write(
			XmlPartManagerBase partManager,
            string elementName,
			string formatCode,
			uint idx)
		{
			#region body

			partManager.XmlWriteManager.WriteStartElement(elementName, XmlConstantsDocument.c);
			string attributeValue = null;
			string attributeName = null;

			if (formatCode != null)
			{
				attributeName = XmlConstantsDocument.formatCode;
				attributeValue = formatCode;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			attributeName = XmlConstantsDocument.idx;
			attributeValue = idx.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			#endregion // body
		}


		#endregion // Internal Methods

		#region Interface implementation

		#region ISupportSetProperty

		/// <summary>
		/// Only the V id is handled. The point's text stays a string, and it is turned into a
		/// number only in CT_NumData.GetValues.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.V1818:

					this.V = value as string;

					break;
			}
		}

		#endregion	// ISupportSetProperty

		#endregion	// Interface implementation

		#region Overridden Methods

		public override string ToString()
		{
			Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}

		#endregion // Overridden Methods

		#endregion // Methods
	}

    /// <summary>
    /// Holds F as a string plus an optional CT_NumData cache, the same type CT_NumDataSource uses
    /// for literal points.
    /// </summary>
    internal class CT_NumRef : ISupportSetProperty
    {

        private string fField;
        private CT_NumData numCacheField;
        private List<CT_Extension> extLstField;

        public string F { get { return fField; } set { fField = value; } }

		public CT_NumData NumCache
        {
            get { return this.numCacheField; }
            set
            {
                this.numCacheField = value;
            }
        }

		public List<CT_Extension> ExtLst
        {
            get { return this.extLstField; }
            set
            {
                this.extLstField = value;
            }
        }

        #region Interface implementation

        #region ISupportSetProperty

        /// <summary>
        /// Unknown ids fall to the empty default, and a value of the wrong type for its id is
        /// stored as null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.F612:
                    this.F = value as string;
                    break;
                case ElementPropertyIds.NumCache1086:
                    this.NumCache = value as CT_NumData;
                    break;
                case ElementPropertyIds.ExtLst601:
                    this.ExtLst = (value as CT_ExtensionList);
                    break;

                default:
                    break;
            }
        }

        #endregion	// ISupportSetProperty

        #endregion	// Interface implementation

        #region Overridden Methods

        public override string ToString()
		{
			Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}

		#endregion // Overridden Methods
	}
}
