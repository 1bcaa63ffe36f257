using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The names defined in a workbook.
	/// </summary>
	public class NamedReferenceCollection : IEnumerable<NamedReference>
	{
		private readonly Workbook _workbook;
		private readonly List<NamedReference> _items = new List<NamedReference>();

		internal NamedReferenceCollection(Workbook workbook)
		{
			_workbook = workbook;
		}

		internal Workbook Workbook
		{
			get { return _workbook; }
		}

		/// <summary>The number of names.</summary>
		public int Count
		{
			get { return _items.Count; }
		}

		/// <summary>The name at the index.</summary>
		public NamedReference this[int index]
		{
			get { return _items[index]; }
		}

		/// <summary>Adds a name for the workbook (or for the worksheet given as scope).</summary>
		public NamedReference Add(string name, string formula, object scope = null)
		{
			return this.Add(name, formula, _workbook.CellReferenceMode, scope);
		}

		/// <summary>Adds a name whose formula is in the reference mode given.</summary>
		public NamedReference Add(string name, string formula, CellReferenceMode cellReferenceMode, object scope = null)
		{
			if (scope == null)
				scope = _workbook;
			if (scope != _workbook && !(scope is Worksheet && ((Worksheet)scope).Workbook == _workbook))
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidNamedReferenceScope"), "scope");
			if (this.Find(name, scope) != null)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_NamedReferenceNameAlreadyExists", name), "name");

			NamedReference reference = new NamedReference(this, scope);
			reference.IsInitializing = true;
			reference.Name = name;
			reference.SetFormula(formula, cellReferenceMode);
			this.AddInternal(reference);
			return reference;
		}

		internal void Add(NamedReference reference)
		{
			_items.Add(reference);
		}

		internal void AddInternal(NamedReference reference)
		{
			_items.Add(reference);
			reference.OnAddedToCollection();
		}

		/// <summary>Removes the name.</summary>
		public bool Remove(NamedReference reference)
		{
			if (!_items.Remove(reference))
				return false;

			Formula formula = reference.FormulaInternal;
			if (formula is SingleTargetFormula)
				_workbook.RemoveFormula((SingleTargetFormula)formula);
			return true;
		}

		/// <summary>The name of the workbook scope, or null.</summary>
		public NamedReference Find(string name)
		{
			return this.Find(name, _workbook);
		}

		/// <summary>The name of the scope (the workbook or a worksheet), or null.</summary>
		public NamedReference Find(string name, object scope)
		{
			foreach (NamedReference reference in _items)
			{
				if (reference.Scope == scope && string.Equals(reference.Name, name, StringComparison.CurrentCultureIgnoreCase))
					return reference;
			}
			return null;
		}

		public IEnumerator<NamedReference> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
