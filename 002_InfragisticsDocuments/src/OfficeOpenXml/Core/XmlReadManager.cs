/*
 * Walks the elements of an XML part from an XmlReader and hands each one to the element-load
 * callbacks that the part manager supplies. The tree is walked with explicit stacks of saved
 * parent contexts, so a walk can stop after a slice of elements and resume later in a new work
 * item. A parallel array of element contexts records the part manager's ContextStack at each
 * element's start, and restores it when the element ends; it also holds that element's
 * mc:Ignorable namespaces and fast-loading flag. Markup-compatibility AlternateContent, Choice and
 * Fallback elements load at most one acceptable branch. Elements with no callbacks are skipped,
 * cached as raw XML, cached as a structure, or loaded normally, as the part manager decides.
 * Callbacks read CurrentElementName, CurrentElementIndex, the attributes and the value, which are
 * set just before each callback runs.
 */
using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Security;
using System.Xml;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class XmlReadManager
	{
		/// <summary>
		/// Cleared and refilled by ReadAttributesAndValue for every element, so a callback must
		/// copy anything it keeps. mc:Ignorable is never included, and xmlns declarations are
		/// included only when explicitly requested.
		/// </summary>
		public readonly List<AttributeValue> CurrentElementAttributes;
		public int CurrentElementIndex;
		public QualifiedNameInfo CurrentElementName;
		public string CurrentElementValue;

		/// <summary>
		/// One entry per accepted Choice whose children are loading; callbacks flag the top entry
		/// through MarkCurrentAlternateContentChoiceUnsupported.
		/// </summary>
		private readonly Stack<AlternateContentChoiceContext> _alternateContentChoiceContexts;
		/// <summary>
		/// Index of the innermost open element in _elementContexts; -1 means no element is open.
		/// </summary>
		private int _currentElementContextIndex;
		private UnknownElementCache _currentUnknownElementCache;
		private ElementContext[] _elementContexts;
		private readonly OfficeDocumentManager _documentManager;
		private readonly XmlPartManagerBase _partManager;
		private readonly XmlReader _xmlReader;

		/// <summary>
		/// Saved contexts of open ancestors; a continuation work item pops its own saved context
		/// from here to resume where the previous slice stopped.
		/// </summary>
		private Stack<LoadChildContext> _loadChildContextStack = new Stack<LoadChildContext>();
		private Stack<LoadFastContext> _loadFastContextStack = new Stack<LoadFastContext>();

		private int _elementsLoadedThisSlice;
		/// <summary>
		/// The loop yields once the counter exceeds this value, which happens after the 1001st
		/// completed element.
		/// </summary>
		private const int MAX_ELEMENTS_PER_SLICE = 1000;

		public XmlReadManager( XmlPartManagerBase partManager, XmlReader xmlReader )
		{
			_alternateContentChoiceContexts = new Stack<AlternateContentChoiceContext>();
			CurrentElementAttributes = new List<AttributeValue>();
			_currentElementContextIndex = -1;
			_elementContexts = new ElementContext[16];
			_documentManager = partManager.DocumentManager;
			_partManager = partManager;
			_xmlReader = xmlReader;
		}

		/// <summary>
		/// Checks every open element from the outermost to the innermost, so an mc:Ignorable
		/// declared on any ancestor also applies to its descendants.
		/// </summary>
		public bool CanNamespaceBeIgnored( string namespaceUri )
		{
			for ( int i = 0; i <= _currentElementContextIndex; i++ )
			{
				if ( _elementContexts[i].ContainsIgnorableNamespace( namespaceUri ) )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Only the top of _loadChildContextStack is compared, which is the nearest parked ancestor
		/// in the normal loader; contexts held by LoadChildElementsFast are not consulted.
		/// </summary>
		public bool HasParent( string strictName )
		{
			if ( _loadChildContextStack.Count > 0 )
			{
				LoadChildContext stackContext = _loadChildContextStack.Peek();
				if ( strictName == stackContext.ElementName.GetStrictQualifiedName( _documentManager ) )
				{
					return true;
				}
			}

			return false;
		}

		public WorkItem LoadChildElements()
		{
			// Resets the slice budget and uses the current stack depth as the floor, so the helper
			// returns null once it unwinds back to this level.
			this._elementsLoadedThisSlice = 0;

			return LoadChildElementsHelper( _loadChildContextStack.Count );
		}

		/// <summary>
		/// An iterative depth-first walk. justPopped means stackContext belongs to a parent whose
		/// children have just finished, so the loop skips reading a new element and goes straight
		/// to OnChildrenLoaded and the end tag. isContinuation restores the context that was pushed
		/// before the previous slice yielded. It returns null when the siblings at startStackDepth
		/// are exhausted; otherwise it returns a work item that continues the walk.
		/// </summary>
		private WorkItem LoadChildElementsHelper( int startStackDepth, int currentChildIndex = 0, AlternateContentStatus alternateContentStatus = AlternateContentStatus.NotInAlternateContent, bool isContinuation = false, bool justPopped = false )
		{
			LoadChildContext stackContext = isContinuation
				? this._loadChildContextStack.Pop()
				: new LoadChildContext
				  {
					  CurrentChildIndex = currentChildIndex,
					  AlternateContentStatus = alternateContentStatus
				  };

			string elementFullName = null;

			while ( true )
			{
				if ( justPopped )
				{
					justPopped = false;
				}
				else
				{
					// An end tag here closes the parent of the current level, so the parent is
					// resumed. At the floor depth the reader is left on that end tag for the
					// caller.
					if ( this._xmlReader.NodeType == XmlNodeType.EndElement )
					{
						if ( this._loadChildContextStack.Count == startStackDepth )
							return null;

						stackContext = this._loadChildContextStack.Pop();
						justPopped = true;
						continue;
					}

					// An empty name means the next node is not an element, for example an end tag
					// that follows whitespace, or the end of input; it is handled like an end tag.
					stackContext.ElementName = MoveToNextElement();
					if ( stackContext.ElementName.IsEmpty )
					{
						if ( this._loadChildContextStack.Count == startStackDepth )
							return null;

						stackContext = this._loadChildContextStack.Pop();
						justPopped = true;
						continue;
					}

					// Snapshots the part manager's ContextStack before any callback runs, so that
					// PopElementContext can undo whatever the callbacks push for this element.
					this.PushElementContext();

					// Defaults for an element that has been fully handled: it counts as a child
					// and the reader must still step past its end tag. Choice and Fallback
					// elements may clear both flags.
					stackContext.ShouldIncrementChildIndex = true;
					stackContext.ShouldReadPastEndElement = true;
					stackContext.IsNormalElement = false;

					elementFullName = stackContext.ElementName.GetStrictQualifiedName( this._documentManager );

					WorkItem<bool> tryLoadSpecialElementWorkItem = null;
					switch ( elementFullName )
					{
						case "http://schemas.openxmlformats.org/markup-compatibility/2006/AlternateContent":
						{
							// The AlternateContent children load with status Pending at a deeper
							// floor. This call then returns, and the continuation resumes the
							// current level with the saved context.
							return LoadAlternateContentElement( stackContext.ElementName, stackContext.CurrentChildIndex )
								.Then( () =>
								{
									// Read failing means the input ended, so the walk resumes the
									// parent instead of the next sibling.
									if ( stackContext.ShouldReadPastEndElement && !_xmlReader.Read() )
									{
										if ( this._loadChildContextStack.Count == startStackDepth )
											return null;

										stackContext = this._loadChildContextStack.Pop();
										justPopped = true;
									}
									else
									{
										if ( stackContext.ShouldIncrementChildIndex )
											stackContext.CurrentChildIndex++;

										PopElementContext();
									}

									this._loadChildContextStack.Push( stackContext );
									return WorkItem.Create( () => LoadChildElementsHelper( startStackDepth, stackContext.CurrentChildIndex,
										stackContext.AlternateContentStatus, isContinuation: true, justPopped: justPopped ),
										WorkItemContinuationType.OnBackgroundThread );
								} );
						}
						case "http://schemas.openxmlformats.org/markup-compatibility/2006/Choice":
							// A false result means the branch was not taken and the reader has
							// already moved past it.
							tryLoadSpecialElementWorkItem = TryLoadChoiceElement( stackContext.ElementName, stackContext.CurrentChildIndex, stackContext.AlternateContentStatus );
							break;

						case "http://schemas.openxmlformats.org/markup-compatibility/2006/Fallback":
							tryLoadSpecialElementWorkItem = TryLoadFallbackElement( stackContext.ElementName, stackContext.CurrentChildIndex, stackContext.AlternateContentStatus );
							break;

						default:
							stackContext.IsNormalElement = true;
							break;
					}

					if ( tryLoadSpecialElementWorkItem != null )
					{
						return tryLoadSpecialElementWorkItem
							.Then( t =>
							{
								if ( !t.GetResult() )
								{
									// The reader has already moved past the rejected branch and it
									// does not count as a child, so no Read and no increment
									// follow.
									stackContext.ShouldIncrementChildIndex = false;
									stackContext.ShouldReadPastEndElement = false;
								}
								else
								{
									// Later Choice or Fallback siblings in the same
									// AlternateContent see a status other than Pending and are
									// skipped.
									stackContext.AlternateContentStatus = AlternateContentStatus.InAlternateContentChoiceAccepted;
								}

								if ( stackContext.ShouldReadPastEndElement && !_xmlReader.Read() )
								{
									if ( this._loadChildContextStack.Count == startStackDepth )
										return null;

									stackContext = this._loadChildContextStack.Pop();
									justPopped = true;
								}
								else
								{
									if ( stackContext.ShouldIncrementChildIndex )
										stackContext.CurrentChildIndex++;

									PopElementContext();
								}

								this._loadChildContextStack.Push( stackContext );
								return WorkItem.Create( () => LoadChildElementsHelper( startStackDepth, stackContext.CurrentChildIndex,
										stackContext.AlternateContentStatus, isContinuation: true, justPopped: justPopped ),
									WorkItemContinuationType.OnBackgroundThread );
							} );
					}

					if ( stackContext.IsNormalElement )
					{
						bool loadedUnknownStructure = false;

						stackContext.ElementLoadCallbacks = _partManager.GetElementLoadCallbacks( elementFullName );
						// Elements without callbacks go to the unknown-element handling; a true
						// result means it consumed the element and left the reader after it.
						if ( stackContext.ElementLoadCallbacks.IsEmpty && LoadUnknownElementStructure( stackContext.ElementName, stackContext.CurrentChildIndex ) )
						{
							stackContext.ShouldReadPastEndElement = false;
							loadedUnknownStructure = true;
						}

						if ( !loadedUnknownStructure )
						{
							// Captured first, because ReadAttributesAndValue moves the reader into
							// the element's content.
							var isEmptyElement = this._xmlReader.IsEmptyElement;
							ReadAttributesAndValue( stackContext.ElementName );
							stackContext.IsEmptyElement = isEmptyElement;

							if ( stackContext.ElementLoadCallbacks.OnElementLoaded != null )
							{
								CurrentElementName = stackContext.ElementName;
								CurrentElementIndex = stackContext.CurrentChildIndex;
								stackContext.ElementLoadCallbacks.OnElementLoaded.Invoke( _partManager );
							}

							if ( !stackContext.IsEmptyElement )
							{
								// When the part manager declines the children, they are skipped up
								// to this element's end tag. The element then still gets
								// OnChildrenLoaded and the usual Read past the end tag.
								if ( !_partManager.ShouldLoadChildren( stackContext.ElementName.GetStrictQualifiedName( _documentManager ) ) )
								{
									while ( _xmlReader.NodeType != XmlNodeType.EndElement )
									{
										_xmlReader.Skip();
									}
								}
								else if ( _elementContexts[_currentElementContextIndex].UseFastLoading )
								{
									// An OnElementLoaded callback that called
									// UseFastLoadingForDescendants sends this subtree to
									// LoadChildElementsFast. The helper then resumes with
									// justPopped true, so this element's OnChildrenLoaded and end
									// tag are handled here.
									return LoadChildElementsFast( _loadFastContextStack.Count )
										.Then( () => { } )
										.Then( () =>
										{
											this._loadChildContextStack.Push( stackContext );
											return WorkItem.Create( () => LoadChildElementsHelper( startStackDepth, stackContext.CurrentChildIndex,
												stackContext.AlternateContentStatus, isContinuation: true, justPopped: true ),
												WorkItemContinuationType.OnBackgroundThread );
										} );
								}
								else
								{
									// Descends by parking this element's context and starting its
									// first child at index 0. Status resets to
									// NotInAlternateContent, so a Choice or Fallback that is not a
									// direct child of AlternateContent is skipped.
									this._loadChildContextStack.Push( stackContext );
									stackContext = new LoadChildContext
									{
										CurrentChildIndex = 0,
										AlternateContentStatus = AlternateContentStatus.NotInAlternateContent
									};
									continue;
								}
							}
						}
					}
				}

				// Reached for elements without children, and with justPopped after an element's
				// children finish; mc elements leave IsNormalElement false and get no callback
				// here.
				if ( stackContext.IsNormalElement && stackContext.ElementLoadCallbacks.OnChildrenLoaded != null )
				{
					CurrentElementName = stackContext.ElementName;
					CurrentElementIndex = stackContext.CurrentChildIndex;
					stackContext.ElementLoadCallbacks.OnChildrenLoaded.Invoke( _partManager );
				}

				// Steps past the end tag, or past an empty element; a false Read means the input
				// ended, so the parent is resumed.
				if ( stackContext.ShouldReadPastEndElement && !_xmlReader.Read() )
				{
					if ( this._loadChildContextStack.Count == startStackDepth )
						return null;

					stackContext = this._loadChildContextStack.Pop();
					justPopped = true;
				}
				else
				{
					if ( stackContext.ShouldIncrementChildIndex )
						stackContext.CurrentChildIndex++;

					PopElementContext();

					// Only completed elements count toward the slice; breaking here saves the
					// context and returns a continuation work item.
					if ( MAX_ELEMENTS_PER_SLICE < ++this._elementsLoadedThisSlice )
						break;
				}
			}

			this._elementsLoadedThisSlice = 0;
			this._loadChildContextStack.Push( stackContext );

			return WorkItem.Create(
				() => this.LoadChildElementsHelper( startStackDepth, stackContext.CurrentChildIndex, stackContext.AlternateContentStatus, isContinuation: true, justPopped: justPopped ),
				WorkItemContinuationType.OnBackgroundThread );
		}

		/// <summary>
		/// The same depth-first walk with less work per element: Choice, Fallback and elements
		/// without callbacks get no special handling, ShouldLoadChildren is not consulted, and
		/// every element counts as a child. AlternateContent is still delegated to the normal
		/// loader.
		/// </summary>
		private WorkItem LoadChildElementsFast( int startStackDepth, bool isContinuation = false, bool justPopped = false )
		{
			var stackContext = isContinuation
				? this._loadFastContextStack.Pop()
				: new LoadFastContext();

			string elementFullName = null;

			while ( true )
			{
				if ( !justPopped )
				{
					if ( this._xmlReader.NodeType == XmlNodeType.EndElement )
					{
						if ( this._loadFastContextStack.Count == startStackDepth )
							return null;

						stackContext = this._loadFastContextStack.Pop();
						justPopped = true;
						continue;
					}

					stackContext.ElementName = MoveToNextElement();
					if ( stackContext.ElementName.IsEmpty )
					{
						if ( this._loadFastContextStack.Count == startStackDepth )
							return null;

						stackContext = this._loadFastContextStack.Pop();
						justPopped = true;
						continue;
					}

					this.PushElementContext();

					elementFullName = stackContext.ElementName.GetStrictQualifiedName( this._documentManager );
				}

				// The justPopped guard is needed because elementFullName still holds the last
				// child's name after a pop, which would otherwise match again for the parent.
				if ( !justPopped && elementFullName == "http://schemas.openxmlformats.org/markup-compatibility/2006/AlternateContent" )
				{
					// AlternateContent is always given child index 0 on this path.
					return LoadAlternateContentElement( stackContext.ElementName, 0 )
						.Then( () =>
						{
							if ( !_xmlReader.Read() )
							{
								if ( this._loadFastContextStack.Count == startStackDepth )
									return null;

								stackContext = this._loadFastContextStack.Pop();
								justPopped = true;
							}
							else
							{
								stackContext.CurrentChildIndex++;
								PopElementContext();
							}

							this._loadFastContextStack.Push( stackContext );
							return WorkItem.Create( () => LoadChildElementsFast( startStackDepth, isContinuation: true, justPopped: justPopped ),
								WorkItemContinuationType.OnBackgroundThread );
						} );
				}

				if ( justPopped )
				{
					justPopped = false;
				}
				else
				{
					stackContext.ElementLoadCallbacks = _partManager.GetElementLoadCallbacks( elementFullName );
					var isEmptyElement = this._xmlReader.IsEmptyElement;
					ReadAttributesAndValue( stackContext.ElementName );

					if ( stackContext.ElementLoadCallbacks.OnElementLoaded != null )
					{
						CurrentElementName = stackContext.ElementName;
						CurrentElementIndex = stackContext.CurrentChildIndex;
						stackContext.ElementLoadCallbacks.OnElementLoaded.Invoke( _partManager );
					}

					if ( !isEmptyElement )
					{
						// A non-empty element parks its context, and its children start with a
						// fresh context at index 0.
						this._loadFastContextStack.Push( stackContext );
						stackContext = new LoadFastContext();
						continue;
					}
				}

				if ( stackContext.ElementLoadCallbacks.OnChildrenLoaded != null )
				{
					CurrentElementName = stackContext.ElementName;
					CurrentElementIndex = stackContext.CurrentChildIndex;
					stackContext.ElementLoadCallbacks.OnChildrenLoaded.Invoke( _partManager );
				}

				if ( !_xmlReader.Read() )
				{
					if ( this._loadFastContextStack.Count == startStackDepth )
						return null;

					stackContext = this._loadFastContextStack.Pop();
					justPopped = true;
				}
				else
				{
					stackContext.CurrentChildIndex++;

					PopElementContext();

					if ( MAX_ELEMENTS_PER_SLICE < ++this._elementsLoadedThisSlice )
						break;
				}
			}

			this._elementsLoadedThisSlice = 0;
			this._loadFastContextStack.Push( stackContext );

			return WorkItem.Create( () => this.LoadChildElementsFast( startStackDepth, isContinuation: true, justPopped: justPopped ),
									WorkItemContinuationType.OnBackgroundThread );
		}

		/// <summary>
		/// Resolution uses the reader's in-scope namespaces, so the answer depends on where the
		/// reader currently is.
		/// </summary>
		public string LookupNamespace( string prefix )
		{
			return _xmlReader.LookupNamespace( prefix );
		}

		public void MarkCurrentAlternateContentChoiceUnsupported()
		{
			// Has no effect outside an accepted Choice. TryLoadChoiceElement reads the flag after
			// the Choice's children load, and turns it into a rejected branch.
			if ( _alternateContentChoiceContexts.Count != 0 )
			{
				_alternateContentChoiceContexts.Peek().IsUnsupported = true;
			}
		}

		// The element whose callback runs; the reader itself has already moved past its start tag.
		public string NamespaceUriRaw => this.CurrentElementName.NamespaceURI;

		public string NodeLocalName => this.CurrentElementName.LocalName;

		/// <summary>
		/// Takes effect only for the element whose context is current. The normal loader checks the
		/// flag right after OnElementLoaded, and PopElementContext clears it.
		/// </summary>
		public void UseFastLoadingForDescendants()
		{
			this._elementContexts[_currentElementContextIndex].UseFastLoading = true;
		}

		/// <summary>
		/// Each prefix is resolved against the reader's current scope. Undeclared prefixes resolve
		/// to null and are dropped, and a prefix repeated in the list adds its URI only once.
		/// </summary>
		private void AddIgnorableAttributes( HashSet<string> ignorableAttributes, params string[] ignorablePrefixes )
		{
			for ( int i = 0; i < ignorablePrefixes.Length; i++ )
			{
				string uri = LookupNamespace( ignorablePrefixes[i] );
				if ( uri != null )
				{
					ignorableAttributes.Add( uri );
				}
			}
		}

		/// <summary>
		/// Reads the AlternateContent attributes first, so an mc:Ignorable on it is recorded. It
		/// returns null for an empty element, because there is nothing to load.
		/// </summary>
		private WorkItem LoadAlternateContentElement( QualifiedNameInfo elementName, int currentChildIndex )
		{
			bool isEmptyElement = _xmlReader.IsEmptyElement;
			ReadAttributesAndValue( elementName );
			CurrentElementName = elementName;
			CurrentElementIndex = currentChildIndex;
			if ( !isEmptyElement )
			{
				return LoadChildElementsHelper( _loadChildContextStack.Count, currentChildIndex, AlternateContentStatus.InAlternateContentPendingAcceptableChoice );
			}

			return null;
		}

		/// <summary>
		/// The attributes are copied into the new cache because CurrentElementAttributes is cleared
		/// for the next element. Namespace declarations are kept so that the cached structure
		/// carries them.
		/// </summary>
		private UnknownElementCache LoadUnknownElementCache( QualifiedNameInfo elementName, out bool isEmptyElement )
		{
			// Note up to this point _xmlReader.LocalName is just elementName.LocalName.
			// Since elementName is an XmlNodeType.Element based on its construction via
			// MoveToNextElement, then we know that _xmlReader.LocalName is elementName.LocalName.

			isEmptyElement = _xmlReader.IsEmptyElement;
			ReadAttributesAndValue( elementName, includeNamespaceDeclarations: true, attributesWillBeCached: true );

			var unknownElementCache = new UnknownElementCache( elementName, CurrentElementValue );
			if ( CurrentElementAttributes.Count != 0 )
			{
				unknownElementCache.Attributes.AddRange( CurrentElementAttributes );
			}

			return unknownElementCache;
		}

		/// <summary>
		/// Builds the cache tree recursively within the current slice. Callbacks can see the cache
		/// through CurrentUnknownElementCache only while they run. The part manager is notified for
		/// each element after its children, so children are reported before their parents. The
		/// reader is left on the end tag, or on the element itself when it is empty, so callers
		/// Read once to move past it.
		/// </summary>
		private UnknownElementCache LoadUnknownElementChild( QualifiedNameInfo childElementName, int currentChildIndex )
		{
			PushElementContext();

			bool isEmptyElement;
			var unknownElementCache = LoadUnknownElementCache( childElementName, out isEmptyElement );

			ElementLoadCallbacks callbacks = _partManager.GetElementLoadCallbacks( childElementName );
			if ( callbacks.OnElementLoaded != null )
			{
				CurrentElementName = childElementName;
				CurrentElementIndex = currentChildIndex;
				_currentUnknownElementCache = unknownElementCache;
				callbacks.OnElementLoaded.Invoke( _partManager );
				_currentUnknownElementCache = null;
			}

			if ( !isEmptyElement )
			{
				if ( !_partManager.ShouldLoadChildren( childElementName.GetStrictQualifiedName( _documentManager ) ) )
				{
					while ( _xmlReader.NodeType != XmlNodeType.EndElement )
					{
						_xmlReader.Skip();
					}
				}
				else
				{
					LoadUnknownElementChildren( unknownElementCache );
				}
			}

			if ( callbacks.OnChildrenLoaded != null )
			{
				CurrentElementName = childElementName;
				CurrentElementIndex = currentChildIndex;
				_currentUnknownElementCache = unknownElementCache;
				callbacks.OnChildrenLoaded.Invoke( _partManager );
				_currentUnknownElementCache = null;
			}

			_partManager.OnUnknownStructureElementAndChildrenLoaded( unknownElementCache );
			PopElementContext();
			return unknownElementCache;
		}

		/// <summary>
		/// Child indexes count from 0. The loop stops on this element's end tag, on a non-element
		/// node, or at the end of input.
		/// </summary>
		private void LoadUnknownElementChildren( UnknownElementCache parentElementCache )
		{
			var childElementIndex = 0;
			while ( _xmlReader.NodeType != XmlNodeType.EndElement )
			{
				var childElementName = MoveToNextElement();
				if ( childElementName.IsEmpty )
					break;

				parentElementCache.Children.Add( LoadUnknownElementChild( childElementName, childElementIndex ) );
				if ( !_xmlReader.Read() )
					break;

				childElementIndex++;
			}
		}

		/// <summary>
		/// Returns true when the element was consumed here and the reader already stands after it.
		/// Any action other than the three cases shown discards the element with Skip.
		/// </summary>
		private bool LoadUnknownElementStructure( QualifiedNameInfo elementName, int currentChildIndex )
		{
			var elementFullName = elementName.GetStrictQualifiedName( _documentManager );
			var action = _partManager.GetUnknownElementAction( elementFullName );
			switch ( action )
			{
				case UnknownElementAction.CacheXml:
					// ReadOuterXml returns the whole element, including its markup, and moves the
					// reader past it.
					var unknownXml = _xmlReader.ReadOuterXml();
					_partManager.OnUnknownXmlLoaded( elementFullName, unknownXml );
					return true;

				case UnknownElementAction.CacheStructure:
					var cache = new UnknownStructure( LoadUnknownElementChild( elementName, currentChildIndex ) );
					_partManager.OnUnknownStructureLoaded( cache );
					_xmlReader.Read();
					return true;

				case UnknownElementAction.LoadChildrenNormally:
					return false;
			}

			_xmlReader.Skip();
			return true;
		}

		/// <summary>
		/// Skips comments, whitespace and XML declarations, then reports the element under the
		/// reader. Any other node returns Empty without moving the reader. The recursive call
		/// returns at once, because the loop has already left those node types.
		/// </summary>
		private QualifiedNameInfo MoveToNextElement()
		{
			switch ( _xmlReader.NodeType )
			{
				case XmlNodeType.Element:
					return new QualifiedNameInfo( _xmlReader.Prefix, _xmlReader.NamespaceURI, _xmlReader.LocalName );

				case XmlNodeType.Comment:
				case XmlNodeType.Whitespace:
				case XmlNodeType.XmlDeclaration:
					do
					{
						_xmlReader.Read();
					} while ( _xmlReader.NodeType == XmlNodeType.Whitespace || _xmlReader.NodeType == XmlNodeType.XmlDeclaration || _xmlReader.NodeType == XmlNodeType.Comment );
					return MoveToNextElement();
			}

			return QualifiedNameInfo.Empty;
		}

		private void PopElementContext()
		{
			// Restores the part manager's ContextStack to the snapshot taken at push time,
			// dropping anything that callbacks added for this element.
			_partManager.ContextStack.ClearToCountOrCurrent(
				_elementContexts[_currentElementContextIndex].OriginalContextStackCount,
				_elementContexts[_currentElementContextIndex].OriginalContextStackCurrent );
			// Clearing the slot releases the element's ignorable set and fast-loading flag, so a
			// later sibling reusing this index starts clean.
			_elementContexts[_currentElementContextIndex] = default( ElementContext );

			_currentElementContextIndex--;
		}

		private void PushElementContext()
		{
			_currentElementContextIndex++;
			// The array doubles when depth outgrows it, for example from 16 to 32 slots when the
			// 17th level opens.
			while ( _elementContexts.Length <= _currentElementContextIndex )
			{
				ElementContext[] tempCache = new ElementContext[_elementContexts.Length * 2];
				Array.Copy( _elementContexts, tempCache, _elementContexts.Length );
				_elementContexts = tempCache;
			}

			_elementContexts[_currentElementContextIndex] = new ElementContext( this );
		}

		/// <summary>
		/// On return the reader is on the element itself when it is empty. Otherwise it is after
		/// the element's text and is on the first child, the end tag, or another node. For &lt;a
		/// x="1"&gt;hi&lt;/a&gt; the value is "hi" and the reader stands on &lt;/a&gt;; for
		/// &lt;a&gt;&lt;b/&gt;&lt;/a&gt; the value is null and the reader stands on &lt;b/&gt;.
		/// </summary>
		private void ReadAttributesAndValue( QualifiedNameInfo elementNameInfo, bool includeNamespaceDeclarations = false, bool attributesWillBeCached = false )
		{
			CurrentElementAttributes.Clear();
			CurrentElementValue = null;

			bool isEmptyElement = _xmlReader.IsEmptyElement;

			//MoveToFirstAttribute() Danger!
			//--------
			//MoveToFirstAttribute() will stop at every namespace declared on the current element if
			//	IgnoreWhitespace = false (the default)
			//	and
			//	IgnoreComments = false (the default),
			//	if any namespace prefix/namespaceUri combination was declared twice on the current element.
			//	(In contrast, MoveToNextAttribute() will not stop twice at the same namespace declaration.)

			if ( _xmlReader.MoveToFirstAttribute() )
			{
				do
				{
					string namespaceUri = _xmlReader.NamespaceURI;
					// Both default (xmlns) and prefixed (xmlns:p) declarations are dropped unless
					// includeNamespaceDeclarations is set.
					if ( !includeNamespaceDeclarations &&
						 namespaceUri == "http://www.w3.org/2000/xmlns/" &&
						 ( _xmlReader.LocalName == "xmlns" || _xmlReader.Prefix == "xmlns" ) )
					{
						continue;
					}

					var attr = new AttributeValue(
						_xmlReader.Prefix,
						namespaceUri,
						_xmlReader.LocalName,
						_xmlReader.Value );

					// mc:Ignorable is recorded in the current element context instead of being
					// reported, so PushElementContext must run before this method. For example,
					// "w14 wp14" adds the URIs of both prefixes.
					if ( attr.AttributeName.LocalName == "Ignorable" &&
						attr.AttributeName.GetStrictQualifiedName( _documentManager ) == "http://schemas.openxmlformats.org/markup-compatibility/2006/Ignorable" )
					{
						// set - ignorable prefixes are a space delimited list of prefixes separated by a space. ' ' is the separator
						AddIgnorableAttributes( _elementContexts[_currentElementContextIndex].IgnorableNamespaces, attr.Value.Split( new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries ) );
						continue;
					}

					CurrentElementAttributes.Add( attr );
				} while ( _xmlReader.MoveToNextAttribute() );

				_xmlReader.MoveToElement(); // Move the reader back to the element node.
			}

			//If the current element is NOT empty,
			if ( !isEmptyElement &&
				 _xmlReader.Read() )
			{
				//For the drawingML:t element, return a whitespace string.
				if ( _xmlReader.NodeType == XmlNodeType.Whitespace &&
					 elementNameInfo.LocalName == "t" &&
					 elementNameInfo.GetStrictQualifiedName( _documentManager ) ==
					 "http://purl.oclc.org/ooxml/drawingml/main/t" )
				{
					// A whitespace-only drawingML t keeps its whitespace as its value, and the
					// reader stays on that whitespace node.
					CurrentElementValue = _xmlReader.Value;
				}
				else
				{
					//Move past nodes that are irrelevant to this method
					while ( _xmlReader.NodeType == XmlNodeType.Whitespace )
					{
						if ( !_xmlReader.Read() )
						{
							break;
						}
					}

					//At this point we are past all the stuff we don't care about, so record our value
					//...and move past any trailing whitespace so that we don't have to worry about it later.
					if ( _xmlReader.NodeType == XmlNodeType.SignificantWhitespace ||
						 _xmlReader.NodeType == XmlNodeType.Text )
					{
						CurrentElementValue = _xmlReader.Value;
						// Moves past the text so callers start at the next node.
						_xmlReader.Read();
					}
				}
			}
		}

		/// <summary>
		/// Splits at the first colon, resolves the prefix against the reader's scope, and returns
		/// the strict qualified name. A name without a colon is returned unchanged.
		/// </summary>
		public string ResolveRawEntityName( string name )
		{
			int prefixIndex = name.IndexOf( ':' );
			if ( prefixIndex < 0 )
			{
				return name;
			}

			string prefix = name.Substring( 0, prefixIndex );
			string localName = name.Substring( prefixIndex + 1 );
			string ns = LookupNamespace( prefix );

			var qualifier = new QualifiedNameInfo( prefix, ns, localName );
			return qualifier.GetStrictQualifiedName( _documentManager );
		}

		private WorkItem<bool> TryLoadChoiceElement( QualifiedNameInfo elementName, int currentChildIndex, AlternateContentStatus alternateContentStatus )
		{
			// Outside a pending AlternateContent the whole Choice is skipped. The false result
			// tells the caller that the reader has already moved past it.
			if ( alternateContentStatus != AlternateContentStatus.InAlternateContentPendingAcceptableChoice )
			{
				_xmlReader.Skip();
				return WorkItem.FromResult( false );
			}

			var isEmptyElement = this._xmlReader.IsEmptyElement;
			ReadAttributesAndValue( elementName );
			CurrentElementName = elementName;
			CurrentElementIndex = currentChildIndex;

			string requires;
			NamespaceDefinitions.MarkupCompatibility2006.ReadChoiceElement( _partManager, out requires );

			// A rejected Choice has its child elements and any whitespace between them skipped.
			// The final Read then moves past the end tag, or past the element itself when it is
			// empty.
			if ( !_partManager.ShouldLoadAlternateContentChoice( requires ) )
			{
				while ( !isEmptyElement && _xmlReader.NodeType == XmlNodeType.Element )
				{
					_xmlReader.Skip();
					if ( _xmlReader.NodeType == XmlNodeType.Whitespace )
					{
						_xmlReader.Skip();
					}
				}

				_xmlReader.Read();
				return WorkItem.FromResult( false );
			}

			var result = true;
			return Async.If( !isEmptyElement,
				() =>
				{
					// The pushed context lets callbacks in the Choice's children report content
					// they cannot load.
					_alternateContentChoiceContexts.Push( new AlternateContentChoiceContext() );

					return this.LoadChildElementsHelper( this._loadChildContextStack.Count );
				} )
				.Then( () =>
				{
					// A Choice flagged as unsupported reads past its end tag and reports false, so
					// the AlternateContent stays Pending and a later Choice or Fallback can still
					// load.
					if ( !isEmptyElement && _alternateContentChoiceContexts.Pop().IsUnsupported )
					{
						_xmlReader.Read();
						result = false;
					}
				} )
				.Then( () => result );
		}

		private WorkItem<bool> TryLoadFallbackElement( QualifiedNameInfo elementName, int currentChildIndex, AlternateContentStatus alternateContentStatus )
		{
			// A Fallback loads only while no earlier Choice has been accepted; otherwise it is
			// skipped.
			if ( alternateContentStatus != AlternateContentStatus.InAlternateContentPendingAcceptableChoice )
			{
				_xmlReader.Skip();
				return WorkItem.FromResult( false );
			}

			bool isEmptyElement = _xmlReader.IsEmptyElement;
			ReadAttributesAndValue( elementName );
			CurrentElementName = elementName;
			CurrentElementIndex = currentChildIndex;

			// When the status is Pending, a Fallback is always taken, so it reports true whether
			// or not it has children.
			return Async.If( !isEmptyElement,
				() => LoadChildElementsHelper( _loadChildContextStack.Count ) )
				.Then( () => true );
		}

		/// <summary>
		/// Non-null only while LoadUnknownElementChild is running an element's callbacks.
		/// </summary>
		public UnknownElementCache CurrentUnknownElementCache
		{
			get { return _currentUnknownElementCache; }
		}

		public bool IsInAlternateContentChoice
		{
			// True while the children of an accepted Choice are loading.
			get { return _alternateContentChoiceContexts.Count != 0; }
		}

		private class AlternateContentChoiceContext
		{
			public bool IsUnsupported;
		}

		/// <summary>
		/// Per-element state; value semantics mean it must be changed through its _elementContexts
		/// slot and not through a copy.
		/// </summary>
		private struct ElementContext
		{
			public readonly int OriginalContextStackCount;
			public readonly object OriginalContextStackCurrent;
			private HashSet<string> _ignorableNamespaces;
			public bool UseFastLoading;

			public ElementContext( XmlReadManager manager )
			{
				OriginalContextStackCount = manager._partManager.ContextStack.Count;
				OriginalContextStackCurrent = manager._partManager.ContextStack.Current;
				UseFastLoading = false;
				_ignorableNamespaces = null;
			}

			public bool ContainsIgnorableNamespace( string namespaceUri )
			{
				return _ignorableNamespaces != null &&
					   _ignorableNamespaces.Contains( namespaceUri );
			}

			public HashSet<string> IgnorableNamespaces
			{
				// Created on first use, so elements without mc:Ignorable allocate nothing.
				get
				{
					if ( _ignorableNamespaces == null )
					{
						_ignorableNamespaces = new HashSet<string>();
					}

					return _ignorableNamespaces;
				}
			}
		}

		private enum AlternateContentStatus
		{
			NotInAlternateContent,
			/// <summary>
			/// Inside AlternateContent before any Choice or Fallback has been accepted; only this
			/// status lets those elements load.
			/// </summary>
			InAlternateContentPendingAcceptableChoice,
			InAlternateContentChoiceAccepted
		}

		/// <summary>
		/// One open element's state in the normal loader. ShouldReadPastEndElement is false when
		/// the reader has already moved past the element, and IsNormalElement is false for the mc
		/// elements.
		/// </summary>
		private struct LoadChildContext
		{
			public int CurrentChildIndex;
			public AlternateContentStatus AlternateContentStatus;
			public QualifiedNameInfo ElementName;
			public ElementLoadCallbacks ElementLoadCallbacks;
			public bool ShouldReadPastEndElement;
			public bool ShouldIncrementChildIndex;
			public bool IsNormalElement;
			public bool IsEmptyElement;
		}

		/// <summary>
		/// The reduced state kept per open element by LoadChildElementsFast.
		/// </summary>
		private struct LoadFastContext
		{
			public int CurrentChildIndex;
			public QualifiedNameInfo ElementName;
			public ElementLoadCallbacks ElementLoadCallbacks;
		}
	}
}
