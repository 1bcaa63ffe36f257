using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// A generic stack of object contexts.
	/// </summary>
	internal class ContextStack
	{
		#region Private Members
		// List of contexts.
		private List<object> contexts;

		// Flag indicating whether we should skip child elements.
		private bool _shouldIgnoreChildren;

		#endregion Private Members

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public ContextStack()
		{
			this.contexts = new List<object>();
		}
		#endregion // Constructors

		#region Methods

		#region Public Methods

        /// <summary>
        /// Clears the contexts to the specified count by poping off any remaining contexts.
        /// </summary>
        /// <param name="newCount"></param>
        public void ClearToCount(int newCount)
        {
            // Pops one at a time so the ignore-children flag is kept up to date; a newCount of
            // Count or more pops nothing.
            while (this.Count > newCount)
            {
                Pop(); 
            }
        }

        /// <summary>
        /// Clears the contexts to the specified count by poping off any remaining contexts 
        /// as long as the stack items are not equal to the specified newCurrent object.
        /// </summary>
        /// <param name="newCount"></param>
        public void ClearToCountOrCurrent(int newCount, object newCurrent)
        {
            // Stops when either the count is reached or newCurrent is on top; newCurrent itself is
            // never popped.
            while (this.Count > newCount && this.Current != newCurrent)
            {
                Pop();
            }
        }

        /// <summary>
		/// Gets the object context of the specified type.
		/// </summary>
        /// <typeparam name="T">Type to search for.</typeparam>
		public T Get<T>()
		{
			Type targetType = typeof(T);
            // Searches from the top. For Get<object>, a null entry ends the search, so it returns
            // the top entry even when that entry is null; for other types nulls are skipped.
            bool nullIsT = targetType == typeof(Object);
			for (int i = this.contexts.Count - 1; i >= 0; i--)
			{
				object obj = this.contexts[i];
                if (obj == null)
                {
                    if (nullIsT)
                        return default(T);
                    else
                        continue;                    
                }

				if (targetType.IsInstanceOfType(obj))
				{
					return (T)obj;
				}
			}

			return default(T);
		}

        /// <summary>
        /// Replaces the specified object instance with 
        /// the specified replacement object.
        /// </summary>
        /// <param name="instance">The object instance to replace.</param>
        /// <param name="replacement">The object to replace the instance with.</param>
        public void ReplaceItem( object instance, object replacement )
        {
            // Replaces only the topmost equal entry; an absent instance is ignored, and the
            // ignore-children flag is not recomputed.
            int lastIndex = this.contexts.LastIndexOf(instance);
            if (lastIndex < 0)
                return;

            this.contexts[lastIndex] = replacement;
        }

		/// <summary>
		/// Pops the last context from the stack and returns it.
		/// </summary>
		public object Pop()
		{
			// The stack must not be empty: Current would give null, and RemoveAt(-1) then throws.
			object obj = this.Current;
			this.contexts.RemoveAt(this.contexts.Count - 1);

			// Markers can nest, so the flag stays set while another marker remains lower in the
			// stack.
			if ( _shouldIgnoreChildren && obj == IgnoreChildrenMarker.Instance )
				_shouldIgnoreChildren = this.Get<IgnoreChildrenMarker>() != null;

			return obj;
		}

		/// <summary>
		/// Pushes a new context onto the stack.
		/// </summary>
		/// <param name="context"></param>
		public void Push(object context)
		{
			this.contexts.Add(context);

			// The first marker pushed turns skipping on; later markers only add nesting depth.
			if ( !_shouldIgnoreChildren && context == IgnoreChildrenMarker.Instance )
				_shouldIgnoreChildren = true;
		}
		/// <summary>
		/// Null entries are skipped, so the callback never sees null.
		/// </summary>
		public object Get(Func<object, bool> callback)
		{
			for (int i = this.contexts.Count - 1; i >= 0; i--)
			{
				object obj = this.contexts[i];
				if (obj == null)
					continue;

				if (callback(obj))
					return obj;
			}

			return null;
		}

		/// <summary>
		/// Removes the topmost occurrence of the specified item from the stack.
		/// </summary>
		/// <param name="item"></param>
		public void Remove(object item)
		{
			// Compares by reference and removes only the topmost match; unlike Pop, this leaves
			// ShouldIgnoreChildren as it was.
			if (this.contexts == null || this.contexts.Count == 0 )
				return;
	
			for (int i = this.contexts.Count - 1; i >= 0; i--)
			{
				object obj = this.contexts[i];
				if ( item == obj )
				{
					this.contexts.RemoveAt(i);
					return;
				}
			}
		}
		#endregion // Public Methods

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the number of contexts in the stack.
		/// </summary>
		public int Count
		{
			get { return this.contexts.Count; }
		}

		/// <summary>
		/// Gets the current context.
		/// </summary>
		public object Current
		{
			get
			{
				if (this.contexts.Count == 0)
					return null;

				return this.contexts[this.contexts.Count - 1];
			}
		}

		/// <summary>
		/// Specifies whether or not children element should be skipped.
		/// </summary>
		public bool ShouldIgnoreChildren
		{
			get { return _shouldIgnoreChildren; }
		}

		#endregion // Properties
	}
}
