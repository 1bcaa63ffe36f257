
/*
 * Converts a .NET-style custom date/time format pattern into another format syntax. Subclasses
 * supply the target text for each specifier letter and for literal text. Transform makes one pass
 * over the pattern as a small state machine. Runs of a repeated specifier letter are collected and
 * emitted through TransformSpecifier, which dispatches to the abstract hooks. Unquoted literal
 * characters and quoted strings are gathered and passed to TransformText. The result holds the
 * converted pattern and a flag that is set when any emitted specifier is classed as time.
 * Backslash escapes, K, z and % are rejected with exceptions.
 */
namespace Infragistics.Reveal.Core.Utils
{
    /// <summary>
    /// Output of Transform: the converted pattern, and whether any h, H, m, s, f, F or t run
    /// appeared.
    /// </summary>
    public readonly struct TransformResult
    {
        public readonly string TransformedFormat;

        public readonly bool HasTimePart;

        internal TransformResult(string transformedFormatParam, bool hasTimePartParam)
        {
            this.TransformedFormat = transformedFormatParam;
            this.HasTimePart = hasTimePartParam;
        }
    }

    /// <summary>
    /// Pairs one run's target text with its Date or Time class, which Transform uses to set
    /// HasTimePart.
    /// </summary>
    internal struct TransformSpecifierResult
    {
        internal readonly string TransformedSpecifier;

        internal readonly SpecifierType SpecifierType;

        internal TransformSpecifierResult(string transformedSpecifierParam, SpecifierType specifierTypeParam)
        {
            TransformedSpecifier = transformedSpecifierParam;
            SpecifierType = specifierTypeParam;
        }
    }

    public abstract class DateFormatTransformer
    {
        #region Methods

        /// <summary>
        /// Receives each literal segment, quoted or unquoted, with the surrounding quote characters
        /// removed. An override can quote or escape it for the target syntax.
        /// </summary>
        protected abstract string TransformText(string text);
        
        /// <summary>
        /// Each specifier hook receives the run length, so 'yyyy' arrives as GetYearSpecifier(4)
        /// and 'MMM' as GetMonthSpecifier(3).
        /// </summary>
        protected abstract string GetYearSpecifier(int length);

        protected abstract string GetAmPmSpecifier(int length);
        
        protected abstract string GetSecondSpecifier(int length);
        
        protected abstract string GetMonthSpecifier(int length);
        
        protected abstract string GetMinuteSpecifier(int length);
        
        protected abstract string Get24HourClockSpecifier(int length);

        protected abstract string Get12HourClockSpecifier(int length);
        
        protected abstract string GetPeriodSpecifier(int length);
        
        protected abstract string GetFractionalSecondsSpecifier(int length);
        
        /// <summary>
        /// Called for lowercase 'f' runs; uppercase 'F' runs go to GetFractionalSecondsSpecifier
        /// instead.
        /// </summary>
        protected abstract string GetFractionalSecondsSpecifierWithTrailingZeroes(int length);

        protected abstract string GetDaySpecifier(int length);

        public TransformResult Transform(string pattern)
        {
            // modes: 0 = regular, 1 = specifier, 2 = normal text, 3 = quoted string
            string result = "";
            // Each change of mode first flushes the pending run or text, so output segments keep
            // the order of the input.
            int mode = 0;
            // The pending run is this letter together with specifierLength, its count of
            // consecutive repeats.
            char currentSpecifier = '\0';
            int specifierLength = 0;
            char quotingCharacter = '\0';
            // Collects literal text in mode 2 and quoted text in mode 3 until it is flushed
            // through TransformText.
            string textWithSpecialCharacters = null;
            bool containsTimePart = false;

            for (int i = 0, length = pattern.Length; i < length; i++)
            {
                char current = NativeStringUtility.CharAt(pattern, i);

                // This check runs before the mode test, so a backslash is rejected even inside a
                // quoted string.
                if (current == '\\')
                {
                    throw new System.Exception("Escape character '\\' is not supported. Use a string delimited by single or double quotes instead.");
                }

                if (mode == 3)
                {
                    // Only the same quote character closes the string, so a double quote inside
                    // single quotes stays as text.
                    if (current == quotingCharacter)
                    {
                        result += TransformText(textWithSpecialCharacters);
                        mode = 0;
                    }
                    else
                    {
                        textWithSpecialCharacters += current;
                    }
                }
                else
                {
                    switch (current)
                    {
                        case 'd':
                        case 'g':
                        case 'y':
                        case 'M':
                        case 'h':
                        case 'H':
                        case 'm':
                        case 's':
                        case 'f':
                        case 'F':
                        case 't':
                            // A specifier starting after literal text first flushes that text
                            // through TransformText.
                            if (mode == 0 || mode == 2)
                            {
                                if (mode == 2)
                                {
                                    result += TransformText(textWithSpecialCharacters);
                                }

                                currentSpecifier = current;
                                specifierLength = 1;
                                mode = 1;
                            }
                            else if (mode == 1)
                            {
                                // The same letter extends the run. A different letter, as in
                                // 'yyMM', emits the yy run and starts a new run for M.
                                if (currentSpecifier == current)
                                {
                                    specifierLength++;
                                }
                                else
                                {
                                    TransformSpecifierResult specifierResult = TransformSpecifier(currentSpecifier, specifierLength);

                                    if (specifierResult.SpecifierType == SpecifierType.Time)
                                    {
                                        containsTimePart = true;
                                    }

                                    result += specifierResult.TransformedSpecifier;
                                    currentSpecifier = current;
                                    specifierLength = 1;
                                }
                            }
                            break;
                        default:
                            // Any non-specifier character ends a pending run, so the run is
                            // emitted first. Mode is still 1 at this point and is reassigned
                            // below.
                            if (mode == 1)
                            {
                                TransformSpecifierResult specifierResult = TransformSpecifier(currentSpecifier, specifierLength);

                                if (specifierResult.SpecifierType == SpecifierType.Time)
                                {
                                    containsTimePart = true;
                                }

                                result += specifierResult.TransformedSpecifier;
                            }

                            if (current == '\'' || current == '"')
                            {
                                // Going from unquoted text straight into a quoted string flushes
                                // the unquoted part, so TransformText is called once per segment.
                                if (mode == 2)
                                {
                                    result += TransformText(textWithSpecialCharacters);
                                }

                                mode = 3;
                                quotingCharacter = current;
                                textWithSpecialCharacters = "";
                            }
                            else if (current == 'K' || current == 'z' || current == '%')
                                throw new System.Exception($"Unsupported in format string: {current}");
                            else
                            {
                                if (mode == 0 || mode == 1)
                                {
                                    mode = 2;
                                    // Starts a new literal segment. For example, in 'dd/MM' the
                                    // '/' emits GetDaySpecifier(2) and begins text "/". The next M
                                    // flushes that text, and the end of input emits
                                    // GetMonthSpecifier(2).
                                    textWithSpecialCharacters = current.ToString() ?? "";
                                }
                                else
                                {
                                    textWithSpecialCharacters += current;
                                }
                            }
                            break;
                    }
                }
            }

            // Flushes whatever is pending at the end of input. An unterminated quoted string in
            // mode 3 is still emitted as text, not rejected.
            if (mode == 1)
            {
                TransformSpecifierResult specifierResult = TransformSpecifier(currentSpecifier, specifierLength);
                if (specifierResult.SpecifierType == SpecifierType.Time)
                {
                    containsTimePart = true;
                }
                result += specifierResult.TransformedSpecifier;
            }
            else if (mode == 2)
            {
                result += TransformText(textWithSpecialCharacters);
            }
            else if (mode == 3)
            {
               result += TransformText(textWithSpecialCharacters);
            }

            return new TransformResult(result, containsTimePart);
        }

        /// <summary>
        /// Dispatches a specifier letter to its hook and classifies it. y, M, d and g count as Date
        /// and the rest as Time, so 'yyyy-MM-dd' gives HasTimePart false while 'HH:mm' gives true.
        /// </summary>
        TransformSpecifierResult TransformSpecifier(char specifier, int length)
        {
            switch (specifier)
            {
                case 'y':
                    return new TransformSpecifierResult(GetYearSpecifier(length), SpecifierType.Date);
                case 't':
                    return new TransformSpecifierResult(GetAmPmSpecifier(length), SpecifierType.Time);
                case 's':
                    return new TransformSpecifierResult(GetSecondSpecifier(length), SpecifierType.Time);
                case 'M':
                    return new TransformSpecifierResult(GetMonthSpecifier(length), SpecifierType.Date);
                case 'm':
                    return new TransformSpecifierResult(GetMinuteSpecifier(length), SpecifierType.Time);
                case 'H':
                    return new TransformSpecifierResult(Get24HourClockSpecifier(length), SpecifierType.Time);
                case 'h':
                    return new TransformSpecifierResult(Get12HourClockSpecifier(length), SpecifierType.Time);
                case 'g':
                    return new TransformSpecifierResult(GetPeriodSpecifier(length), SpecifierType.Date);
                case 'F':
                    return new TransformSpecifierResult(GetFractionalSecondsSpecifier(length), SpecifierType.Time);
                case 'f':
                    return new TransformSpecifierResult(GetFractionalSecondsSpecifierWithTrailingZeroes(length), SpecifierType.Time);
                case 'd':
                    return new TransformSpecifierResult(GetDaySpecifier(length), SpecifierType.Date);
            }

            // Each letter that Transform collects into a run has a case above.
            throw new System.Exception($"Unsupported specifier: {specifier}");
        }

        #endregion // Methods
    }
}
