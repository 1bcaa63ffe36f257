using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	#region WorksheetTableAreaFormatsCollection<TArea>

	/// <summary>
	/// The differential formats of the areas of a table, table column or table style (for example
	/// the header row or the data area). A format is only created when it is first asked for.
	/// </summary>
	public class WorksheetTableAreaFormatsCollection<TArea> : IEnumerable<KeyValuePair<TArea, IWorksheetCellFormat>>
	{
		private readonly IAreaFormatsOwner<TArea> _owner;
		private readonly SortedList<TArea, WorksheetTableAreaFormatProxy<TArea>> _formats = new SortedList<TArea, WorksheetTableAreaFormatProxy<TArea>>();

		internal WorksheetTableAreaFormatsCollection(IAreaFormatsOwner<TArea> owner)
		{
			_owner = owner;
		}

		/// <summary>The number of areas that have a format.</summary>
		public int Count
		{
			get { return _formats.Count; }
		}

		/// <summary>The format of the area (created when it doesn't exist yet).</summary>
		public IWorksheetCellFormat this[TArea area]
		{
			get
			{
				if (typeof(TArea).IsEnum && Enum.IsDefined(typeof(TArea), area) == false)
					throw new System.ComponentModel.InvalidEnumArgumentException("area");

				return this.GetFormatProxy(_owner == null ? null : _owner.Workbook, area);
			}
		}

		/// <summary>Whether the area has a format with any value set.</summary>
		public bool HasFormat(TArea area)
		{
			WorksheetTableAreaFormatProxy<TArea> proxy = this.TryGetFormatProxy(area);
			return proxy != null && proxy.IsEmpty == false;
		}

		internal IAreaFormatsOwner<TArea> Owner
		{
			get { return _owner; }
		}

		/// <summary>
		/// Gets (creating if needed) the format proxy of the area. A null workbook keeps the format
		/// out of the workbook's format collection (used for the preset table styles).
		/// </summary>
		internal WorksheetTableAreaFormatProxy<TArea> GetFormatProxy(Workbook workbook, TArea area)
		{
			WorksheetTableAreaFormatProxy<TArea> proxy;
			if (_formats.TryGetValue(area, out proxy))
				return proxy;

			GenericCachedCollectionEx<WorksheetCellFormatData> collection = workbook == null ? null : workbook.DifferentialCellFormats;
			WorksheetCellFormatData element = new WorksheetCellFormatData(workbook, WorksheetCellFormatType.DifferentialFormat);
			if (collection != null)
				element = collection.Add(element);

			proxy = new WorksheetTableAreaFormatProxy<TArea>(element, collection, _owner, area);
			_formats.Add(area, proxy);

			if (_owner != null)
				_owner.OnAreaFormatAdded(area, proxy.Element);

			return proxy;
		}

		/// <summary>The format proxy of the area, or null when none was created.</summary>
		internal WorksheetTableAreaFormatProxy<TArea> TryGetFormatProxy(TArea area)
		{
			WorksheetTableAreaFormatProxy<TArea> proxy;
			return _formats.TryGetValue(area, out proxy) ? proxy : null;
		}

		/// <summary>The created format proxies, in area order.</summary>
		internal IEnumerable<WorksheetTableAreaFormatProxy<TArea>> GetFormatProxies()
		{
			return _formats.Values;
		}

		/// <summary>Copies the formats of another collection (used when a table or style is copied).</summary>
		internal void InitializeFrom(WorksheetTableAreaFormatsCollection<TArea> source, Workbook workbook)
		{
			foreach (KeyValuePair<TArea, WorksheetTableAreaFormatProxy<TArea>> entry in source._formats)
			{
				WorksheetTableAreaFormatProxy<TArea> proxy = this.GetFormatProxy(workbook, entry.Key);
				proxy.SetFormatting(entry.Value.Element);
			}
		}

		/// <summary>Removes the formats from the workbook's format collection.</summary>
		internal void OnRemovedFromWorkbook()
		{
			foreach (WorksheetTableAreaFormatProxy<TArea> proxy in _formats.Values)
			{
				if (proxy.Collection != null && proxy.Element != null)
					proxy.Collection.Remove(proxy.Element);
			}
		}

		/// <summary>Enumerates the areas that have a format.</summary>
		public IEnumerator<KeyValuePair<TArea, IWorksheetCellFormat>> GetEnumerator()
		{
			foreach (KeyValuePair<TArea, WorksheetTableAreaFormatProxy<TArea>> entry in _formats)
				yield return new KeyValuePair<TArea, IWorksheetCellFormat>(entry.Key, entry.Value);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	#endregion WorksheetTableAreaFormatsCollection<TArea>

	#region WorksheetTableAreaFormatProxy<TArea>

	/// <summary>The differential format of one area of a table, table column or table style.</summary>
	internal sealed class WorksheetTableAreaFormatProxy<TArea> : WorksheetCellFormatProxy
	{
		private readonly TArea _area;

		internal WorksheetTableAreaFormatProxy(WorksheetCellFormatData element, GenericCachedCollectionEx<WorksheetCellFormatData> collection, IAreaFormatsOwner<TArea> owner, TArea area)
			: base(element, collection, owner)
		{
			_area = area;
		}

		/// <summary>The area the format belongs to.</summary>
		internal TArea Area
		{
			get { return _area; }
		}

		public override GenericCachedCollection<WorksheetCellFormatData> BeforeSet(bool willModifyElement)
		{
			IAreaFormatsOwner<TArea> owner = this.Owner as IAreaFormatsOwner<TArea>;
			if (owner != null && willModifyElement)
				owner.VerifyCanBeModified();

			return base.BeforeSet(willModifyElement);
		}

		protected internal override Worksheet Worksheet
		{
			get
			{
				IWorksheetProvider provider = this.Owner as IWorksheetProvider;
				return provider == null ? null : provider.Worksheet;
			}
		}
	}

	#endregion WorksheetTableAreaFormatProxy<TArea>
}
