/*
 * Matches string cell values against a fixed text using BeginsWith, EndsWith, Contains or
 * DoesNotContain, ignoring case. Both sides are lowered with the workbook culture before
 * comparing. The lowered search text is cached in _textLowered and cleared through
 * DirtyCachedValues when Text changes. When Text is non-empty, non-string values are treated as
 * absent text, so only DoesNotContain can match them.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents a conditional formatting object that applies differential formatting to cells
    /// that match or do not match a text string.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.IConditionalFormattingObject" />
    /// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.ConditionalFormatBase" />
    public sealed class TextOperatorConditionalFormat : ConditionalFormatBase
    {
        #region Constants

        // For serialization
        internal const string TextPropertyName = "Text";
        internal const string TextOperatorPropertyName = "TextOperator";
        #endregion //Constants

        #region Constructors

        private TextOperatorConditionalFormat()
        {
        }

        /// <summary>
        /// Conditions built here are TextString conditions that default to Contains with no text,
        /// which matches nothing until Text is set.
        /// </summary>
        internal TextOperatorConditionalFormat(IList<WorksheetRegion> regions,
            string text = null,
            FormatConditionTextOperator textOperator = FormatConditionTextOperator.Contains)
            : base(regions, FormatConditionType.TextString)
        {
            _text = text;
            _textOperator = textOperator;
        }
        #endregion //Constructors
        #region Base class overrides
        #region TestsNumbers

        /// <summary>
        /// Tells the base that this condition examines strings rather than numbers.
        /// </summary>
        internal override bool TestsNumbers
        {
            get { return false; }
        }
        #endregion //TestsNumbers
        #region TestsStrings

        internal override bool TestsStrings
        {
            get { return true; }
        }
        #endregion //TestsStrings
        #endregion //Base class overrides
        #region Properties
        #region Text
        /// <summary>
        /// Gets/sets the constant text string against which to compare.
        /// </summary>
        /// <remarks>
        /// This should only be null if <see cref="TextOperator"/> is set to 
        /// either <see cref="FormatConditionTextOperator.Contains"/> or <see cref="FormatConditionTextOperator.DoesNotContain"/>
        /// to indicate that the comparison should be performed against an empty string.
        /// </remarks>
        public string Text
        {
            get { return this._text; }
            set
            {
                if (value != this._text)
                {
                    this._text = value;
                    this.DirtyCachedValues();
                }
            }
        }
        #endregion //Text
        #region TextOperator
        /// <summary>
        /// Gets/sets how <see cref="Text"/> should be compared against the contents of <see cref="ConditionalFormatBase.Regions"/>.
        /// </summary>
        public FormatConditionTextOperator TextOperator
        {
            get { return this._textOperator; }
            // Changing the operator leaves the caches alone, because _textLowered depends only on
            // Text and the culture.
            set
            {
                if (value != this._textOperator)
                    this._textOperator = value;
            }
        }
        #endregion //TextOperator
        #endregion //Properties

        #region Methods 

        #region Internal

        #region CreateInstance

        internal override ConditionBase CreateInstance()
        {
            return new TextOperatorConditionalFormat();
        }
        #endregion //CreateInstance
        #region DirtyCachedValues

        /// <summary>
        /// Drops the lowered text so the next MeetsCriteria call lowers the current Text again.
        /// </summary>
        internal override void DirtyCachedValues()
        {
            base.DirtyCachedValues();
            this._textLowered = null;
        }
        #endregion //DirtyCachedValues
        #region InitializeFrom

        /// <summary>
        /// Copies Text and TextOperator; the lowered text is rebuilt when first needed.
        /// </summary>
        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);

            TextOperatorConditionalFormat typedSource = source as TextOperatorConditionalFormat;

            this._text = typedSource._text;
            this._textOperator = typedSource._textOperator;
        }
        #endregion //InitializeFrom

        #region MeetsCriteria

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
        {
            string txt = cellValue as string;
            bool pass = false;
            // A null or empty Text leaves pass false, so every cell fails, even under
            // DoesNotContain.
            if (!string.IsNullOrEmpty(this._text))
            {
                // A non-string value, or a string shorter than Text, cannot contain, begin with or
                // end with Text, so only DoesNotContain passes. This also keeps the Substring
                // calls below within range.
                if (txt == null || txt.Length < this._text.Length)
                {
                    pass = this._textOperator == FormatConditionTextOperator.DoesNotContain;
                }
                else
                {
                    System.Globalization.CultureInfo culture = this.Workbook.CultureResolved;
                    // The lowered search text is cached and cleared by DirtyCachedValues, which
                    // also runs when Text changes.
                    if (this._textLowered == null)
                        this._textLowered = this._text.ToLower(culture);
                    string txtLowered = txt.ToLower(culture);
                    // Examples with Text "ab": BeginsWith matches "ABc" because "abc" starts with
                    // "ab", and EndsWith matches "xAb" because its last two characters lower to
                    // "ab". Contains matches "cABd", and DoesNotContain matches "ba".
                    switch (this._textOperator)
                    {
                        case FormatConditionTextOperator.BeginsWith:
                            pass = txtLowered.Substring(0, this._text.Length) == this._textLowered;
                            break;
                        case FormatConditionTextOperator.EndsWith:
                            pass = txtLowered.Substring(txt.Length - this._text.Length, this._text.Length) == this._textLowered;
                            break;
                        case FormatConditionTextOperator.Contains:
                            pass = txtLowered.Contains(this._textLowered);
                            break;
                        case FormatConditionTextOperator.DoesNotContain:
                            pass = !txtLowered.Contains(this._textLowered);
                            break;
                    }
                }
            }

            if (!pass)
                return ConditionMatchResult.NoMatch;

            return ConditionMatchResult.Match;
        }
        #endregion //MeetsCriteria
        #endregion //Internal

        #endregion //Methods

        #region Private Members
        private string _text;
        private string _textLowered;
        private FormatConditionTextOperator _textOperator;
        #endregion //Private Members
    }
}
