using Infragistics.Documents.OfficeOpenXml.Core;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_FillProperties. Complex Type <c>CT_FillProperties</c> (xsd:complexType)
    /// </summary>
	internal class CT_FillProperties : ISupportSetProperty
	{
        /// <summary>
        /// Constructor for CT_FillProperties.
        /// </summary>
		/// <remarks><para class="body">Element &lt;choice&gt; refers to group: EG_FillProperties</para><para class="body">Clause: <c>EG_FillProperties</c></para><para class="body"> Complex Type: CT_FillProperties</para></remarks>
		public CT_FillProperties()
		{
		}

		/// <summary>
		/// Property Group (Associated Element<b>(s)</b> (optional - (<c>blipFill</c>, <c>gradFill</c>, <c>grpFill</c>, <c>noFill</c>, <c>pattFill</c>, <c>solidFill</c>))).
		/// </summary>
		/// <remarks><para class="body">Choice of these elements: blipFill, gradFill, grpFill, noFill, pattFill or solidFill.</para></remarks>
		public EG_FillProperties	Group
		{
			// The group is created on first access, so reading Group never returns null.
			get { return this._group == null ? this._group = new EG_FillProperties() : this._group; }
		}


		#region <<< Implementation Code>>>
		
		#region <<ISupportSetProperty Members>>
		/// <summary>
		/// Method that supports the setting of properties.
		/// </summary>
		/// <param name="propId">The xml element name id (<b>Enum ElementPropertyIds</b>)</param>
		/// <param name="value">The element value.</param>
		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			// Ids the group does not claim are ignored silently.
			if (this.Group.HasProperty(propId))
			{
				// Handing every claimed id to the group keeps the fill choice in one place.
				this.Group.SetProperty(propId, value);
				return;
			}
		}
		#endregion <<ISupportSetProperty Members>>

		#region <<Object Methods>>
		/// <summary>
		/// Provides intelligible output for this object
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
		#endregion <<Object Methods>>

		#endregion <<< Implementation Code>>>

		#region <<Backing Fields>>
		private EG_FillProperties _group;
		#endregion <<Backing Fields>>

	}
}
