namespace Infragistics.Documents.Excel;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Serialization;

/// <summary>
/// StandardTableStyleCollection is a cached collection of <see cref="WorksheetTableStyle"/> objects provided by the Excel framework.
/// </summary>
/// <remarks>
/// StandardTableStyleCollection is a readonly collection of <see cref="WorksheetTableStyle"/> objects provided by the Excel framework.
/// <para>
/// <b>Note: </b> 
/// Information about <see cref="WorksheetTableStyle"/> objects cannot be changed.
/// </para>
/// </remarks>
[DebuggerDisplay("StandardTableStyleCollection: Count = {Count}")]
public class StandardTableStyleCollection : IEnumerable<WorksheetTableStyle>
{
	#region Fields

	private static readonly object InstanceLock = new();
	private static StandardTableStyleCollection _instance;
	private List<WorksheetTableStyle> _standardTableStyles;
	/// <summary>
	/// Internal and settable, so the source of the built-in styles can be replaced; it fills the
	/// given list and returns the work item to run.
	/// </summary>
	internal static Func<List<WorksheetTableStyle>, WorkItem> _InitializeStandardTableStyles = WorkbookLoadManagerExcel2007.InitializeStandardTableStyles;

	private StandardTableStyleCollection()
	{
	}

	#endregion // Fields

	#region Implementation
	/// <summary>
	/// Returns an enumerator that iterates through the collection
	/// </summary>
	/// <returns>The System.Collections.Generic.IEnumerator&lt;WorksheetTableStyle&gt; instance that iterates through this collection.</returns>
	IEnumerator<WorksheetTableStyle> IEnumerable<WorksheetTableStyle>.GetEnumerator()
	{
		return this._standardTableStyles.GetEnumerator();
	}

	/// <summary>
	/// Returns an enumerator that iterates through the collection.
	/// </summary>
	/// <returns>The System.Collections.IEnumerator instance that iterates through this collection.</returns>
	IEnumerator IEnumerable.GetEnumerator()
	{
		return ((IEnumerable<WorksheetTableStyle>)this).GetEnumerator();
	}

	private WorkItem InitializeStandardTableStyles()
	{
		// The list exists before the delegate runs because the delegate fills it in place.
		_standardTableStyles = new List<WorksheetTableStyle>();
		return _InitializeStandardTableStyles(_standardTableStyles);
	}

	#endregion // Implementation

	#region Properties

	#region Public Properties

	#region Count

	/// <summary>
	/// Gets the number of StandardTableStyle instances contained in the collection.
	/// </summary> 
	public int Count
	{
		get { return this._standardTableStyles.Count; }
	}

	#endregion // Count

	#region Indexers

	#region StandardTableStyle

	/// <summary>
	/// Gets the StandardTableStyle instance of the specified index.
	/// </summary>            
	public WorksheetTableStyle this[int index]
	{
		// An index outside 0 to Count - 1 throws from the underlying list.
		get { return this._standardTableStyles[index]; }
	}

	/// <summary>
	/// Gets the StandardTableStyle instance of the specified name.
	/// </summary>			
	public WorksheetTableStyle this[string name]
	{
		get
		{
			// A null or empty name returns null rather than throwing.
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}

			// Names match ignoring case under Utilities.CurrentCulture, and the first match in
			// list order wins.
			CultureInfo invariantCulture = Utilities.CurrentCulture;
			for (int i = 0; i < this._standardTableStyles.Count; i++)
			{
				if (StringUtilities.StringCompare(name, this._standardTableStyles[i].Name, invariantCulture, CompareOptions.IgnoreCase) == 0)
				{
					return this._standardTableStyles[i];
				}
			}

			return null;
		}
	}

	#endregion // StandardTableStyle

	#endregion // Indexers

	#endregion // Public Properties

	#region Internal Properties
	internal WorksheetTableStyle DefaultTableStyle
	{
		get
		{
			// Looked up by name, so this is null if no style with that name was loaded.
			return this["TableStyleMedium2"];
		}
	}
	#endregion // Internal Properties

	#region Static Properties
	internal static StandardTableStyleCollection Instance
	{
		get
		{
			// Checked again under the lock so only one thread builds the collection.
			if (_instance is null)
			{
				lock (InstanceLock)
				{
					if (_instance is null)
					{
						var styleCollection = new StandardTableStyleCollection();
						// The styles are loaded through the synchronous scheduler before the
						// collection is assigned to _instance.
						WorkItemScheduler.Synchronous().Execute(styleCollection.InitializeStandardTableStyles());
						_instance = styleCollection;
					}
				}
			}
			return _instance;
		}
	}
	#endregion // Static Properties

	#endregion // Properties

}
