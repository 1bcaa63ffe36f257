using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#region DependencyGraph Class

	/// <summary>
	/// Object that encapsulates the data structures necessary for representing the dependency graph.
	/// </summary>
	internal class DependencyGraph
	{
		#region Private/Internal Members

		#region Constants

		/// <summary>
		/// Used to space out references in <see cref="_allReferences"/> in case inserts need to happen. It increases the chance
		/// that each time stamp can be an integer number, preventing the necessity to resort the references.
		/// </summary>
		private const int SafeFinishTimeGap = 2;

		#endregion	// Constants

		#region Fields

		/// <summary>
		/// Empty <see cref="RegionLookupTable{TValue}"/> result, returned from <see cref="GetRegionsInGraphContainingCell"/> when <see cref="_regionsInGraph"/> holds no regions for the worksheet.
		/// </summary>
		private static readonly RegionLookupTable<RegionCalcReferenceBase>.Result _emptyRegion = RegionLookupTable<RegionCalcReferenceBase>.Result.Empty;

		/// <summary>
		/// Contains all references in the dependency graph. This structure is also used for evaluation, the graph evaluates all dirty references
		/// sequentially in this structure.
		/// </summary>
		private readonly CalculationNetworkLinkedList _allReferences;

		/// <summary>
		/// The calc engine which owns the dependency graph.
		/// </summary>
		private readonly ExcelCalcEngine _calcEngine;

		/// <summary>
		/// The enumerator currently used for evaluating the graph, if any.
		/// </summary>
		private EvaluationEnumerator _currentEvaluationEnumerator;

		/// <summary>
		/// Indicates whether the graph is dirty, i.e. that a formula or reference has been added or removed from the graph thus necessitating a re-verification of the graph.
		/// </summary>
		private bool _isGraphDirty;

		/// <summary>
		/// Contains the <see cref="RefBase"/>s that represent the references containing formulas.
		/// </summary>
		private readonly HashSet<RefBase> _allReferencesWithFormulas;

		/// <summary>
		/// Collection for keeping regions present in the dependency graph segmented per worksheet to optimize both adding to it and searching for the regions in cell
		/// references. The RegionLookupTable class is specifically adapted to fast queries like that.
		/// </summary>
		private readonly Dictionary<Worksheet, RegionLookupTable<RegionCalcReferenceBase>> _regionsInGraph;

		/// <summary>
		/// Indicates whether the volatile formulas have to be dirtied before evaluation, this is set in <see cref="DirtyVolatileFormulasDelayed"/>.
		/// </summary>
		private bool _shouldDirtyVolatileFormulas;

		/// <summary>
		/// Collection of dependency graph items that represent circular references in the dependency graph.
		/// </summary>
		private readonly List<StronglyConnectedComponent> _stronglyConnectedComponents;

		/// <summary>
		/// <see cref="HashSet{T}"/> containing formulas that have <see cref="SingleTargetFormula.HasAlwaysDirty"/> set to true.
		/// </summary>
		private readonly HashSet<RefBase> _volatileReferences;

		/// <summary>
		/// Indicates whether any cells have <see cref="RefBase.IgnoreNextCalculatedValue"/> set to true. It is set in
		/// <see cref="OnCachedValueLoaded"/> for cells whose formulas may use dynamic references.
		/// </summary>
		private bool _hasIgnoreNextCalculatedValueItems;

		#endregion // Fields

		#region Delegates

		/// <summary>
		/// Used as the callback for depth-first-search traversals of the graph.
		/// </summary>
		private static readonly Action<RefBase, RefBase> DFSAddSuccessorCallback = AddSuccessorResolved;

		/// <summary>
		/// Used as the callback for depth-first-search traversals of the graph.
		/// </summary>
		private static readonly Func<RefBase, IEnumerable<IExcelCalcReference>> DFSGetPredecessors = (r => r.Predecessors);

		/// <summary>
		/// Used as the callback for depth-first-search traversals of the graph.
		/// </summary>
		private readonly Func<RefBase, IEnumerable<RefBase>> DFSGetSuccessors;

		#endregion // Delegates

		#region Nested Types

		#region SuccessorsResolvedEnumerable Class

		/// <summary>
		/// Enumerable used for enumerating the resolved enumerables (returned by the <see cref="DependencyGraph.GetSuccessorsResolved"/> callback).
		/// Without resolving the successors, this callback would return <see cref="IEnumerable{T}"/> instances, but this class wraps them in a 'resolved' way which
		/// also returns the regions in the dependency graph that contain the cell, after the successors of the cell.
		/// </summary>
		private class SuccessorsResolvedEnumerable : IEnumerable<RefBase>, IEnumerator<RefBase>, IDisposable
		{
			#region Member Variables

			private bool _isOnRegions;
			private readonly IEnumerable<RefBase> _successors;
			private IEnumerator<RefBase> _successorsEnumerator;
			private readonly RegionLookupTable<RegionCalcReferenceBase>.Result _regionLookupResult;
			private List<RegionCalcReferenceBase>.Enumerator _regionsContainingCell;

			#endregion // Member Variables

			#region Constructor

			public SuccessorsResolvedEnumerable(IEnumerable<RefBase> successors, RegionLookupTable<RegionCalcReferenceBase>.Result regionLookupResult)
			{
				_successors = successors;
				_regionLookupResult = regionLookupResult;
			}

			#endregion // Constructor

			#region IEnumerable<RefBase> Members

			public IEnumerator<RefBase> GetEnumerator()
			{
				// An instance serves as its own enumerator only once. Any later request gets a
				// fresh instance so two enumerations never share state.
				if (_successorsEnumerator != null)
				{
					// The enumerator has already been retrieved, so we need to create a new SuccessorsResolvedEnumerable that can be enumerated.
					return new SuccessorsResolvedEnumerable(_successors, _regionLookupResult).GetEnumerator();
				}
				else
				{
					// The enumerator has not been retrieved. This class is the enumerator that is returned from this function.
					_successorsEnumerator = _successors.GetEnumerator();
					if (_regionLookupResult.HasItems)
					{
						_regionsContainingCell = _regionLookupResult.Items.GetEnumerator();
					}

					return this;
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			#endregion	// IEnumerable Members

			#region IEnumerator<RefBase> Members

			public RefBase Current
			{
				get
				{
					if (_isOnRegions)
					{
						return _regionsContainingCell.Current;
					}

					return _successorsEnumerator.Current;
				}
			}

			#endregion	// IEnumerator Members

			#region IDisposable Members

			void IDisposable.Dispose()
			{
				// Disposing this also releases the region lookup result. Callers must dispose the
				// enumerator, as the depth-first search does when it finishes a reference.
				_regionLookupResult.Dispose();
			}

			#endregion	// IDisposable Members

			#region IEnumerator Members

			object IEnumerator.Current
			{
				get { return Current; }
			}

			bool IEnumerator.MoveNext()
			{
				if (!_isOnRegions)
				{
					// If we have not enumerated the items from _successorsEnumerator, use it.
					if (_successorsEnumerator.MoveNext())
					{
						return true;
					}

					// If we enumerated all items in _successors and we have nothing in _regionsContainingCell, there's nothing to enumerate.
					if (!_regionLookupResult.HasItems)
					{
						return false;
					}

					// Switch over to _regionsContainingCell.
					_isOnRegions = true;
				}

				// _isOnRegions is true, so enumerate on _regionsContainingCell
				return _regionsContainingCell.MoveNext();
			}

			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}

			#endregion	// IEnumerator Members
		}

		#endregion // SuccessorsResolvedEnumerable Class

		#region EvaluationEnumerator Class

		private class EvaluationEnumerator : IEnumerator<RefBase>, IDisposable
		{
			#region Member Variables

			private RefBase _current;
			private readonly DependencyGraph _dependencyGraph;
			private bool _isFinished;
			private RefBase _nextReferenceToEvaluate;

			#endregion // Member Variables

			#region Constructor

			public EvaluationEnumerator(DependencyGraph dependencyGraph)
			{
				_dependencyGraph = dependencyGraph;
				_nextReferenceToEvaluate = _dependencyGraph._allReferences.FirstReference;
			}

			#endregion // Constructor

			#region IDisposable Members

			#region Dispose

			public void Dispose()
			{
				_nextReferenceToEvaluate = null;
				// Clearing the owner's field stops AddDynamicDependency from adjusting an
				// enumerator that has already been disposed.
				_dependencyGraph._currentEvaluationEnumerator = null;
			}

			#endregion	// Dispose

			#endregion	// IDisposable Members

			#region IEnumerator<RefBase> Members

			#region Current

			public RefBase Current
			{
				get
				{
					return _current;
				}
			}

			#endregion	// Current

			#endregion	// IEnumerator<RefBase> Members

			#region IEnumerator Members

			#region Current

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}

			#endregion	// Current

			#region MoveNext

			public bool MoveNext()
			{
				if (_isFinished)
				{
					_current = null;
					return false;
				}

				if (_nextReferenceToEvaluate == null)
				{
					// After a reset, or when the enumerator is first created on an empty graph,
					// the walk starts again from the current head of the list.
					_nextReferenceToEvaluate = _dependencyGraph._allReferences.FirstReference;
				}

				if (_nextReferenceToEvaluate == null)
				{
					_isFinished = true;
					_current = null;
					return false;
				}

				// Go through the graph until we find the next cell to be calculated
				RefBase reference = _nextReferenceToEvaluate;
				// Clean references are skipped. The next position is taken from the linked list at
				// each step, so references inserted during evaluation are still reached.
				while (reference != null && !reference.IsDirty)
				{
					reference = reference.NextReferenceInCalcNetwork;
				}

				_current = reference;

				if (_current != null)
				{
					_nextReferenceToEvaluate = _current.NextReferenceInCalcNetwork;

					return true;
				}

				_isFinished = true;
				_nextReferenceToEvaluate = null;
				return false;
			}

			#endregion	// MoveNext

			#region Reset

			public void Reset()
			{
				_isFinished = false;
				_nextReferenceToEvaluate = null;
			}

			#endregion	// Reset

			#endregion	// IEnumerator Members

			#region Methods

			#region MoveBack

			public void MoveBack(HashSet<RefBase> itemsToExclude)
			{
				// This steps backwards past any references about to be removed, so the next move
				// resumes from a reference that stays in the list.
				while (_nextReferenceToEvaluate != null && itemsToExclude.Contains(_nextReferenceToEvaluate))
				{
					_nextReferenceToEvaluate = _nextReferenceToEvaluate.PreviousReferenceInCalcNetwork;
				}
			}

			#endregion	// MoveBack

			#endregion // Methods
		}

		#endregion EvaluationEnumerator Class

		#region FinishTimeSorter Class

		private class FinishTimeSorter : IComparer<RefBase>
		{
			#region Member Variables

			public static readonly FinishTimeSorter Instance = new FinishTimeSorter();

			#endregion // Member Variables

			#region Constructor

			private FinishTimeSorter()
			{
			}

			#endregion // Constructor

			#region IComparer<RefBase> Members

			int IComparer<RefBase>.Compare(RefBase x, RefBase y)
			{
				if (x.CalcNetworkFinishTime < y.CalcNetworkFinishTime)
					return -1;

				if (x.CalcNetworkFinishTime > y.CalcNetworkFinishTime)
					return 1;

				return 0;
			}

			#endregion // IComparer<RefBase> Members
		}

		#endregion FinishTimeSorter Class

		#region StronglyConnectedComponentSorter Class

		private class StronglyConnectedComponentSorter : IComparer<RefBase>
		{
			#region Member Variables

			public static readonly StronglyConnectedComponentSorter Instance = new StronglyConnectedComponentSorter();

			#endregion	// Member Variables

			#region Constructor

			private StronglyConnectedComponentSorter()
			{
			}

			#endregion	// Constructor

			#region IComparer<RefBase> Members

			int IComparer<RefBase>.Compare(RefBase x, RefBase y)
			{
				CellCalcReference xCell = x as CellCalcReference;
				CellCalcReference yCell = y as CellCalcReference;

				// A reference that is not a cell compares as equal to everything. Its position
				// among cells is therefore left to the sort algorithm.
				if (xCell == null || yCell == null)
					return 0;

				int compareWorksheets = xCell.Worksheet.Index - yCell.Worksheet.Index;
				if (compareWorksheets != 0)
					return compareWorksheets;

				int compareRows = xCell.Row.Index - yCell.Row.Index;
				if (compareRows != 0)
					return compareRows;

				int compareColumns = xCell.ColumnIndex - yCell.ColumnIndex;
				if (compareColumns != 0)
					return compareColumns;

				return 0;
			}

			#endregion // IComparer<RefBase> Members
		}

		#endregion StronglyConnectedComponentSorter Class

		#region StronglyConnectedComponent Class

		/// <summary>
		/// Represents a strongly connected component (a set of circular references) in the dependency graph.
		/// </summary>
		private class StronglyConnectedComponent
		{
			#region Private/Internal Members

			#region Fields

			private readonly HashSet<RefBase> _references;

			#endregion // Fields

			#endregion // Private/Internal Members

			#region Constructor

			public StronglyConnectedComponent(IEnumerable<RefBase> vertices)
			{
				_references = new HashSet<RefBase>(vertices);
			}

			#endregion // Constructor

			#region Methods

			public bool Contains(RefBase reference)
			{
				return _references.Contains(reference);
			}

			public void DirtyComponent(DependencyGraph graph)
			{
				foreach (RefBase reference in _references)
				{
					graph.DirtyReference(reference);
				}
			}

			public RefBase GetStartOfComponent(RefBase referenceInComponent)
			{
				// search in the back
				RefBase possiblyInComponent = referenceInComponent.PreviousReferenceInCalcNetwork;
				// A component occupies consecutive entries in the list. The walk stops at the
				// first neighbour that is not flagged as circular or does not belong to this
				// component.
				while (possiblyInComponent != null && possiblyInComponent.IsInCircularity && Contains(possiblyInComponent))
				{
					referenceInComponent = possiblyInComponent;
					possiblyInComponent = referenceInComponent.PreviousReferenceInCalcNetwork;
				}

				return referenceInComponent;
			}

			public RefBase GetEndOfComponent(RefBase referenceInComponent)
			{
				// search in the front
				RefBase possiblyInComponent = referenceInComponent.NextReferenceInCalcNetwork;
				while (possiblyInComponent != null && possiblyInComponent.IsInCircularity && Contains(possiblyInComponent))
				{
					referenceInComponent = possiblyInComponent;
					possiblyInComponent = referenceInComponent.NextReferenceInCalcNetwork;
				}

				return referenceInComponent;
			}

			public bool IsInCalcNetwork()
			{
				foreach (RefBase component in _references)
				{
					// Members of a component enter and leave the network together, so the first
					// member answers for the whole component. An empty component counts as not in
					// the network.
					return component.IsInCalcNetwork;
				}
				return false;
			}

			#endregion // Methods
		}

		#endregion StronglyConnectedComponent Class

		#endregion	// Nested Types

		#endregion	// Private/Internal Members

		#region Public Members

		#region Constructor

		public DependencyGraph(ExcelCalcEngine calcEngine)
		{
			_calcEngine = calcEngine;
			_allReferencesWithFormulas = new HashSet<RefBase>();
			_allReferences = new CalculationNetworkLinkedList();
			_regionsInGraph = new Dictionary<Worksheet, RegionLookupTable<RegionCalcReferenceBase>>();
			_stronglyConnectedComponents = new List<StronglyConnectedComponent>();
			_volatileReferences = new HashSet<RefBase>();

			DFSGetSuccessors = GetSuccessorsResolved;
		}

		#endregion	// Constructor

		#region Methods

		#region Public Methods

		#region AddDynamicDependency

		public void AddDynamicDependency(RefBase predecessor, RefBase successor)
		{
			AddSuccessorResolved(predecessor, successor);

			if (!predecessor.IsInCalcNetwork)
			{
				TryInsertNewPredecessor(predecessor, successor, forceInsert: true);
			}

			// The new edge needs the predecessor to finish before the successor. When that order
			// is broken, everything reachable from the successor has to be placed again later in
			// the list.
			if (predecessor.CalcNetworkFinishTime >= successor.CalcNetworkFinishTime
				&& !AreInSameStronglyConnectedComponent(predecessor, successor))
			{
				// if they form a circular reference, we want to put them after everything that has a successors out of the circularity
				HashSet<RefBase> successors = GatherSuccessors(successor);
				
				if (_currentEvaluationEnumerator != null)
				{
					// The evaluation position is moved back out of the references about to be
					// removed. Otherwise the enumerator would point at a detached reference and
					// lose its place in the list.
					_currentEvaluationEnumerator.MoveBack(successors);
				}

				// remove these references, we'll reinsert them after we add the link
				foreach (RefBase item in successors)
				{
					// Removed references must be marked unvisited so the next depth-first search
					// will place them again.
					item.CalcNetworkSortState = NodeState.NotVisited;
					_allReferences.Remove(item);
				}

				// if the item being inserted is not in the circularity, just insert it like a item that can have predecessors (we need to DFS)
				if (successors.Contains(predecessor))
				{
					CleanupStronglyConnectedComponents(); // the current graph may at this point contain outdated strongly connected components.
					int suggestedStartTime = 0;

					if (_allReferences.LastReference != null)
					{
						// Starting one gap past the last finish time keeps the new run strictly
						// after everything that stays in the list.
						suggestedStartTime = _allReferences.LastReference.CalcNetworkFinishTime + SafeFinishTimeGap;
					}

					AddReferencesToNetwork(successors, null, true, suggestedStartTime);
				}
				else
				{
					// the item being inserted is not in the circularity. we don't need to disassemble and mess around with anything
					// other than adding everything in the right place
					List<RefBase> itemsWithoutSuccessors = new List<RefBase>(successors);
					// With no cycle, the existing relative order is still valid. Re-appending the
					// references in their old finish-time order preserves it, and only the
					// boundary times then need repair.
					itemsWithoutSuccessors.Sort(FinishTimeSorter.Instance);
					foreach (RefBase reference in itemsWithoutSuccessors)
					{
						_allReferences.AddToEnd(reference);
					}

					// see if any of the items have overlapping time stamps
					EnsureFinishTimesDontOverlap(itemsWithoutSuccessors[0]);
				}

				// leave the successor dirty so that we get into the circularity of the strongly connected component, when a circular formula is dirty,
				// it will iterate until it is clean.
				successor.IsDirty = true;
			}
		}

		#endregion // AddDynamicDependency

		#region AddFormula

		public void AddFormula(SingleTargetFormula formula)
		{
			DirtyGraph();

			RefBase targetReference = formula.TargetReference;
			var namedCalcReferenceBase = targetReference as NamedCalcReferenceBase;
			// Named references are not flagged for recalculation when their formula is added.
			if (namedCalcReferenceBase is null)
			{				
				targetReference.HasNewFormulaToBeCalculated = true;
			}

			_allReferencesWithFormulas.Add(targetReference);

			if (formula.HasAlwaysDirty)
			{
				_volatileReferences.Add(targetReference);
			}
		}

		#endregion	// AddFormula

		#region AddIfReferenced

		/// <summary>
		/// Adds a single unreferenced item to the network, or does nothing if the reference is not currently referenced.
		/// </summary>
		public void AddIfReferenced(RefBase reference)
		{
			// if reference has no successors (cells or regions depending on cells), it won't get inserted
			TryInsertNewPredecessor(reference, null, forceInsert: false);
		}

		#endregion // AddIfReferenced

		#region DirtyAllFormulas

		/// <summary>
		/// Dirty all the items in the graph.
		/// </summary>
		public void DirtyAllFormulas()
		{
			VerifyWithoutUpdatingPendingVolatileFormulas();
			foreach (RefBase reference in _allReferencesWithFormulas)
			{
				reference.IsDirty = true;
			}
		}

		#endregion	// DirtyAllFormulas

		#region DirtyReference

		public void DirtyReference(RefBase reference)
		{
			Queue<RefBase> refsToDirty = new Queue<RefBase>();
			refsToDirty.Enqueue(reference);

			while (refsToDirty.Count != 0)
			{
				RefBase item = refsToDirty.Dequeue();

				// Already-dirty references stop the spread. This also keeps circular references
				// from queueing forever.
				if (!item.IsDirty)
				{
					// References outside the network are not marked themselves, but dirtiness
					// still spreads through their successors.
					if (item.IsInCalcNetwork)
					{
						DirtySingleReference(item);
					}

					foreach (RefBase successor in GetSuccessorsResolved(item))
					{
						if (!successor.IsDirty)
						{
							refsToDirty.Enqueue(successor);
						}
					}
				}
			}
		}

		#endregion	// DirtyReference

		#region DirtyVolatileFormulas

		public void DirtyVolatileFormulas()
		{
			foreach (RefBase reference in _volatileReferences)
			{
				DirtyReference(reference);
			}

			// Circular components are dirtied on every volatile pass, so cycles iterate again even
			// when none of their inputs are volatile.
			foreach (StronglyConnectedComponent component in _stronglyConnectedComponents)
			{
				component.DirtyComponent(this);
			}

			// we don't need to do this again. this exists for the sake of delayed dirty volatile formulas.
			_shouldDirtyVolatileFormulas = false;
		}

		#endregion	// DirtyVolatileFormulas

		#region DirtyVolatileFormulasDelayed

		/// <summary>
		/// Dirty the volatile formulas before the next verify.
		/// </summary>
		/// <param name="clearIgnoreNextCalculatedValue">Indicates whether the recalc on open optimization should be stopped.</param>
		/// <returns><c>true</c> if the method is being called more than once before a calc has occurred.</returns>
		public bool DirtyVolatileFormulasDelayed(bool clearIgnoreNextCalculatedValue)
		{
			// A true argument cancels the skip of calculated values set by OnCachedValueLoaded,
			// for every formula reference.
			if (clearIgnoreNextCalculatedValue && _hasIgnoreNextCalculatedValueItems)
			{
				_hasIgnoreNextCalculatedValueItems = false;
				foreach (RefBase reference in _allReferencesWithFormulas)
				{
					reference.IgnoreNextCalculatedValue = false;
				}
			}

			// The return value tells whether a delayed dirty was already pending before this call.
			bool returnValue = _shouldDirtyVolatileFormulas;
			_shouldDirtyVolatileFormulas = true;

			return returnValue;
		}

		#endregion	// DirtyVolatileFormulasDelayed

		#region InitializeEvaluation

		public IEnumerator<RefBase> InitializeEvaluation()
		{
			_currentEvaluationEnumerator = new EvaluationEnumerator(this);
			return _currentEvaluationEnumerator;
		}

		#endregion	// InitializeEvaluation

		#region IsReferenced

		public bool IsReferenced(RefBase reference)
		{
			VerifyWithoutUpdatingPendingVolatileFormulas();
			return reference.IsInCalcNetwork && HasSuccessorsResolved(reference);
		}

		#endregion	// IsReferenced

		#region OnCachedValueLoaded

		/// <summary>
		/// Called when the cell load has happened (and cached values have been loaded).
		/// </summary>
		/// <param name="calcReference">The CellCalcReference that was loaded.</param>
		public void OnCachedValueLoaded(CellCalcReference calcReference)
		{
			SingleTargetFormula formula = calcReference.Formula;

			if (formula != null
				&& !formula.IsDirtyOnLoad
				&& !formula.HasHyperlink)
			{
				// A loaded value is kept as-is, unless the formula may use dynamic references. In
				// that case it still calculates, but the next calculated value is ignored.
				if (!formula.MayUseDynamicReferences)
				{
					calcReference.HasNewFormulaToBeCalculated = false;
				}
				else
				{
					_hasIgnoreNextCalculatedValueItems = true;
					calcReference.IgnoreNextCalculatedValue = true;
				}
			}
		}

		#endregion // OnCachedValueLoaded

		#region RemoveDynamicDependency

		public void RemoveDynamicDependency(RefBase predecessor, RefBase successor)
		{
			predecessor.RemoveSuccessor(successor);
			StronglyConnectedComponent stronglyConnectedComponent;
			// Removing an edge inside a cycle may split the component. Only the contiguous stretch
			// of that component between the two references is re-sorted.
			if (AreInSameStronglyConnectedComponent(predecessor, successor, out stronglyConnectedComponent) &&
				stronglyConnectedComponent != null)
			{
				bool isPredecessorBeforeSuccessor = predecessor.CalcNetworkFinishTime < successor.CalcNetworkFinishTime;

				// Find start and end of the segment that still needs to be sorted.
				RefBase start = stronglyConnectedComponent.GetStartOfComponent(isPredecessorBeforeSuccessor ? predecessor : successor);

				RefBase end = stronglyConnectedComponent.GetEndOfComponent(isPredecessorBeforeSuccessor ? successor : predecessor);

				ResortSegment(start, end);
			}

			// A predecessor left with no successors and no predecessors is dropped from the
			// network, and its calc data is reset.
			if (!HasSuccessorsResolved(predecessor) && !predecessor.Predecessors.Any())
			{
				// the predecessor is no longer connected to anything in the dependency graph, so we don't have to keep it in the dependency graph
				_allReferences.Remove(predecessor);
				predecessor.ResetCalcNetworkInfo();
			}
		}

		#endregion	// RemoveDynamicDependency

		#region RemoveFormula

		public void RemoveFormula(SingleTargetFormula formula)
		{
			DirtyGraph();

			RefBase targetReference = formula.TargetReference;
			// This is cleared before dirtying, so the rebuild in verify does not dirty the removed
			// formula again.
			targetReference.HasNewFormulaToBeCalculated = false;

			DirtyReference(targetReference);
			_allReferencesWithFormulas.Remove(targetReference);

			_volatileReferences.Remove(targetReference);
		}

		#endregion	// RemoveFormula

		#region Verify

		public void Verify()
		{
			VerifyWithoutUpdatingPendingVolatileFormulas();

			if (_shouldDirtyVolatileFormulas)
			{
				DirtyVolatileFormulas();
			}
		}

		#endregion	// Verify

		#region VerifyWithoutUpdatingPendingVolatileFormulas

		private void VerifyWithoutUpdatingPendingVolatileFormulas()
		{
			if (!_isGraphDirty)
			{
				return;
			}

			HashSet<RefBase> dirtyReferences;
			dirtyReferences = GetDirtyReferences();

			_allReferences.Reset();
			_regionsInGraph.Clear();
			_stronglyConnectedComponents.Clear();

			int startTime = 0;
			// The network is rebuilt from formula references alone. Anything else is pulled in
			// only as their predecessor or successor.
			AddReferencesToNetwork(_allReferencesWithFormulas, null, false, startTime);

			// keep dirty flags intact
			foreach (RefBase reference in dirtyReferences)
			{
				if (reference.IsInCalcNetwork)
				{
					reference.IsDirty = true;
				}
			}

			foreach (RefBase reference in _allReferencesWithFormulas)
			{
				// Newly added formulas are dirtied together with everything downstream. The flag
				// is then cleared so the next verify does not dirty them again.
				if (reference.HasNewFormulaToBeCalculated)
				{
					DirtyReference(reference);
					reference.HasNewFormulaToBeCalculated = false;
				}
			}

			_isGraphDirty = false;
		}

		#endregion	// VerifyWithoutUpdatingPendingVolatileFormulas
		#endregion	// Public Methods

		#region Private Methods

		#region AddReferencesToNetwork

		public void AddReferencesToNetwork(IEnumerable<RefBase> references, RefBase referenceAfterAddedReferences, bool wereReferencesAlreadyInNetwork, int suggestedStartTime)
		{
			List<RefBase> addedItems = new List<RefBase>();

			int startTime = suggestedStartTime;

			bool populateSuccessors = !wereReferencesAlreadyInNetwork;

			// Do a depth-first search based on predecessors of this reference until all predecessors out of the calc network are handled
			foreach (RefBase reference in references)
			{
				if (reference.CalcNetworkSortState == NodeState.NotVisited)
				{
					DepthFirstSearchPredecessorsOutOfNetwork(reference, populateSuccessors, ref startTime, addedItems);
				}
			}

			// first, go through and mark the references not visited, because we have only marked them visited to determine whether they're
			// in the calculation network. We need to do this because immediately after this loop is when we call DepthFirstSearchSuccessorsOutOfNetwork,
			// which marks references as visited
			foreach (RefBase addedItem in addedItems)
			{
				// The predecessor pass left these references marked Visited. They must go back to
				// NotVisited or the successor pass would treat them as already handled and skip
				// them.
				addedItem.CalcNetworkSortState = NodeState.NotVisited;

				// set up regions
				if (!wereReferencesAlreadyInNetwork)
				{
					if (addedItem is RegionCalcReferenceBase region)
					{
						OnRegionAddedToNetwork(region);
					}
				}
			}

			RefBase lastAdded = referenceAfterAddedReferences;

			List<RefBase> component = new List<RefBase>();
			// The predecessor pass numbers references forwards. Walking the list from the end and
			// then searching successors backwards discovers each strongly connected component as
			// one group, in the manner of Kosaraju's algorithm.
			for (int i = addedItems.Count - 1; i >= 0; i--)
			{
				RefBase reference = addedItems[i];
				// A reference already placed as part of an earlier component is skipped. Otherwise
				// it would be inserted twice.
				if (!reference.IsInCalcNetwork)
				{
					bool isCircularity;
					DepthFirstSearchSuccessorsOutOfNetwork(reference, ref startTime, out isCircularity, component);

					// A single reference needs no internal ordering. Larger groups are reordered
					// by sheet, row and column so that a cycle is iterated in a stable cell order.
					if (component.Count != 1)
					{
						SortStronglyConnectedComponent(component);
					}

					if (isCircularity)
					{
						_stronglyConnectedComponents.Add(new StronglyConnectedComponent(component));
					}

					// don't need to loop if we're not in a circular reference situation
					bool isCircularityNamedReferences = true;

					if (isCircularity)
					{
						for (int j = component.Count - 1; j >= 0; j--)
						{
							RefBase addedReference = component[j];
							if (!(addedReference is NamedCalcReference))
							{
								isCircularityNamedReferences = false;
							}
						}
					}

					for (int j = component.Count - 1; j >= 0; j--)
					{
						RefBase refToBeAdded = component[j];

						// The shared error reference is never linked into the network, even when
						// it appears in a component.
						if (refToBeAdded != ExcelReferenceError.Instance)
						{
							// Each reference is inserted before the one placed just before it.
							// Walking the component from the end therefore leaves it in forward
							// order, directly ahead of referenceAfterAddedReferences.
							_allReferences.AddBefore(referenceAfterAddedReferences, refToBeAdded);
							referenceAfterAddedReferences = refToBeAdded;

							if (isCircularity)
							{
								refToBeAdded.IsInCircularity = true;
								refToBeAdded.IsInNamedReferenceOnlyCircularity = isCircularityNamedReferences;
							}
						}
					}

					component.Clear();
				}
			}

			// fix references that had the same time stamp because one is being inserted after another and we might need
			// to move one of them before another in the calculation network later on
			EnsureFinishTimesDontOverlap(referenceAfterAddedReferences);

			EnsureFinishTimesDontOverlap(lastAdded);
		}

		#endregion	// AddReferencesToNetwork

		#region AddSuccessorResolved

		private static void AddSuccessorResolved(RefBase predecessor, RefBase successor)
		{
			// A cell is never linked to a region directly. Regions containing a cell are found
			// through _regionsInGraph when successors are resolved, so a stored link would be
			// redundant.
			if (!(predecessor is CellCalcReference) || !(successor is RegionCalcReferenceBase))
			{
				predecessor.AddSuccessor(successor);
			}
		}

		#endregion	// AddSuccessorResolved

		#region AreInSameStronglyConnectedComponent

		private bool AreInSameStronglyConnectedComponent(RefBase reference1, RefBase reference2)
		{
			StronglyConnectedComponent scc;
			return AreInSameStronglyConnectedComponent(reference1, reference2, out scc);
		}

		private bool AreInSameStronglyConnectedComponent(RefBase reference1, RefBase reference2, out StronglyConnectedComponent component)
		{
			component = null;
			if (!reference1.IsInCircularity || !reference2.IsInCircularity)
			{
				return false;
			}

			if (reference1 == reference2)
			{
				return true;
			}

			component = GetStronglyConnectedComponent(reference1);

			if (component == null)
			{
				return false;
			}

			return component.Contains(reference2);
		}

		#endregion	// AreInSameStronglyConnectedComponent

		#region CleanupStronglyConnectedComponents

		private void CleanupStronglyConnectedComponents()
		{
			for (int i = _stronglyConnectedComponents.Count - 1; i >= 0; i--)
			{
				// the strongly connected component is no longer part of the calculation network
				if (!_stronglyConnectedComponents[i].IsInCalcNetwork())
				{
					_stronglyConnectedComponents.RemoveAt(i);
				}
			}
		}

		#endregion	// CleanupStronglyConnectedComponents

		#region DepthFirstSearch

		private void DepthFirstSearchOutOfNetwork<TRef>(RefBase reference, bool isForwardsTime, ref int time, out bool isCircularity, List<RefBase> referencesOrderedByFinishTime, Func<RefBase, IEnumerable<TRef>> getEdgesCallback, Action<RefBase, RefBase> onEdgeDiscoveredAction) where TRef : IExcelCalcReference
		{
			// initialize
			isCircularity = false;
			// References already placed in the network are the boundary of the search. Only
			// references outside the network get new finish times.
			if (reference.IsInCalcNetwork)
			{
				return;
			}

			Stack<RefBase> visitingReferences = new Stack<RefBase>();
			// Each reference's edge enumerator is kept on its own stack so the search can resume
			// exactly where it stopped. It is also disposed when the reference finishes, which
			// releases region lookup results held by SuccessorsResolvedEnumerable.
			Stack<IEnumerator<TRef>> visitingReferenceEdges = new Stack<IEnumerator<TRef>>(); // we need the custom type so we can call Dispose() on the enumerator

			StartVisitingReference(reference, isForwardsTime, ref time, getEdgesCallback, visitingReferences, visitingReferenceEdges);

			// go through based on time stamps
			while (visitingReferences.Count != 0)
			{
				RefBase visitingReference = visitingReferences.Peek();
				IEnumerator<TRef> edgesEnumerator = visitingReferenceEdges.Peek();

				// visit next unvisited predecessor
				bool visitedStartVisitingReference = false;
				while (!visitedStartVisitingReference && edgesEnumerator.MoveNext())
				{
					RefBase unexaminedReference = edgesEnumerator.Current as RefBase;
					
					if (unexaminedReference != null)
					{
						if (onEdgeDiscoveredAction != null)
						{
							// This runs before the state check, so every edge that is seen,
							// including edges to already-visited references, is recorded as a
							// successor link when the caller asks for it.
							onEdgeDiscoveredAction(unexaminedReference, visitingReference);
						}

						switch (unexaminedReference.CalcNetworkSortState)
						{
							case NodeState.Visited:
								// References already finished in this pass keep their finish time.
								// Descending into them again would double-count them.
								continue;
						
							case NodeState.NotVisited:

								// already added
								if (unexaminedReference.IsInCalcNetwork)
								{
									continue;
								}

								// as soon as we visit an unvisited predecessor, end the enumeration, without visiting the item we just ran into.
								StartVisitingReference(unexaminedReference, isForwardsTime, ref time, getEdgesCallback, visitingReferences, visitingReferenceEdges);
								// The new reference is now on top of the stack. Stopping here
								// makes the outer loop continue with it, giving an iterative
								// depth-first search with no recursion depth limit on long
								// dependency chains.
								visitedStartVisitingReference = true;
								break;

							case NodeState.Visiting:
								// A reference still on the visiting stack has been reached again,
								// so the edge closes a cycle. The search continues with the next
								// edge rather than descending into it.
								isCircularity = true;
								break;
						}
					}
				}

				// if we didn't start visiting a new predecessor in the enumeration, we are done visiting, set out finish time and remove from visiting stack.
				if (!visitedStartVisitingReference)
				{
					referencesOrderedByFinishTime.Add(visitingReference);

					FinishVisitingReference(visitingReference, isForwardsTime, ref time, edgesEnumerator, visitingReferences, visitingReferenceEdges);
				}
			}

			// only in backwards time, also sort the references ordered by finish time
			if (!isForwardsTime && referencesOrderedByFinishTime.Count != 1)
			{
				// reverses them so that lower finish times come first
				referencesOrderedByFinishTime.Reverse();
			}
		}

		private void DepthFirstSearchPredecessorsOutOfNetwork(RefBase reference, bool populateSuccessors, ref int time, List<RefBase> referencesOrderedByFinishTime)
		{
			bool isCircularity;
			this.DepthFirstSearchOutOfNetwork<IExcelCalcReference>(reference, true, ref time, out isCircularity, referencesOrderedByFinishTime, DependencyGraph.DFSGetPredecessors, populateSuccessors ? DependencyGraph.DFSAddSuccessorCallback : null);
		}

		private void DepthFirstSearchSuccessorsOutOfNetwork(RefBase reference, ref int time, out bool isCircularity, List<RefBase> referencesOrderedByFinishTime)
		{
			this.DepthFirstSearchOutOfNetwork(reference, false, ref time, out isCircularity, referencesOrderedByFinishTime, DFSGetSuccessors, null);
		}

		#endregion	// DepthFirstSearch

		#region DirtyGraph

		private void DirtyGraph()
		{
			_isGraphDirty = true;
		}

		#endregion	// DirtyGraph

		#region DirtySingleReference

		private void DirtySingleReference(RefBase reference)
		{
			if (reference.IsDirty)
			{
				return;
			}

			reference.IsDirty = true;
			if (!this._calcEngine.IsEvaluatingDataTables)
			{
				CellCalcReference cellRef = reference as CellCalcReference;
				if (cellRef != null)
				{
					// A dirtied cell may feed a data table, and the engine is notified so the
					// table is refreshed. This is skipped while data tables are themselves being
					// evaluated.
					WorksheetDataTable dataTable = cellRef.Row.GetDataTableFromExternalCellInternal(cellRef.ColumnIndex);
					if (dataTable != null)
					{
						this._calcEngine.NotifyDataTableModified(dataTable);
					}
				}
			}
		}

		#endregion	// DirtySingleReference

		#region EnsureFinishTimesDontOverlap

		private static void EnsureFinishTimesDontOverlap(RefBase referencePotentiallyOverlappingPrevious)
		{
			if (referencePotentiallyOverlappingPrevious == null)
			{
				return;
			}

			RefBase previousReference = referencePotentiallyOverlappingPrevious.PreviousReferenceInCalcNetwork;

			if (previousReference == null)
			{
				return;
			}

			// Finish times must strictly increase along the list. Each reference that does not
			// exceed its predecessor is bumped up, and the repair stops at the first one that is
			// already larger.
			while (referencePotentiallyOverlappingPrevious != null
				&& referencePotentiallyOverlappingPrevious.CalcNetworkFinishTime <= previousReference.CalcNetworkFinishTime)
			{
				RefBase nextReference = referencePotentiallyOverlappingPrevious.NextReferenceInCalcNetwork;
				int desiredFinishTime = previousReference.CalcNetworkFinishTime + 1;

				// to conserve the number of instances where we have to resort the dependency graph, since the references don't have to be consecutive in the linked list,
				// just reinsert the reference into a position in between two referneces, such that the next reference has a smaller finish time although in the linked list
				// it comes after.
				if (nextReference != null && desiredFinishTime < nextReference.CalcNetworkFinishTime)
				{
					referencePotentiallyOverlappingPrevious.CalcNetworkFinishTime = desiredFinishTime;
				}
				else
				{
					referencePotentiallyOverlappingPrevious.CalcNetworkFinishTime = previousReference.CalcNetworkFinishTime + SafeFinishTimeGap;
				}

				previousReference = referencePotentiallyOverlappingPrevious;
				referencePotentiallyOverlappingPrevious = referencePotentiallyOverlappingPrevious.NextReferenceInCalcNetwork;
			}
		}

		#endregion	// EnsureFinishTimesDontOverlap

		#region FinishVisitingReference<TRef>

		private static void FinishVisitingReference<TRef>(RefBase visitingReference, bool isForwardsTime, ref int time, IEnumerator<TRef> edgesEnumerator, Stack<RefBase> visitingReferences, Stack<IEnumerator<TRef>> visitingReferenceEdges) where TRef : IExcelCalcReference
		{
			edgesEnumerator.Dispose();

			if (isForwardsTime)
			{
				// Forwards time pre-increments, so each finished reference gets a strictly larger
				// time than anything finished before it. Predecessors therefore always finish
				// before the references that depend on them.
				visitingReference.CalcNetworkFinishTime = ++time;
			}
			else
			{
				// Backwards time hands out finish times in decreasing order (post-decrement), so
				// the reference finished first gets the highest time. The caller walks its list in
				// reverse so that the later, lower-timed references are placed first in the
				// network.
				visitingReference.CalcNetworkFinishTime = time--;
			}

			visitingReference.CalcNetworkSortState = NodeState.Visited;

			visitingReferences.Pop();
			visitingReferenceEdges.Pop();
		}

		#endregion	// FinishVisitingReference<TRef>

		#region GatherPredecessors

		private HashSet<RefBase> GatherPredecessors(RefBase predecessor)
		{
			HashSet<RefBase> processedReferences = new HashSet<RefBase>();
			processedReferences.Add(predecessor);

			Queue<RefBase> predecessorsToProcess = new Queue<RefBase>();
			predecessorsToProcess.Enqueue(predecessor);

			while (predecessorsToProcess.Count != 0)
			{
				RefBase item = predecessorsToProcess.Dequeue();

				foreach (IExcelCalcReference unresolvedPredecessor in item.Predecessors)
				{
					RefBase referencePredecessor = unresolvedPredecessor as RefBase;
					if (referencePredecessor != null)
					{
						// Attempt to add predecessors for inclusion in the new references
						// Items already added to processed references and won't be added again
						if (processedReferences.Add(referencePredecessor))
						{
							// The predecessor was not already added
							predecessorsToProcess.Enqueue(referencePredecessor);
						}
					}
				}
			}

			return processedReferences;
		}

		#endregion	// GatherPredecessors

		#region GatherSuccessors

		/// <summary>
		/// Gathers all the successors (forward along the time stamps) of a reference. This is done when adding an edge which causes misaligned time stamps, and the graph needs to be cleaned up.
		/// </summary>
		/// <param name="successor">The reference successor to gather the items that need to be reorganized after successor.</param>
		private HashSet<RefBase> GatherSuccessors(RefBase successor)
		{
			HashSet<RefBase> processedReferences = new HashSet<RefBase>();
			processedReferences.Add(successor);

			Queue<RefBase> predecessorsToProcess = new Queue<RefBase>();
			predecessorsToProcess.Enqueue(successor);

			while (predecessorsToProcess.Count != 0)
			{
				RefBase item = predecessorsToProcess.Dequeue();

				foreach (RefBase referenceSuccessor in GetSuccessorsResolved(item))
				{
					// Attempt to add successors for inclusion in the new references
					// Items already added to processed references and won't be added again
					if (processedReferences.Add(referenceSuccessor))
					{
						// The successor was not already added
						predecessorsToProcess.Enqueue(referenceSuccessor);
					}
				}
			}

			return processedReferences;
		}

		#endregion	// GatherSuccessors

		#region GetDirtyReferences

		/// <summary>
		/// Used to preserve the state of the dirty flags of the references during a verify operation.
		/// </summary>
		private HashSet<RefBase> GetDirtyReferences()
		{
			HashSet<RefBase> dirtyReferences = new HashSet<RefBase>();
			for (RefBase reference = _allReferences.FirstReference; reference != null; reference = reference.NextReferenceInCalcNetwork)
			{
				if (reference.IsDirty)
				{
					dirtyReferences.Add(reference);
				}
			}

			return dirtyReferences;
		}

		#endregion	// GetDirtyReferences

		#region GetRegionsInGraphContainingCell

		/// <summary>
		/// Returns a list of <see cref="RegionCalcReferenceBase"/> instances that already exist in the dependency graph and represent a 
		/// reference that contains the cell passed in.
		/// </summary>
		private RegionLookupTable<RegionCalcReferenceBase>.Result GetRegionsInGraphContainingCell(CellCalcReference cellReference)
		{
			RegionLookupTable<RegionCalcReferenceBase> table;
			if (cellReference.Worksheet == null
				|| !_regionsInGraph.TryGetValue(cellReference.Worksheet, out table))
			{
				return _emptyRegion;
			}

			return table.GetItemsContainingCell(cellReference.Row.Index, cellReference.ColumnIndex);
		}

		#endregion	// GetRegionsInGraphContainingCell

		#region GetStronglyConnectedComponent

		private StronglyConnectedComponent GetStronglyConnectedComponent(RefBase reference)
		{
			foreach (StronglyConnectedComponent stronglyConnectedComponent in _stronglyConnectedComponents)
			{
				if (stronglyConnectedComponent.Contains(reference))
				{
					return stronglyConnectedComponent;
				}
			}

			return null;
		}

		#endregion	// GetStronglyConnectedComponent

		#region GetSuccessorsResolved

		private IEnumerable<RefBase> GetSuccessorsResolved(RefBase reference)
		{
			IEnumerable<RefBase> successors = reference.GetSuccessors();

			// the below is not needed for regions
			CellCalcReference cell = reference as CellCalcReference;

			if (cell == null)
			{
				return successors;
			}

			RegionLookupTable<RegionCalcReferenceBase>.Result regionsContainingCell = GetRegionsInGraphContainingCell(cell);
			if (!regionsContainingCell.HasItems)
			{
				regionsContainingCell.Dispose();
				return successors;
			}

			return new SuccessorsResolvedEnumerable(successors, regionsContainingCell);
		}

		#endregion	// GetSuccessorsResolved

		#region HasSuccessorsResolved

		private bool HasSuccessorsResolved(RefBase reference)
		{
			if (reference.HasSuccessors)
			{
				return true;
			}

			CellCalcReference cell = reference as CellCalcReference;
			if (cell == null)
			{
				return false;
			}

			using (RegionLookupTable<RegionCalcReferenceBase>.Result regionItems = GetRegionsInGraphContainingCell(cell))
			{
				return regionItems.HasItems;
			}
		}

		#endregion	// HasSuccessorsResolved

		#region OnRegionAddedToNetwork

		/// <summary>
		/// Called in AddReferencesToNetwork when the region reference hasn't been visited, and is not in the network and is about to receive a CalcNetworkFinishtime.
		/// This works out the _regionsInGraph structure, which allows a successors of a cell enumeration to include resolved regions.
		/// </summary>
		/// <param name="regionReference">The <see cref="RegionCalcReferenceBase"/> that is about to be added to the dependency graph.</param>
		private void OnRegionAddedToNetwork(RegionCalcReferenceBase regionReference)
		{
			Worksheet regionWorksheet = regionReference.Worksheet;

			if (regionWorksheet == null)
			{
				// no view associated with it
				return;
			}
						
			RegionLookupTable<RegionCalcReferenceBase> schema;
			if (!_regionsInGraph.TryGetValue(regionWorksheet, out schema))
			{
				schema = new RegionLookupTable<RegionCalcReferenceBase>(regionWorksheet);
				_regionsInGraph[regionWorksheet] = schema;
			}

			schema.Add(regionReference.Region, regionReference);
		}

		#endregion	// OnRegionAddedToNetwork

		#region ResortSegment

		/// <summary>
		/// Resorting a given start and end interval means that we clear out the _allReferences objects within the time stamps of the interval and then re-add them.
		/// This is done when a reference was removed from a predecessor and the graph needs to be organized to keep a reference to the right subset of predecessors
		/// determined before the reference was removed.
		/// </summary>
		private void ResortSegment(RefBase segmentStart, RefBase segmentEnd)
		{
			// This is the first reference after the segment. The removed references are reinserted
			// before it.
			RefBase startOfSegment = segmentEnd.NextReferenceInCalcNetwork;
			int lowestTime = segmentStart.CalcNetworkFinishTime;

			List<RefBase> segmentRefs = new List<RefBase>();
			RefBase nextReference;
			for (RefBase reference = segmentStart; reference != startOfSegment; reference = nextReference)
			{
				nextReference = reference.NextReferenceInCalcNetwork;
				reference.CalcNetworkSortState = NodeState.NotVisited;
				_allReferences.Remove(reference);

				segmentRefs.Add(reference);
			}

			CleanupStronglyConnectedComponents();
			// Numbering starts one below the old segment start, so the forward pass reuses roughly
			// the same finish times the segment had before.
			int startTime = lowestTime - 1;
			AddReferencesToNetwork(segmentRefs, startOfSegment, true, startTime);
		}

		#endregion	// ResortSegment

		#region ShellSortReferences

		/// <summary>
		/// Gap sequence for the shell sort. The last gap of 1 makes the final pass an insertion
		/// sort, so the result is fully sorted for any list size.
		/// </summary>
		private static readonly int[] ShellSortGaps = new int[] { 701, 301, 132, 57, 23, 10, 4, 1 };

		/// <summary>
		/// An in-place sort for small datasets.
		/// </summary>
		private void ShellSortReferences(List<RefBase> referencesInComponent, IComparer<RefBase> comparer)
		{
			for (int i = 0; i < ShellSortGaps.Length; i++)
			{
				int gap = ShellSortGaps[i];

				for (int j = gap; j < referencesInComponent.Count; j++)
				{
					RefBase evaluatingReference = referencesInComponent[j];
					int temp = evaluatingReference.CalcNetworkFinishTime;

					int k;
					// The shell sort moves finish times along with the references. After sorting,
					// the slots keep their original set of finish times while the references
					// occupy them in comparer order.
					for (k = j; k >= gap && 0 < comparer.Compare(referencesInComponent[k - gap], evaluatingReference); k -= gap)
					{
						RefBase shiftingReference = referencesInComponent[k - gap];

						// swap the two finish times
						int swapFinishTime = shiftingReference.CalcNetworkFinishTime;
						shiftingReference.CalcNetworkFinishTime = temp;
						temp = swapFinishTime;

						referencesInComponent[k] = shiftingReference;
					}

					evaluatingReference.CalcNetworkFinishTime = temp;
					referencesInComponent[k] = evaluatingReference;
				}
			}
		}

		#endregion // ShellSortReferences

		#region SortStronglyConnectedComponent

		private void SortStronglyConnectedComponent(List<RefBase> referencesInComponent)
		{
			ShellSortReferences(referencesInComponent, StronglyConnectedComponentSorter.Instance);
		}

		#endregion	// SortStronglyConnectedComponent

		#region StartVisitingReference

		private static void StartVisitingReference<TRef>(RefBase reference, bool isForwardsTime, ref int time, Func<RefBase, IEnumerable<TRef>> getEdgesCallback, Stack<RefBase> visitingReferences, Stack<IEnumerator<TRef>> visitingReferenceEdges) where TRef : IExcelCalcReference
		{
			reference.CalcNetworkSortState = NodeState.Visiting;

			if (isForwardsTime)
			{
				// Entering a reference also advances the clock. This leaves a gap between a
				// reference's entry and finish times that later inserts can use without
				// renumbering.
				++time;
			}
			else
			{
				--time;
			}

			visitingReferences.Push(reference);
			visitingReferenceEdges.Push(getEdgesCallback(reference).GetEnumerator());
		}

		#endregion	// StartVisitingReference

		#region TryInsertNewPredecessor

		/// <summary>
		/// Attempts to insert a new predecessor, together with its predecessors, into the calculation network.
		/// </summary>
		private void TryInsertNewPredecessor(RefBase predecessor, RefBase suggestedReferenceAfterPredecessor, bool forceInsert)
		{
			// only cleanup unreferenced items if we need to
			if (!forceInsert && !HasSuccessorsResolved(predecessor))
			{
				return;
			}

			CellCalcReference cell = predecessor as CellCalcReference;
			if (cell != null)
			{
				// A cell with no formula has no predecessors to place, so it goes straight to the
				// front with a finish time one gap below the current first reference. This reads
				// FirstReference without a null check, so the network must already hold at least
				// one reference when a cell reaches this point.
				predecessor.CalcNetworkFinishTime = _allReferences.FirstReference.CalcNetworkFinishTime - SafeFinishTimeGap;
				_allReferences.AddToBeginning(predecessor);
				return;
			}

			RefBase referenceBefore = null;
			HashSet<RefBase> predecessors = GatherPredecessors(predecessor);

			foreach (RefBase currPredecessor in predecessors)
			{
				// Predecessors outside the network are reset for the search. The latest-finishing
				// one already in the network marks where the new run begins.
				if (!currPredecessor.IsInCalcNetwork)
				{
					currPredecessor.CalcNetworkSortState = NodeState.NotVisited;
					continue;
				}

				if (referenceBefore == null || referenceBefore.CalcNetworkFinishTime < currPredecessor.CalcNetworkFinishTime)
				{
					referenceBefore = currPredecessor;
				}
			}

			RefBase referenceAfter;
			int startTime;

			if (referenceBefore != null)
			{
				referenceAfter = referenceBefore.NextReferenceInCalcNetwork;
				startTime = referenceBefore.CalcNetworkFinishTime + SafeFinishTimeGap;
			}
			else if (suggestedReferenceAfterPredecessor != null)
			{
				referenceAfter = suggestedReferenceAfterPredecessor;

				RefBase suggestedReferenceBeforePredecessor = suggestedReferenceAfterPredecessor.PreviousReferenceInCalcNetwork;
				if (suggestedReferenceBeforePredecessor != null)
				{
					startTime = suggestedReferenceBeforePredecessor.CalcNetworkFinishTime + SafeFinishTimeGap;
				}
				else
				{
					// With no reference before the insertion point, the run is given room below
					// referenceAfter: one gap per predecessor. For 3 predecessors and a finish
					// time of 40 this starts at 34.
					startTime = referenceAfter.CalcNetworkFinishTime - (predecessors.Count * SafeFinishTimeGap);
				}
			}
			else
			{
				referenceAfter = _allReferences.FirstReference;
				startTime = referenceAfter.CalcNetworkFinishTime - (predecessors.Count * SafeFinishTimeGap);
			}

			AddReferencesToNetwork(predecessors, referenceAfter, false, startTime);
		}

        #endregion // TryInsertNewPredecessor

        #endregion	// Private Methods

        #endregion	// Methods

        #region Properties

        #region IsEmpty

        public bool IsEmpty
		{
			get
			{
				return _allReferences.FirstReference == null;
			}
		}

		#endregion	// IsEmpty

		#region IsVerifyNeeded

		internal bool IsVerifyNeeded
		{
			get
			{
				return _isGraphDirty || _shouldDirtyVolatileFormulas;
			}
		}

		#endregion	// IsVerifyNeeded

		#endregion	// Properties

		#endregion	// Public Members
	}

	#endregion	// DependencyGraph Class
}
