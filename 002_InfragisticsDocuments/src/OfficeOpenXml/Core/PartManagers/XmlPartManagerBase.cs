/*
 * Base for package parts stored as XML: loading runs through an XmlReader and a read manager, and
 * saving through an XmlWriter and a write manager. Callers register per-element callbacks keyed by
 * strict qualified name, and GetElementLoadCallbacks returns them by that name. Each load or save
 * creates a fresh context stack, reachable through ContextStack while the operation runs.
 * Subclasses supply SaveCore and may override the hooks for unknown elements, alternate content
 * and round-trip data. Load returns whatever LoadedData holds once loading ends.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class XmlPartManagerBase : PartManagerBase
	{

		public XmlPartManagerBase()
		{
			_elementLoadCallbacksByStrictName = new Dictionary<string, ElementLoadCallbacks>();

		}

		protected override void InitializeForSerialization()
		{

			base.InitializeForSerialization();

			// Swaps in a copy of the callback map with the same entries, so later registrations go
			// into a new dictionary and not into the one built earlier.
			_elementLoadCallbacksByStrictName = new Dictionary<string, ElementLoadCallbacks>(_elementLoadCallbacksByStrictName);
		}

		/// <summary>
		/// Registrations for the markup-compatibility AlternateContent, Choice and Fallback names
		/// are dropped, so those wrappers never get callbacks. For any other name the entry is
		/// replaced, keeping the children-loaded callback already stored for it.
		/// </summary>
		public void RegisterOnElementLoadedCallback(string strictElementName, Action<XmlPartManagerBase> onElementLoaded,
			bool checkForPreviousRegistration = true)
		{
			if (strictElementName == "http://schemas.openxmlformats.org/markup-compatibility/2006/AlternateContent" ||
				strictElementName == "http://schemas.openxmlformats.org/markup-compatibility/2006/Choice" ||
				strictElementName == "http://schemas.openxmlformats.org/markup-compatibility/2006/Fallback")
				return;

			ElementLoadCallbacks callbacks;

			if (_elementLoadCallbacksByStrictName.TryGetValue(strictElementName, out callbacks))
			{
				if (checkForPreviousRegistration && callbacks.OnElementLoaded != null && onElementLoaded != null && !IsSameCallback(callbacks.OnElementLoaded, onElementLoaded))
				{
				}
			}

			_elementLoadCallbacksByStrictName[strictElementName] = new ElementLoadCallbacks(onElementLoaded, callbacks.OnChildrenLoaded);
		}

		/// <summary>
		/// Mirrors RegisterOnElementLoadedCallback for the children-loaded slot, keeping any
		/// element-loaded callback already stored for the name.
		/// </summary>
		public void RegisterOnChildrenLoadedCallback(string strictElementName, Action<XmlPartManagerBase> onChildrenLoaded,
			bool checkForPreviousRegistration = true)
		{
			if (strictElementName == "http://schemas.openxmlformats.org/markup-compatibility/2006/AlternateContent" ||
				strictElementName == "http://schemas.openxmlformats.org/markup-compatibility/2006/Choice" ||
				strictElementName == "http://schemas.openxmlformats.org/markup-compatibility/2006/Fallback")
				return;

			ElementLoadCallbacks callbacks;

			if (_elementLoadCallbacksByStrictName.TryGetValue(strictElementName, out callbacks))
			{
				if (checkForPreviousRegistration && callbacks.OnChildrenLoaded != null && onChildrenLoaded != null && !IsSameCallback(callbacks.OnChildrenLoaded, onChildrenLoaded))
				{
				}
			}

			_elementLoadCallbacksByStrictName[strictElementName] = new ElementLoadCallbacks(callbacks.OnElementLoaded, onChildrenLoaded);
		}

		/// <summary>
		/// Treats two delegates as the same when their targets' ToString text and their method
		/// names match; a null target counts as the text Null. For example, two separately created
		/// delegates over the same instance method of one object compare equal.
		/// </summary>
		private static bool IsSameCallback(Action<XmlPartManagerBase> callback1, Action<XmlPartManagerBase> callback2)
		{
			if (callback1 == null || callback2 == null)
				return false;

			if (callback1.Method == null || callback2.Method == null)
				return false;

			string target1Name = callback1.Target != null ? callback1.Target.ToString() : "Null";

			string target2Name = callback2.Target != null ? callback2.Target.ToString() : "Null";

			string methodFullName1 = string.Format("{0}.{1}", target1Name, callback1.Method.Name);

			string methodFullName2 = string.Format("{0}.{1}", target2Name, callback2.Method.Name);

			return string.Equals(methodFullName1, methodFullName2);
		}

		public ElementLoadCallbacks GetElementLoadCallbacks(QualifiedNameInfo elementName)
		{
			return this.GetElementLoadCallbacks(elementName.GetStrictQualifiedName(this.DocumentManager));
		}

		/// <summary>
		/// Returns the default ElementLoadCallbacks value when nothing is registered for the name.
		/// </summary>
		public ElementLoadCallbacks GetElementLoadCallbacks(string strictQualifiedName)
		{
			ElementLoadCallbacks callbacks;
			_elementLoadCallbacksByStrictName.TryGetValue(strictQualifiedName, out callbacks);
			return callbacks;
		}

		/// <summary>
		/// The requires attribute lists namespace prefixes separated by spaces. Each prefix is
		/// resolved against the reader's in-scope namespaces; prefixes that resolve to nothing are
		/// skipped, and the first namespace the document manager does not recognize rejects the
		/// choice. For example, requires="a14 x", where x maps to an unrecognized URI, gives false;
		/// a null or empty attribute gives true.
		/// </summary>
		public virtual bool ShouldLoadAlternateContentChoice(string requiresAttributeValue)
		{
			if (string.IsNullOrEmpty(requiresAttributeValue))
				return true;

			string[] prefixes = requiresAttributeValue.Split(' ');

			foreach (var prefix in prefixes)
			{
				string ns = _xmlReadManager.LookupNamespace(prefix);

				if (string.IsNullOrEmpty(ns))
					continue;

				if (!this.DocumentManager.IsNamespaceRecognized(ns))
					return false;				
			}

			return true;
		}

		/// <summary>
		/// Moves the reader to its first node and, only if that read succeeds, builds the read
		/// manager over it and loads the child elements. The reader is disposed through
		/// Async.Using, and the work item's result is LoadedData.
		/// </summary>
		protected virtual WorkItem<object> LoadCore()
		{
			return Async.Using(this.CreateXmlReader(), xmlReader =>
				{
					return Async.If(xmlReader.Read(), () =>
						{
							_xmlReadManager = new XmlReadManager(this, xmlReader);

							return _xmlReadManager.LoadChildElements();
						});
				}).Then(() => this.LoadedData);
		}

		protected virtual XmlReader CreateXmlReader()
		{
			var reader = new XmlTextReader(this.PartStream);
			// With no resolver set, the reader does not fetch external DTDs or entities referenced
			// by the part.
			reader.XmlResolver = null;
			return reader;
		}

		protected virtual XmlWriter CreateXmlWriter()
		{
			// Output is buffered in blocks of 64 * 1024 = 65536 bytes over the part stream, and
			// text is encoded as UTF-8, the encoding named in the declaration that Save writes.
			const int bufferSize = 64 * 1024;
			var stream = new BufferedStream(this.PartStream, bufferSize);

			return new XmlTextWriter(stream, Encoding.UTF8);
		}

		public override WorkItem<object> Load()
		{
			// A fresh context stack is created for each load; the cleanup callback clears both it
			// and the read manager after the load.
			return Async.Try(() =>
			{
				_contextStack = new ContextStack();

				return this.LoadCore();

			}, () =>
			{
				_contextStack = null;
				_xmlReadManager = null;
			});
		}

		protected abstract WorkItem SaveCore(object context);

		public override WorkItem Save(object context)
		{
			// The caller's context, when not null, sits at the bottom of a new stack, so handlers
			// can reach it while saving.
			_contextStack = new ContextStack();

			if (context != null)
				_contextStack.Push(context);

			return Async.Using(this.CreateXmlWriter(), xmlWriter =>
			{
				// The write manager must exist before SaveCore runs, because the namespace element
				// helpers write through partManager.XmlWriteManager.
				_xmlWriteManager = new XmlWriteManager(this, xmlWriter);

				// Writes a version 1.0, UTF-8, standalone declaration unless a subclass returns
				// false from ShouldWriteXmlDeclaration.
				if (this.ShouldWriteXmlDeclaration)
					_xmlWriteManager.WriteXmlDeclaration("1.0", "UTF-8", "yes");

				return this.SaveCore(context);
			});
		}

		protected virtual bool ShouldWriteXmlDeclaration
		{
			get { return true; }
		}

		public virtual void OnUnknownStructureElementAndChildrenLoaded(UnknownElementCache unknownElement)
		{
		}

		public virtual void OnUnknownXmlLoaded(string strictElementName, string xml)
		{
		}

		public virtual void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
		{
		}

		/// <summary>
		/// The default writes nothing and reports NothingWritten.
		/// </summary>
		public virtual OverwriteRoundTripDataResult TryOverwriteRoundTripData(UnknownElementCache elementData, Stack<UnknownElementCache> ancestorStack)
		{
			return OverwriteRoundTripDataResult.NothingWritten;
		}

		public ContextStack ContextStack
		{
			get
			{
				return _contextStack;
			}
		}

		public object LoadedData { get; set; }

		/// <summary>
		/// Backed by a counter, so nested unsupported regions are tracked and the property stays
		/// true until the outermost region is exited.
		/// </summary>
		public bool IsInUnsupportedContentRegion
		{
			get { return _isInUnsupportedContentRegionCount != 0; }
		}

		public void EnterUnsupportedContentRegion()
		{
			_isInUnsupportedContentRegionCount++;
		}

		/// <summary>
		/// The run flag is cleared only when the outermost region ends: after two enters and one
		/// exit the count is 1 and the flag stays; the second exit brings the count to 0 and clears
		/// it.
		/// </summary>
		public void ExitUnsupportedContentRegion()
		{
			_isInUnsupportedContentRegionCount--;

			if (_isInUnsupportedContentRegionCount == 0)
				this.HaveCreatedRunInUnsupportedContentRegion = false;
		}

		public bool HaveCreatedRunInUnsupportedContentRegion
		{
			get;
			set;
		}

		public XmlReadManager XmlReadManager
		{
			get { return _xmlReadManager; }
		}

		public XmlWriteManager XmlWriteManager
		{
			get { return _xmlWriteManager; }
		}

		/// <summary>
		/// By default every unknown element is reported to the document manager as unsupported
		/// content and then ignored.
		/// </summary>
		public virtual UnknownElementAction GetUnknownElementAction(string strictElementName)
		{
			this.DocumentManager.OnUnsupportedContentDetected();

			return UnknownElementAction.Ignore;
		}

		/// <summary>
		/// Children load unless the current context stack asks for them to be ignored; the context
		/// stack must already exist, as it does during Load.
		/// </summary>
		public virtual bool ShouldLoadChildren(string strictElementName)
		{
			return this.ContextStack.ShouldIgnoreChildren == false;
		}

		[Conditional("DEBUG")]
		public void DebugAssertCanIgnoreChildren(string message)
		{
		}

		/// <summary>
		/// Marked Conditional on DEBUG, so calls are removed from builds without that symbol.
		/// </summary>
		[Conditional("DEBUG")]
		public void VerifyCurrentElementName(string strictElementName)
		{
			string elementName = _xmlReadManager.CurrentElementName.GetStrictQualifiedName(this.DocumentManager);
		}

		public const string NamespaceDeclarationPrefix = "xmlns";

		public const string NamespaceDeclarationNamespace = "http://www.w3.org/2000/xmlns/";

		/// <summary>
		/// Separates the namespace URI from the local name in strict names, as in the core
		/// properties namespace followed by /category.
		/// </summary>
		public const string NamespaceSeparator = "/";

		public const char NamespaceSeparatorChar = '/';

		private ContextStack _contextStack;

		private Dictionary<string, ElementLoadCallbacks> _elementLoadCallbacksByStrictName;

		private int _isInUnsupportedContentRegionCount;

		private XmlReadManager _xmlReadManager;

		private XmlWriteManager _xmlWriteManager;

		/// <summary>
		/// Scans every attribute of the current element and compares its strict qualified name with
		/// strictName. If several attributes match, the last one wins; if none match, the result is
		/// null.
		/// </summary>
		internal string GetOnlyAttributeValue(string strictName)
		{
			List<AttributeValue> attributes = this.XmlReadManager.CurrentElementAttributes;
			string val = null;

			foreach (var attr in attributes)
			{
				if (attr.AttributeName.GetStrictQualifiedName(this.DocumentManager) == strictName)
				{
					val = attr.Value;
				}
			}
			return val;
		}


	}
}
