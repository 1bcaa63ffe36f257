/*
 * Holds a fill as a pattern fill child or a gradient fill child, each stored by SetProperty as
 * that child element is delivered; it has no attributes of its own and no Read or Write method.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

#pragma warning disable 0108 // Suppress "hides inherited member warnings"
#pragma warning disable 1591 // Suppress "missing xml comment" warnings

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_Fill : ISupportSetProperty
	{
		#region ISupportSetProperty Members

		/// <summary>
		/// Each id sets its own slot, so a second child of the same kind replaces the first, and
		/// both slots can end up set at once; other ids are ignored.
		/// </summary>
		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch ( propId )
			{
				case ElementPropertyIds.GradientFill:
					this.GradientFill = value as CT_GradientFill;
					break;
				case ElementPropertyIds.PatternFill:
					this.PatternFill = value as CT_PatternFill;
					break;
				default:
					break;
			}
		}

		#endregion

		/// <summary>
		/// Gets or sets the PatternFill child element.
		/// </summary>
		public CT_PatternFill PatternFill { get; set; }

		/// <summary>
		/// Gets or sets the GradientFill child element.
		/// </summary>
		public CT_GradientFill GradientFill { get; set; }

		/// <summary>
		/// Returns the runtime type name.
		/// </summary>
		public override string ToString()
		{
			Type thisType = this.GetType();
			if ( thisType != null )
			{
				return thisType.Name;
			}

			return base.ToString();
		}
	}
}
