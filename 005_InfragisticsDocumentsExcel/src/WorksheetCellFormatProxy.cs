/*
 * Gives one owner a changeable view of cell format values that are stored as shared, pooled data.
 * Getters read the current data. Each setter goes through the private SetValue, which tells the
 * owner a change is coming, detaches the data through BeforeSet, applies the change, pools the
 * result again through AfterSet and then reports what changed. A value equal to the current one is
 * skipped unless the options ask for notifications anyway. The nested font proxy sends its setters
 * down the same path, so a font change also detaches and re-pools the whole format data.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The format of one owner (cell, row, column, region, conditional format). The values live in
	/// a <see cref="WorksheetCellFormatData"/> shared through a format collection: a change takes
	/// the element out of the collection (<see cref="BeforeSet"/>), changes a copy and puts the copy
	/// back (<see cref="AfterSet"/>), telling the owner before and after.
	/// </summary>
	internal abstract class WorksheetCellFormatProxy : IWorksheetCellFormat
	{
		#region Member Variables

		/// <summary>
		/// The data in use, possibly shared with other owners through the collection; while shared
		/// it is replaced by a copy rather than edited. It may be null, in which case the first
		/// SetValue creates fresh data.
		/// </summary>
		protected WorksheetCellFormatData element;
		/// <summary>
		/// The pool the data is taken out of and put back into. When null, BeforeSet and AfterSet
		/// leave the data in place, apart from cloning data that has more than one reference.
		/// </summary>
		private GenericCachedCollectionEx<WorksheetCellFormatData> collection;
		private readonly IWorksheetCellFormatProxyOwner owner;
		private FontProxy font;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Takes the data as given, without adding it to the collection, so the caller decides
		/// whether it is already pooled.
		/// </summary>
		protected WorksheetCellFormatProxy(WorksheetCellFormatData element, GenericCachedCollectionEx<WorksheetCellFormatData> collection, IWorksheetCellFormatProxyOwner owner)
		{
			this.collection = collection;
			this.owner = owner;
			this.element = element;
		}

		// Starts from the collection's default format.
		protected WorksheetCellFormatProxy(GenericCachedCollectionEx<WorksheetCellFormatData> collection, IWorksheetCellFormatProxyOwner owner)
			: this(collection == null ? null : collection.Add(collection.DefaultElement), collection, owner)
		{
		}

		#endregion // Constructors

		#region Properties

		public IWorksheetCellFormatProxyOwner Owner
		{
			get { return this.owner; }
		}

		public GenericCachedCollectionEx<WorksheetCellFormatData> Collection
		{
			get { return this.collection; }
		}

		/// <summary>
		/// Getters and IsEmpty read through this virtual property, while the change protocol works
		/// on the field directly.
		/// </summary>
		public virtual WorksheetCellFormatData Element
		{
			get { return this.element; }
		}

		/// <summary>
		/// Used here only to reach the workbook when SetValue must create data from nothing; a null
		/// worksheet gives data with no workbook.
		/// </summary>
		protected internal abstract Worksheet Worksheet { get; }

		/// <summary>
		/// A proxy with no data counts as empty, as does one whose data reports itself empty.
		/// </summary>
		internal bool IsEmpty
		{
			get { return this.Element == null || this.Element.IsEmpty; }
		}

		#endregion // Properties

		#region Change protocol

		// Makes the element private to this proxy so it can be changed; returns the collection it
		// goes back into.
		public virtual GenericCachedCollection<WorksheetCellFormatData> BeforeSet(bool willModifyElement)
		{
			WorksheetCellFormatData current = this.element;
			GenericCachedCollection<WorksheetCellFormatData> owningCollection = this.collection;

			// Nothing is detached when the caller won't modify the data or there is no data yet.
			if (!willModifyElement || current == null)
				return owningCollection;

			// Pooled data is swapped for a private clone and the original is removed, so the edit
			// touches only this proxy's copy and the pool keeps no entry whose value changes under
			// it.
			if (owningCollection != null && owningCollection.Contains(current))
			{
				this.element = current.CloneInternal();
				owningCollection.Remove(current);
			}
			else if (current.ReferenceCount > 1)
			{
				// Data outside the pool but referenced more than once is still shared, so it is
				// cloned as well; data with a single reference is edited in place.
				this.element = current.CloneInternal();
			}

			return owningCollection;
		}

		// Stores the changed element, sharing an equal one already in the collection.
		public virtual void AfterSet(GenericCachedCollection<WorksheetCellFormatData> owningCollection)
		{
			// Add's result replaces the field, so the proxy may end up holding a different
			// instance than the one it edited.
			if (owningCollection != null && this.element != null)
				this.element = owningCollection.Add(this.element);
		}

		/// <summary>
		/// Passed as the changed-value set when SetFormatting can change any value at once.
		/// </summary>
		private const CellFormatValue AllValuesMask = (CellFormatValue)0x7FFFFFFF;

		internal void SetValue(CellFormatValue value, object newValue, CellFormatValueChangedOptions options = CellFormatValueChangedOptions.DefaultBehavior)
		{
			// Example: setting Alignment to the value it already has returns here with no
			// notification and no clone. With AlwaysSendChangeNotifications in options, the full
			// path runs and the owner is notified even though nothing differs.
			if (object.Equals(WorksheetCellFormatData.GetValue(this, value), newValue) &&
				(options & CellFormatValueChangedOptions.AlwaysSendChangeNotifications) == 0)
				return;

			// The single value is both the value checked for a FormatOptions change and the only
			// changed value reported.
			this.SetValue(value, d => d.SetValue(value, newValue), options, value);
		}

		private void SetValue(CellFormatValue value, Action<WorksheetCellFormatData> setter, CellFormatValueChangedOptions options, CellFormatValue changedValues)
		{
			// The owner hears of the change before the data is detached, while Element still holds
			// the old values.
			if (this.owner != null)
				this.owner.OnCellFormatValueChanging(this, changedValues);

			GenericCachedCollection<WorksheetCellFormatData> owningCollection = this.BeforeSet(true);
			// With no data to detach, fresh cell-format data is made for this worksheet's
			// workbook, so a proxy built without a collection can still take a first change.
			if (this.element == null)
				this.element = new WorksheetCellFormatData(this.Worksheet == null ? null : this.Worksheet.Workbook, WorksheetCellFormatType.CellFormat);

			// Captured before the setter runs, so a change of FormatOptions can be detected
			// afterwards.
			WorksheetCellFormatOptions oldOptions = this.element.FormatOptions;
			setter(this.element);

			// The owner verifies the new options only when the change was made under FormatOptions
			// and actually altered them. SetFormatting also names FormatOptions, so a full copy is
			// checked the same way, while font changes never are.
			if (this.owner != null && value == CellFormatValue.FormatOptions && oldOptions != this.element.FormatOptions)
				this.owner.VerifyFormatOptions(this, this.element.FormatOptions);

			// Re-pooling comes before the changed notification, so the owner sees the final,
			// possibly shared, data.
			this.AfterSet(owningCollection);

			// The owner receives the caller's options and every value the change could touch.
			if (this.owner != null)
				this.owner.OnCellFormatValueChanged(this, changedValues, options);
		}

		#endregion // Change protocol

		#region IWorksheetCellFormat

		public HorizontalCellAlignment Alignment
		{
			get { return this.Element.Alignment; }
			set
			{
				// VerifyEnumValue runs before SetValue in every enum-typed setter, so its check
				// comes ahead of any owner notification or detaching.
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.Alignment, value);
			}
		}

		public WorkbookColorInfo BottomBorderColorInfo
		{
			get { return this.Element.BottomBorderColorInfo; }
			set { this.SetValue(CellFormatValue.BottomBorderColorInfo, value); }
		}

		public CellBorderLineStyle BottomBorderStyle
		{
			get { return this.Element.BottomBorderStyle; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.BottomBorderStyle, value);
			}
		}

		public WorkbookColorInfo DiagonalBorderColorInfo
		{
			get { return this.Element.DiagonalBorderColorInfo; }
			set { this.SetValue(CellFormatValue.DiagonalBorderColorInfo, value); }
		}

		public DiagonalBorders DiagonalBorders
		{
			get { return this.Element.DiagonalBorders; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.DiagonalBorders, value);
			}
		}

		public CellBorderLineStyle DiagonalBorderStyle
		{
			get { return this.Element.DiagonalBorderStyle; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.DiagonalBorderStyle, value);
			}
		}

		public CellFill Fill
		{
			get { return this.Element.Fill; }
			set { this.SetValue(CellFormatValue.Fill, value); }
		}

		public IWorkbookFont Font
		{
			get
			{
				// Created once and kept. It reads through Element on each access, so it stays
				// current after the data is swapped.
				if (this.font == null)
					this.font = new FontProxy(this);
				return this.font;
			}
		}

		public WorksheetCellFormatOptions FormatOptions
		{
			get { return this.Element.FormatOptions; }
			set { this.SetValue(CellFormatValue.FormatOptions, value); }
		}

		public string FormatString
		{
			get { return this.Element.FormatString; }
			set { this.SetValue(CellFormatValue.FormatString, value); }
		}

		public ExcelDefaultableBoolean Hidden
		{
			get { return this.Element.Hidden; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.Hidden, value);
			}
		}

		public int Indent
		{
			get { return this.Element.Indent; }
			set { this.SetValue(CellFormatValue.Indent, value); }
		}

		public WorkbookColorInfo LeftBorderColorInfo
		{
			get { return this.Element.LeftBorderColorInfo; }
			set { this.SetValue(CellFormatValue.LeftBorderColorInfo, value); }
		}

		public CellBorderLineStyle LeftBorderStyle
		{
			get { return this.Element.LeftBorderStyle; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.LeftBorderStyle, value);
			}
		}

		public ExcelDefaultableBoolean Locked
		{
			get { return this.Element.Locked; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.Locked, value);
			}
		}

		public WorkbookColorInfo RightBorderColorInfo
		{
			get { return this.Element.RightBorderColorInfo; }
			set { this.SetValue(CellFormatValue.RightBorderColorInfo, value); }
		}

		public CellBorderLineStyle RightBorderStyle
		{
			get { return this.Element.RightBorderStyle; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.RightBorderStyle, value);
			}
		}

		public int Rotation
		{
			get { return this.Element.Rotation; }
			set { this.SetValue(CellFormatValue.Rotation, value); }
		}

		public ExcelDefaultableBoolean ShrinkToFit
		{
			get { return this.Element.ShrinkToFit; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.ShrinkToFit, value);
			}
		}

		public WorkbookStyle Style
		{
			get { return this.Element.Style; }
			set { this.SetValue(CellFormatValue.Style, value); }
		}

		public WorkbookColorInfo TopBorderColorInfo
		{
			get { return this.Element.TopBorderColorInfo; }
			set { this.SetValue(CellFormatValue.TopBorderColorInfo, value); }
		}

		public CellBorderLineStyle TopBorderStyle
		{
			get { return this.Element.TopBorderStyle; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.TopBorderStyle, value);
			}
		}

		public VerticalCellAlignment VerticalAlignment
		{
			get { return this.Element.VerticalAlignment; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.VerticalAlignment, value);
			}
		}

		public ExcelDefaultableBoolean WrapText
		{
			get { return this.Element.WrapText; }
			set
			{
				Utilities.VerifyEnumValue(value);
				this.SetValue(CellFormatValue.WrapText, value);
			}
		}

		public void SetFormatting(IWorksheetCellFormat source)
		{
			// A null source throws before the owner is notified.
			if (source == null)
				throw new ArgumentNullException("source");

			// The whole copy is one change: one changing notification, one detach, one re-pool and
			// one changed notification reporting all values. FormatOptions is the value named, so
			// changed options still reach VerifyFormatOptions.
			this.SetValue(CellFormatValue.FormatOptions, d => d.SetFormatting(source), CellFormatValueChangedOptions.DefaultBehavior, AllValuesMask);
		}

		#endregion // IWorksheetCellFormat

		#region FontProxy class

		// The font of the format: each change goes through the format proxy.
		private sealed class FontProxy : IWorkbookFont
		{
			private readonly WorksheetCellFormatProxy owner;

			public FontProxy(WorksheetCellFormatProxy owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Reads the font of whatever data the format proxy holds at the time of the call,
			/// never a stored copy.
			/// </summary>
			private IWorkbookFont Data
			{
				get { return this.owner.Element.Font; }
			}

			public ExcelDefaultableBoolean Bold
			{
				get { return this.Data.Bold; }
				set { this.owner.SetValue(CellFormatValue.FontBold, value); }
			}

			public WorkbookColorInfo ColorInfo
			{
				get { return this.Data.ColorInfo; }
				set { this.owner.SetValue(CellFormatValue.FontColorInfo, value); }
			}

			public int Height
			{
				get { return this.Data.Height; }
				set { this.owner.SetValue(CellFormatValue.FontHeight, value); }
			}

			public ExcelDefaultableBoolean Italic
			{
				get { return this.Data.Italic; }
				set { this.owner.SetValue(CellFormatValue.FontItalic, value); }
			}

			public string Name
			{
				get { return this.Data.Name; }
				set { this.owner.SetValue(CellFormatValue.FontName, value); }
			}

			public ExcelDefaultableBoolean Strikeout
			{
				get { return this.Data.Strikeout; }
				set { this.owner.SetValue(CellFormatValue.FontStrikeout, value); }
			}

			public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
			{
				get { return this.Data.SuperscriptSubscriptStyle; }
				set { this.owner.SetValue(CellFormatValue.FontSuperscriptSubscriptStyle, value); }
			}

			public FontUnderlineStyle UnderlineStyle
			{
				get { return this.Data.UnderlineStyle; }
				set { this.owner.SetValue(CellFormatValue.FontUnderlineStyle, value); }
			}

			public void SetFontFormatting(IWorkbookFont source)
			{
				// Copies the whole font as one change reporting all eight font values. FontName is
				// only the nominal value, so VerifyFormatOptions is not involved.
				this.owner.SetValue(CellFormatValue.FontName, d => d.FontInternal.SetFontFormatting(source), CellFormatValueChangedOptions.DefaultBehavior,
					CellFormatValue.FontBold | CellFormatValue.FontColorInfo | CellFormatValue.FontHeight | CellFormatValue.FontItalic |
					CellFormatValue.FontName | CellFormatValue.FontStrikeout | CellFormatValue.FontSuperscriptSubscriptStyle | CellFormatValue.FontUnderlineStyle);
			}
		}

		#endregion // FontProxy class
	}
}
