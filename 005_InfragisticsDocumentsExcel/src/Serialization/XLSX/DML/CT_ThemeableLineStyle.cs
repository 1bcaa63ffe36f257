/*
 * Wraps a single untyped line-style value in Item.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_ThemeableLineStyle : ISupportSetProperty
	{

		#region itemField

		/// <summary>
		/// Typed as object, so callers must check its runtime type before they use it.
		/// </summary>
		private object itemField;

		public object Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}

		}

		#endregion // itemField
		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		} 

		#endregion // ToString

		#region ISupportSetProperty members

		/// <summary>
		/// Ignores every property id, so Item is set only by assigning it directly.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
		}

		#endregion
	}
}
