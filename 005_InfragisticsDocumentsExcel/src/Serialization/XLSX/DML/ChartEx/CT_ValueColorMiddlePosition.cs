using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_ValueColorMiddlePosition class defined by the ChartEx schema
	/// </summary>
	/// <remarks>
	/// <p class="body">Middle value color position.</p>
	/// </remarks>
	internal class CT_ValueColorMiddlePosition : ISupportSetProperty
	{
		#region Properties

		/// <summary>
		/// <p class="body">Gets or sets the value of the Number.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Middle value as a number.</p>
		/// </remarks>/
		public CT_NumberColorPosition Number
		{
			// Number and Percent are separate slots. SetProperty fills whichever id arrives, and
			// nothing here stops both from being set.
			get;
			set;
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the Percent.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Middle value as a percentage.</p>
		/// </remarks>/
		public CT_PercentageColorPosition Percent
		{
			get;
			set;
		}

		#endregion Properties

		#region Methods
		/// <summary>
		/// Sets the property with the specified Id to the specified value.
		/// </summary>
		/// <param name="propId">The id of the property.</param>
		/// <param name="value">The new value of the property.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// A value of the wrong type is stored as null through 'as'; ids not listed here are
			// ignored.
			switch (propId)
			{
				case ElementPropertyIds.Number_ChartEx_ColorPosition:
					this.Number = value as CT_NumberColorPosition;
					break;

				case ElementPropertyIds.Percent_ChartEx_ColorPosition:
					this.Percent = value as CT_PercentageColorPosition;
					break;
			}
		}
		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return (type != null)
				? type.Name
				: base.ToString();
		}
		#endregion Methods
	}
}
