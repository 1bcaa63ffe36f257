using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_PlotSurface class defined by the ChartEx schema
	/// </summary>
	/// <remarks>
	/// <p class="body">Background formatting of the area containing the plots and gridlines.</p>
	/// </remarks>
	internal class CT_PlotSurface : ISupportSetProperty
	{
		#region Constructor
		/// <summary>
		/// Creates an instance of the <see cref="CT_PlotSurface"/> class.
		/// </summary>
		public CT_PlotSurface()
		{
			// ExtLst is created once and never replaced, so callers can append to it at any time.
			this.ExtLst = new List<CT_Extension>();
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// <p class="body">Gets or sets the value of the SpPr.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">The visual formatting of the plot surface.</p>
		/// </remarks>/
		public CT_ShapeProperties_DML SpPr
		{
			get;
			set;
		}
		/// <summary>
		/// <p class="body">Gets the value of the ExtLst.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Extension list for supporting future expansion.</p>
		/// </remarks>/
		public List<CT_Extension> ExtLst
		{
			get;
			private set;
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
			// Extensions accumulate, and SpPr keeps the last value given. A mismatched type
			// becomes null, and ids not listed here are ignored.
			switch (propId)
			{
				case ElementPropertyIds.Extension:
					this.ExtLst.Add(value as CT_Extension);
					break;

				case ElementPropertyIds.ShapeProperties_DML:
					this.SpPr = value as CT_ShapeProperties_DML;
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
