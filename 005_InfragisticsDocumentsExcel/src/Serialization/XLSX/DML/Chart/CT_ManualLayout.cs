/*
 * Describes a manual layout: a layout target, four CT_LayoutMode slots, four CT_Double slots named
 * x, y, w and h, and an extension list. SetProperty sets one slot per call, keyed by an element
 * id. All slots start null and stay null when their child is missing. The mode and number slots
 * are independent fields, and nothing here checks that a number has a matching mode.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_ManualLayout : ISupportSetProperty
	{
		/// <summary>
		/// Stays null when no layout target child was supplied. CT_LayoutTarget.DefaultVal is
		/// applied only by that class's own Read.
		/// </summary>
		private CT_LayoutTarget layoutTargetField;
		private CT_LayoutMode xModeField;
		private CT_LayoutMode yModeField;
		private CT_LayoutMode wModeField;
		private CT_LayoutMode hModeField;
		private CT_Double xField;
		private CT_Double yField;
		private CT_Double wField;
		private CT_Double hField;
		private System.Collections.Generic.List<CT_Extension> extLstField;
		public CT_LayoutTarget LayoutTarget {
			get { return this.layoutTargetField; }
			set { this.layoutTargetField = value; }
		}
		public CT_LayoutMode XMode {
			get { return this.xModeField; }
			set { this.xModeField = value; }
		}
		public CT_LayoutMode YMode {
			get { return this.yModeField; }
			set { this.yModeField = value; }
		}
		public CT_LayoutMode WMode {
			get { return this.wModeField; }
			set { this.wModeField = value; }
		}
		public CT_LayoutMode HMode {
			get { return this.hModeField; }
			set { this.hModeField = value; }
		}
		public CT_Double X {
			get { return this.xField; }
			set { this.xField = value; }
		}
		public CT_Double Y {
			get { return this.yField; }
			set { this.yField = value; }
		}
		public CT_Double W {
			get { return this.wField; }
			set { this.wField = value; }
		}
		public CT_Double H {
			get { return this.hField; }
			set { this.hField = value; }
		}
		public System.Collections.Generic.List<CT_Extension> ExtLst {
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		public CT_ManualLayout()
		{
		}

		#region Generated methods
		#region ISupportSetProperty Members

        /// <summary>
        /// Each case writes exactly one field, so call order does not matter except that a repeated
        /// id overwrites the earlier value. Unknown ids are ignored. The lower-case ids xMode,
        /// yMode, wMode, hMode and x, y, w, h map to the capitalised properties.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch ( propId )
            {
                case ElementPropertyIds.LayoutTarget:
                    this.LayoutTarget = value as CT_LayoutTarget;
                    break;
                case ElementPropertyIds.xMode:
                    this.XMode = value as CT_LayoutMode;
                    break;
                case ElementPropertyIds.yMode:
                    this.YMode = value as CT_LayoutMode;
                    break;
                case ElementPropertyIds.wMode:
                    this.WMode = value as CT_LayoutMode;
                    break;
                case ElementPropertyIds.hMode:
                    this.HMode = value as CT_LayoutMode;
                    break;
                // The four CT_Double slots are set independently of the mode slots, so a layout
                // can hold a number with no mode, or a mode with no number.
                case ElementPropertyIds.x:
                    this.X = value as CT_Double;
                    break;
                case ElementPropertyIds.y:
                    this.Y = value as CT_Double;
                    break;
                case ElementPropertyIds.w:
                    this.W = value as CT_Double;
                    break;
                case ElementPropertyIds.h:
                    this.H = value as CT_Double;
                    break;
                // Extensions arrive as one CT_ExtensionList value rather than item by item, and a
                // later such call replaces any earlier list.
                case ElementPropertyIds.EG_ExtensionList:
                    this.ExtLst = (value as CT_ExtensionList);
                    break;
            }
        }

		#endregion // ISupportSetProperty Members

		public override string ToString()
		{
			var type = GetType();
			return (type != null) ? type.Name : base.ToString();
		}
		#endregion // Generated methods
	}
}
