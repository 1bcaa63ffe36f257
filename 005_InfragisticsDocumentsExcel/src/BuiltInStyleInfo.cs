/*
 * Immutable pairing of a built-in style type with an outline level, both set once by the
 * constructor into readonly fields.
 */
using System;

namespace Infragistics.Documents.Excel
{
    internal struct BuiltInStyleInfo
    {
        #region Members

        public readonly BuiltInStyleType Type;
        /// <summary>
        /// Stored exactly as given; the constructor applies no range check.
        /// </summary>
        public readonly byte OutlineLevel;
        #endregion Members

        #region Constructor
        public BuiltInStyleInfo(BuiltInStyleType type, byte outlineLevel)
        {
            this.Type = type;
            this.OutlineLevel = outlineLevel;
        }
        #endregion Constructor
    }
}
