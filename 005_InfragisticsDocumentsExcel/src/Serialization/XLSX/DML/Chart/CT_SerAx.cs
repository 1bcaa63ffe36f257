/*
 * Models a series axis for both reading and writing. SetProperty fills the two skip values and the
 * extensions, and forwards other ids to an EG_AxShared group that holds the shared axis
 * properties. Through IAxis the class reports itself as a series axis and takes its id and
 * crossing axis from the group. It returns the skip values when present, and null or false for
 * settings it does not carry. Save writes the group first and then the skips.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using System;
    using System.Collections.Generic;
    using Charts = Infragistics.Documents.Excel.Charts;
    using Core = Infragistics.Documents.OfficeOpenXml.Core;
    using Core_NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Core_PartManagers = Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_SerAx : Core.ISupportSetProperty, IAxis
	{
		private object itemField;
		private CT_Skip tickLblSkipField;
		private CT_Skip tickMarkSkipField;
		private System.Collections.Generic.List<CT_Extension> extLstField;
		public object Item {
			get { return this.itemField; }
			set { this.itemField = value; }
		}
		public CT_Skip TickLblSkip {
			get { return this.tickLblSkipField; }
			set { this.tickLblSkipField = value; }
		}
		public CT_Skip TickMarkSkip {
			get { return this.tickMarkSkipField; }
			set { this.tickMarkSkipField = value; }
		}
		public System.Collections.Generic.List<CT_Extension> ExtLst {
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		public CT_SerAx()
		{
		}

		#region Generated methods
		#region ISupportSetProperty Members

		public void SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch ( propId )
			{
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.TickLblSkip:
					this.TickLblSkip = value as CT_Skip;
					break;
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.TickMarkSkip:
					this.TickMarkSkip = value as CT_Skip;
					break;
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.EG_ExtensionList:
					this.ExtLst = (value as CT_ExtensionList);
					break;
				// Reading Group creates the group if needed, and the id is passed on only when the
				// group reports that it knows it. Other ids are dropped.
				default:
					if (this.Group.HasProperty(propId))
						this.Group.SetProperty(propId, value); 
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

		#region Group Access
		private EG_AxShared _group;
		/// <summary>
		/// Never returns null. The first read creates an empty EG_AxShared, and later reads return
		/// that same instance.
		/// </summary>
		public EG_AxShared Group
		{
			get
			{
				if (_group == null)
					_group = new EG_AxShared();
				return _group;
			}
		}
		#endregion // Group Access

		#region IAxis Members

		Charts.AxisType IAxis.AxisType
		{
			get { return Charts.AxisType.SeriesAxis; }
		}

		uint IAxis.Id
		{
			// This reads the id through the group, so calling it creates the group if nothing has
			// yet.
			get { return this.Group.AxId.Val; }
		}

		uint IAxis.CrossAxId
		{
			get { return (uint)this.Group.CrossAx; }
		}

		EG_AxShared IAxis.SharedProps
		{
			get { return this.Group; }
		}

		bool IAxis.AxisCrossesBetween
		{
			get { return false; }
		}

		Tuple<ST_TimeUnit?, bool> IAxis.BaseUnit
		{
			get { return null; }
		}

		CT_DispUnits IAxis.DispUnits
		{
			get { return null; }
		}

		ST_LblAlgn? IAxis.TickLabelAlignment
		{
			get { return null; }
		}

		bool? IAxis.TickLabelMultiLevel
		{
			get { return null; }
		}

		int? IAxis.TickLabelSkip
		{
			// Null means no tickLblSkip child was set; otherwise its Val is returned as an int.
			get { return this.TickLblSkip == null ? null : (int?)this.TickLblSkip.Val; }
		}

		int? IAxis.TickMarkSkipValue
		{
			get { return this.TickMarkSkip == null ? null : (int?)this.TickMarkSkip.Val; }
		}

		int? IAxis.TickLabelOffset
		{
			get { return null; }
		}

		Charts.CategoryType? IAxis.CategoryType
		{
			get { return null; }
		}

		void IAxis.Save(Core_PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer)
		{
			// Children are written between this start element and the WriteEndElement below, in
			// the order: group, tickLblSkip, tickMarkSkip.
			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/serAx", null);

			// The getter builds the group on demand, so Group.Save is called on every save.
			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			// Each skip is written only when its child was set, under its own element name.
			if (this.TickLblSkip != null)
				this.TickLblSkip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tickLblSkip");

			if (this.TickMarkSkip != null)
				this.TickMarkSkip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tickMarkSkip");

			writer.WriteEndElement();
		}

		bool IAxis.TryGetMajorMinorUnit(out double? major, out double? minor)
		{
			// Both outs are set to null and false is returned, the same result as the time-unit
			// method below.
			major = minor = null;
			return false;
		}

		bool IAxis.TryGetMajorMinorTimeUnit(out ST_TimeUnit? major, out ST_TimeUnit? minor)
		{
			major = minor = null;
			return false;
		}

		#endregion // IAxis Members
	}
}
