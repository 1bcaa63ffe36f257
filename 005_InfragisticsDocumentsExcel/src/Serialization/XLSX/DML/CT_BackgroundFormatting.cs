using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	// Notes: Form fill and effects
	// Documentation: ISO/IEC 29500-1:2008
	// Description: Form fill and effects
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BackgroundFormatting
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BackgroundFormatting
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// Поле Group1 в классе CT_BackgroundFormatting соответствует группе EG_FillProperties: свойства заливки
	// MaxOccurs: 1 MinOccurs: 1
	// Поле Group2 в классе CT_BackgroundFormatting соответствует группе EG_EffectProperties: свойства эффектов
	// MaxOccurs: 1 MinOccurs: 1
	internal class CT_BackgroundFormatting : ISupportSetProperty
	{
		#region Base Class Properties

		/// <summary>
		/// Both groups are created on first access through their properties.
		/// </summary>
		EG_FillProperties _group1 = null;
		
		EG_EffectProperties _group2 = null;

		#endregion // Base Class Properties

		#region Constructors

		/// <summary>
		/// Creates an instance of CT_BackgroundFormatting.
		/// </summary>
		public CT_BackgroundFormatting()
		{
		}
		#endregion // Constructors		
		
		#region XSD Структурные свойства

		public EG_FillProperties Group1
		{
			get
			{
				if (this._group1 == null)
					this._group1 = new EG_FillProperties();
				
				return this._group1;
			}
		}

		public EG_EffectProperties Group2
		{
			get
			{
				if (this._group2 == null)
					this._group2 = new EG_EffectProperties();
				
				return this._group2;
			}
		}
		#endregion

		#region ISupportSetProperty members
		/// <summary>
		/// Устанавливает значение для данного объекта для заданного идентификатора.
		/// </summary>
		/// <param name="propId">Идентификатор свойства для задания.</param>
		/// <param name="value">Значение свойства для задания.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// The fill group is checked first, so an id known to both groups only reaches the fill
			// group.
			if (this.Group1.HasProperty(propId))
			{
				this.Group1.SetProperty(propId, value);
				return;
			}
			if (this.Group2.HasProperty(propId))
			{
				this.Group2.SetProperty(propId, value);
				return;
			}
		}
		#endregion // ISupportSetProperty members

		#region ToString

		/// <summary>
		/// Возвращает строковое представление текущего объекта.
		/// </summary>
		/// <returns>Строковое представление текущего элемента.</returns>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // ToString
	}
}
