using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_ValueColorEndPosition class defined by the ChartExextended schema
	/// </summary>
	/// <remarks>
	/// <p class="body">Position of an end point (min or max).</p>
	/// </remarks>
	internal class CT_ValueColorEndPosition : ISupportSetProperty
	{
		#region Properties

		/// <summary>
		/// <p class="body">Gets or sets the value of the ExtremeValue.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Smallest value in a series / largest value in the series.</p>
		/// </remarks>/
		public CT_ExtremeValueColorPosition ExtremeValue
		{
			// The three properties are alternative ways to place an end point; whichever ids
			// arrive are stored, and more than one may end up set.
			get;
			set;
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the Number.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Min / Max values as numbers.</p>
		/// </remarks>/
		public CT_NumberColorPosition Number
		{
			get;
			set;
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the Percent.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Min / Max values as percentages.</p>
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
			// A value whose type does not match is stored as null because of 'as'. Unlisted ids
			// are ignored.
			switch (propId)
			{
				case ElementPropertyIds.ExtremeValue_ChartEx_ColorPosition:
					// This holds a marker instance only; its presence is what carries meaning.
					this.ExtremeValue = value as CT_ExtremeValueColorPosition;
					break;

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
