/*
 * Holds one legend entry: its index, a delete flag, an extension list, and further data kept in a
 * separate EG_LegendEntryData group. SetProperty fills the index, delete flag and extensions
 * directly. Any other id goes to the group, but only when the group reports that it has that
 * property. The group is created the first time Group is read, so it exists after any call that
 * reaches the default branch.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_LegendEntry : ISupportSetProperty
	{
		private CT_UnsignedInt idxField;
		private object itemField;
		private System.Collections.Generic.List<CT_Extension> extLstField;
		public CT_UnsignedInt Idx {
			get { return this.idxField; }
			set { this.idxField = value; }
		}
		public object Item {
			get { return this.itemField; }
			set { this.itemField = value; }
		}
		public System.Collections.Generic.List<CT_Extension> ExtLst {
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		public CT_LegendEntry()
		{
		}

		#region Generated methods
		public override string ToString()
		{
			var type = GetType();
			return (type != null) ? type.Name : base.ToString();
		}
		#endregion // Generated methods

		#region Write methods
        public CT_Boolean Delete {get; set;}
        #region ISupportSetProperty Members

        /// <summary>
        /// Because this is implemented explicitly, it can only be called through an
        /// ISupportSetProperty reference.
        /// </summary>
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Delete:
                    this.Delete = value as CT_Boolean;
                    break;
                case ElementPropertyIds.EG_ExtensionList:
                    this.ExtLst = (value as CT_ExtensionList);
                    break;
                case ElementPropertyIds.Idx:
                    this.Idx = value as CT_UnsignedInt;
                    break;
                default:
                    // Reading Group here creates the group even when it then declines the id. An
                    // id that is neither handled above nor known to the group is dropped.
                    if (this.Group.HasProperty(propId))
                        this.Group.SetProperty(propId, value);
                    break;
            }
        }

        #endregion // ISupportSetProperty Members
		#endregion // Write methods

		#region Group Access
		private EG_LegendEntryData _group;
		/// <summary>
		/// Never returns null. The first read creates an empty group, and later reads return that
		/// same instance.
		/// </summary>
		public EG_LegendEntryData Group
		{
			get
			{
				if (_group == null)
					_group = new EG_LegendEntryData();
				return _group;
			}
		}
		#endregion // Group Access
	}
}
