using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_ValueColors class defined by the ChartExextended schema
	/// </summary>
	/// <remarks>
	/// <p class="body">Value colors.</p>
	/// </remarks>
	internal class CT_ValueColors : ISupportSetProperty
	{
		#region Private Members

		/// <summary>
		/// Each color is optional; null means that point of the scale carries no color in the file.
		/// </summary>
		private CT_SolidColorFillProperties minColorField;
		private CT_SolidColorFillProperties midColorField;
		private CT_SolidColorFillProperties maxColorField;
		#endregion Private Members

		#region Constructor
		/// <summary>
		/// Creates an instance of the <see cref="CT_ValueColors"/> class.
		/// </summary>
		public CT_ValueColors() : base()
		{
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// <p class="body">Gets or sets the value of the MinColor.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Color of the lowest value.</p>
		/// </remarks>/
		public CT_SolidColorFillProperties MinColor
		{
			get { return this.minColorField; }
			set { this.minColorField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the MidColor.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Color of the middle / mid value.</p>
		/// </remarks>/
		public CT_SolidColorFillProperties MidColor
		{
			get { return this.midColorField; }
			set { this.midColorField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the MaxColor.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Color of the highest value.</p>
		/// </remarks>/
		public CT_SolidColorFillProperties MaxColor
		{
			get { return this.maxColorField; }
			set { this.maxColorField = value; }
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
			// The last assignment wins for each color. Unlisted ids are ignored, and a value of
			// another type is stored as null.
			switch (propId)
			{
				case ElementPropertyIds.MidColor_ChartEx_ValueColors:
					this.MidColor = value as CT_SolidColorFillProperties;
					break;

				case ElementPropertyIds.MaxColor_ChartEx_ValueColors:
					this.MaxColor = value as CT_SolidColorFillProperties;
					break;

				case ElementPropertyIds.MinColor_ChartEx_ValueColors:
					this.MinColor = value as CT_SolidColorFillProperties;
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
