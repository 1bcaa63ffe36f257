using Infragistics.Documents.OfficeOpenXml.Core;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_EffectProperties. Complex Type <c>CT_EffectProperties</c> (xsd:complexType)
    /// </summary>
	internal class CT_EffectProperties : ISupportSetProperty
	{
        /// <summary>
        /// Constructor for CT_EffectProperties.
        /// </summary>
		/// <remarks><para class="body">Element &lt;choice&gt; refers to group: EG_EffectProperties</para><para class="body">Clause: <c>EG_EffectProperties</c></para><para class="body"> Complex Type: CT_EffectProperties</para></remarks>
		public CT_EffectProperties()
		{
		}

		/// <summary>
		/// Property Group (Associated Element<b>(s)</b> (optional - (<c>effectDag</c>, <c>effectLst</c>))).
		/// </summary>
		/// <remarks><para class="body">Choice of these elements: effectLst or effectDag.</para></remarks>
		public EG_EffectProperties	Group
		{
			// The group is created lazily, so Group is never null.
			get { return this._group == null ? this._group = new EG_EffectProperties() : this._group; }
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
			// Ids the group does not claim are dropped without error.
			if (this.Group.HasProperty(propId))
			{
				// The group is where the choice between effectLst and effectDag is held.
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
		private EG_EffectProperties _group;
		#endregion <<Backing Fields>>

	}
}
