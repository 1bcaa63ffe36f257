/*
 * Gives one owner a font whose values sit in a WorkbookFontData that may be shared through a
 * cached collection. Reads go straight to the current element. Every setter goes through SetValue,
 * which reports the changed property to an optional callback only when the values really differ.
 * OnRooted and OnUnrooted move the element in or out of a collection.
 */
using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The font of one owner. Its values live in a <see cref="WorkbookFontData"/> shared through a
	/// font collection; a change copies the data, changes the copy and stores that instead.
	/// </summary>
	internal class WorkbookFontProxy : IWorkbookFont
	{
		/// <summary>
		/// Tells the change callback which property changed; All is reported by SetFontFormatting,
		/// which can touch several values at once.
		/// </summary>
		internal enum PropertyIds
		{
			Bold,
			ColorInfo,
			Height,
			Italic,
			Name,
			Strikeout,
			SuperscriptSubscriptStyle,
			UnderlineStyle,
			All,
		}

		/// <summary>
		/// The current data; once a collection is set it holds whatever instance that collection's
		/// Add returned, not necessarily the one passed in.
		/// </summary>
		private WorkbookFontData element;
		private GenericCachedCollection<WorkbookFontData> collection;
		private Action<PropertyIds> propChangeCallback;

		public WorkbookFontProxy(WorkbookFontData element, GenericCachedCollection<WorkbookFontData> collection)
		{
			this.element = element;
			this.collection = collection;

			// Without a collection the font keeps the element it was given, unshared.
			if (collection != null)
				this.element = collection.Add(element);
		}

		public WorkbookFontData Element
		{
			get { return this.element; }
		}

		// The index of the font in the font table being written.
		public ushort? SaveIndex { get; set; }

		/// <summary>
		/// Only a font whose element is not empty is written.
		/// </summary>
		public bool ShouldSerialize()
		{
			return !this.element.IsEmpty;
		}

		public void InitPropChangeCallback(Action<PropertyIds> callback)
		{
			this.propChangeCallback = callback;
		}

		// Moves the font into the collection of the owner that now holds it.
		public void OnRooted(GenericCachedCollection<WorkbookFontData> newCollection)
		{
			// Both fields are passed by reference, so the collection and the element can change
			// together here.
			GenericCacheElement.SetCollection(newCollection, ref this.collection, ref this.element);
		}

		public void OnUnrooted()
		{
			GenericCacheElement.SetCollection(null, ref this.collection, ref this.element);
		}

		private void SetValue(PropertyIds propId, Action<WorkbookFontData> setter)
		{
			// The change is made on a clone, so the element other owners may share is never
			// altered.
			WorkbookFontData data = this.element.CloneInternal();
			setter(data);

			// Setting a value to what it already is changes nothing and raises no callback; e.g.
			// setting Bold to the Bold it has returns here.
			if (data.HasSameData(this.element))
				return;

			if (this.collection != null)
			{
				// The old element is released from the collection before the copy is added, and
				// the field takes the instance Add returns.
				this.collection.Remove(this.element);
				this.element = this.collection.Add(data);
			}
			else
			{
				this.element = data;
			}

			if (this.propChangeCallback != null)
				this.propChangeCallback(propId);
		}

		#region IWorkbookFont

		public ExcelDefaultableBoolean Bold
		{
			get { return this.element.Bold; }
			set { this.SetValue(PropertyIds.Bold, d => d.Bold = value); }
		}

		public WorkbookColorInfo ColorInfo
		{
			get { return this.element.ColorInfo; }
			set { this.SetValue(PropertyIds.ColorInfo, d => d.ColorInfo = value); }
		}

		public int Height
		{
			get { return this.element.Height; }
			set { this.SetValue(PropertyIds.Height, d => d.Height = value); }
		}

		public ExcelDefaultableBoolean Italic
		{
			get { return this.element.Italic; }
			set { this.SetValue(PropertyIds.Italic, d => d.Italic = value); }
		}

		public string Name
		{
			get { return this.element.Name; }
			set { this.SetValue(PropertyIds.Name, d => d.Name = value); }
		}

		public ExcelDefaultableBoolean Strikeout
		{
			get { return this.element.Strikeout; }
			set { this.SetValue(PropertyIds.Strikeout, d => d.Strikeout = value); }
		}

		public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
		{
			get { return this.element.SuperscriptSubscriptStyle; }
			set { this.SetValue(PropertyIds.SuperscriptSubscriptStyle, d => d.SuperscriptSubscriptStyle = value); }
		}

		public FontUnderlineStyle UnderlineStyle
		{
			get { return this.element.UnderlineStyle; }
			set { this.SetValue(PropertyIds.UnderlineStyle, d => d.UnderlineStyle = value); }
		}

		public void SetFontFormatting(IWorkbookFont source)
		{
			// One clone takes every value of the source in a single change, reported as All.
			this.SetValue(PropertyIds.All, d => d.SetFontFormatting(source));
		}

		#endregion // IWorkbookFont
	}
}
