/*
 * Turns the instruction text of a Word field into a Field object. A hand-written lexer produces
 * tokens on demand, and a recursive-descent parser consumes them one at a time. The parser keeps
 * one token of lookahead in _currentToken. Each time it consumes a token it tells the lexer which
 * LexerState to use for the next one, so the same characters can come out as a keyword, plain
 * argument text or quoted content depending on where they sit. Parse maps the leading keyword to a
 * field category, builds a HyperlinkField, IncludePictureField or ShapeField when that category
 * handler can, and then applies switches in a fixed order. The read position in the text is the
 * state that the lexer helpers share and advance.
 */
namespace Infragistics.Documents.OfficeOpenXml.Word
{
    using System;
    using System.Text;
    using Infragistics.Documents.Core;

    /// <summary>
    /// Only the static Parse method is reachable from outside. Each instance holds the position and
    /// lookahead for one pass over one field text, so it is created, used once and dropped inside
    /// Parse.
    /// </summary>
    internal sealed class FieldParser
    {
        /// <summary>
        /// Index of the next unread character in _fieldText. It runs from 0 up to and including
        /// _fieldText.Length, where the end value means all input is consumed. The reading helpers
        /// advance it, and lookahead code saves and restores it to undo a read.
        /// </summary>
        private int _currentPosition;
        /// <summary>
        /// One-token lookahead. The parser methods inspect its Type and Text, and only
        /// TryConsumeCurrentToken replaces it, by lexing the next token in the state its caller
        /// asks for.
        /// </summary>
        private Token _currentToken;
        private readonly string _fieldText;

        /// <summary>
        /// Primes the lookahead in the Default state so the first token can be recognised as a
        /// field keyword such as HYPERLINK. A null fieldText throws a NullReferenceException when
        /// the whitespace skip reads its Length. An empty one yields a Null token, which makes
        /// Parse return null.
        /// </summary>
        private FieldParser(string fieldText)
        {
            _fieldText = fieldText;
            _currentToken = this.GetNextToken(LexerState.Default);
        }

        /// <summary>
        /// Returns the slice of source text consumed since startPosition, so it must be called
        /// after the reads that belong to the token. It includes every character read along the
        /// way, including characters consumed by a keyword attempt that failed. Example:
        /// startPosition 0 and _currentPosition 9 on "HYPERLINK x" gives "HYPERLINK".
        /// </summary>
        private string GetCurrentTextStartingAt(int startPosition)
        {
            return _fieldText.Substring(startPosition, _currentPosition - startPosition);
        }

        /// <summary>
        /// The lexer keeps no state of its own: the caller decides the mode for each token.
        /// Whitespace is skipped first in every mode except the quoted-string one, so token texts
        /// in the other modes never start with whitespace.
        /// </summary>
        private Token GetNextToken(LexerState currentState)
        {
            this.MovePastInsignificantContent(currentState);

            switch (currentState)
            {
                case LexerState.Default:
                    return this.GetNextTokenDefault();

                case LexerState.ArgumentOrSwitchExpectedNext:
                    return this.GetNextTokenArgumentOrSwitchExpectedNext();

                case LexerState.IsInQuotedString:
                    return this.GetNextTokenIsInQuotedString();
            }

            // Only reached for a LexerState value outside the three handled here; the result is a
            // Null token, the same one used for end of input.
            return new Token(TokenType.Null);
        }

        /// <summary>
        /// Lexes the token right after a field keyword or a switch start. Unlike the Default mode
        /// it recognises no keywords, operators or numbers, so an argument such as PAGE or
        /// MERGEFORMAT comes back as plain TextOrIdentifier instead of a field keyword token. Only
        /// an opening quote, a switch, or a run of non-whitespace characters is produced here.
        /// </summary>
        private Token GetNextTokenArgumentOrSwitchExpectedNext()
        {
            int startPosition = _currentPosition;

            // At end of input ReadNextChar returns (char)0 without advancing. That character
            // matches no case and fails IsCharacter, so the method ends with a Null token.
            char firstChar = this.ReadNextChar();

            switch (firstChar)
            {
                case '"':
                    return new Token(TokenType.DoubleQuote, this.GetCurrentTextStartingAt(startPosition));

                // A backslash starts a switch, and which one depends on the next character. The
                // three formatting switches are two characters long, and the token text keeps the
                // backslash, for example "\*".
                case '\\':
                    var secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case '#':
                            return new Token(TokenType.NumericFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));

                        case '*':
                            return new Token(TokenType.GeneralFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));

                        case '@':
                            return new Token(TokenType.DateAndTimeFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));
                    }

                    // Any other non-whitespace character makes a field-specific switch whose name
                    // runs to the next whitespace or non-character. Example: "\l top" gives token
                    // text "\l", and TryParseFieldSpecificSwitch later strips the backslash to get
                    // "l".
                    if (!IsWhitespace(secondChar) && IsCharacter(secondChar))
                    {
                        while (_currentPosition < _fieldText.Length &&
                            (!IsWhitespace(_fieldText[_currentPosition]) && IsCharacter(_fieldText[_currentPosition])))
                        {
                            _currentPosition++;
                        }

                        return new Token(TokenType.FieldSpecificSwitchStart, this.GetCurrentTextStartingAt(startPosition));
                    }

                    break;
            }

            // A bare run of text, used for unquoted arguments. Example: "page1 \l" gives "page1"
            // and stops at the space, leaving the switch for the next call.
            if (!IsWhitespace(firstChar) && IsCharacter(firstChar))
            {
                while (_currentPosition < _fieldText.Length &&
                    (!IsWhitespace(_fieldText[_currentPosition]) && IsCharacter(_fieldText[_currentPosition])))
                {
                    _currentPosition++;
                }

                return new Token(TokenType.TextOrIdentifier, this.GetCurrentTextStartingAt(startPosition));
            }

            // Reached when the first character is whitespace-free but outside the IsCharacter
            // ranges, or at end of input. The parser treats Null as "nothing more here", because
            // no parse method accepts it.
            return new Token(TokenType.Null);
        }

        /// <summary>
        /// Lexes a token where a field keyword, operator, number, quote or switch may appear.
        /// Keywords are matched by nested switches on successive characters, a hand-built prefix
        /// tree, with MovePastText for shared stems and MovePastRemainingText for endings. Matching
        /// is case-sensitive, so only upper-case names become keyword tokens; "hyperlink" lexes as
        /// TextOrIdentifier. Any path that fails to finish a keyword drops to the text-run code at
        /// the bottom, which keeps startPosition, so the partial keyword becomes part of the
        /// identifier text.
        /// </summary>
        private Token GetNextTokenDefault()
        {
            int startPosition = _currentPosition;

            // Consumes the first character unconditionally. Every return below therefore measures
            // its text from startPosition, and the single-character cases need no further read.
            char firstChar = this.ReadNextChar();
            char secondChar;
            switch (firstChar)
            {
                // Names ending in "(" are formula functions. They pass allowTextAfter: true
                // because the parenthesis already ends the word, so "ABS(x" gives the token "ABS("
                // with the argument left for later tokens.
                case 'A':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'B':
                            if (this.MovePastRemainingText("S(", allowTextAfter: true))
                                return new Token(TokenType.ABSFunc, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'D':
                            switch (this.ReadNextChar())
                            {
                                case 'D':
                                    if (this.MovePastRemainingText("RESSBLOCK", allowTextAfter: false))
                                        return new Token(TokenType.ADDRESSBLOCK, this.GetCurrentTextStartingAt(startPosition));
                                    break;

                                case 'V':
                                    if (this.MovePastRemainingText("ANCE", allowTextAfter: false))
                                        return new Token(TokenType.ADVANCE, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;

                        case 'N':
                            if (this.MovePastRemainingText("D(", allowTextAfter: true))
                                return new Token(TokenType.ANDFunc, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'S':
                            if (this.MovePastRemainingText("K", allowTextAfter: false))
                                return new Token(TokenType.ASK, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'U':
                            if (this.ReadNextChar() == 'T')
                            {
                                switch (this.ReadNextChar())
                                {
                                    case 'H':
                                        if (this.MovePastRemainingText("OR", allowTextAfter: false))
                                            return new Token(TokenType.AUTHOR, this.GetCurrentTextStartingAt(startPosition));
                                        break;

                                    case 'O':
                                        // AUTOTEXT and AUTOTEXTLIST share a stem. MovePastText
                                        // consumes "TEXT" only if it is all there; "LIST" is tried
                                        // next. The empty ending then accepts the bare name only
                                        // when no letter follows, so "AUTOTEXTX" falls through to
                                        // an identifier.
                                        if (this.MovePastText("TEXT"))
                                        {
                                            if (this.MovePastRemainingText("LIST", allowTextAfter: false))
                                                return new Token(TokenType.AUTOTEXTLIST, this.GetCurrentTextStartingAt(startPosition));

                                            // An empty remaining text matches nothing and only
                                            // runs the end-of-word check. In effect it asks
                                            // whether the keyword ends exactly here, with the next
                                            // character not a letter or with the input ended.
                                            if (this.MovePastRemainingText("", allowTextAfter: false))
                                                return new Token(TokenType.AUTOTEXT, this.GetCurrentTextStartingAt(startPosition));
                                        }
                                        break;
                                }
                            }
                            break;

                        case 'V':
                            if (this.MovePastRemainingText("ERAGE(", allowTextAfter: true))
                                return new Token(TokenType.AVERAGEFunc, this.GetCurrentTextStartingAt(startPosition));
                            break;
                    }
                    break;

                case 'B':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'I':
                            if (this.MovePastRemainingText("BLIOGRAPHY", allowTextAfter: false))
                                return new Token(TokenType.BIBLIOGRAPHY, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'Y':
                            if (this.MovePastRemainingText("TES", allowTextAfter: false))
                                return new Token(TokenType.BYTES, this.GetCurrentTextStartingAt(startPosition));
                            break;
                    }
                    break;

                case 'C':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'A':
                            if (this.MovePastRemainingText("TEGORY", allowTextAfter: false))
                                return new Token(TokenType.CATEGORY, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'H':
                            // Example: "CHARACTERS 5" matches the stem. "WITHSPACES" fails on the
                            // space and restores the position, and the empty ending passes because
                            // a space is not a letter, giving CHARACTERS with text "CHARACTERS".
                            if (this.MovePastText("ARACTERS"))
                            {
                                if (this.MovePastRemainingText("WITHSPACES", allowTextAfter: false))
                                    return new Token(TokenType.CHARACTERSWITHSPACES, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("", allowTextAfter: false))
                                    return new Token(TokenType.CHARACTERS, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;

                        case 'I':
                            if (this.MovePastRemainingText("TATION", allowTextAfter: false))
                                return new Token(TokenType.CITATION, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'O':
                            switch (this.ReadNextChar())
                            {
                                case 'M':
                                    switch (this.ReadNextChar())
                                    {
                                        case 'M':
                                            if (this.MovePastRemainingText("ENTS", allowTextAfter: false))
                                                return new Token(TokenType.COMMENTS, this.GetCurrentTextStartingAt(startPosition));
                                            break;

                                        case 'P':
                                            // COMPANY and COMPARE share "COMPA". On a character
                                            // mismatch, MovePastRemainingText restores the
                                            // position to just after that stem, so the second
                                            // ending is tried from the same place as the first.
                                            if (this.MovePastText("A"))
                                            {
                                                if (this.MovePastRemainingText("NY", allowTextAfter: false))
                                                    return new Token(TokenType.COMPANY, this.GetCurrentTextStartingAt(startPosition));

                                                if (this.MovePastRemainingText("RE", allowTextAfter: false))
                                                    return new Token(TokenType.COMPARE, this.GetCurrentTextStartingAt(startPosition));
                                            }
                                            break;
                                    }
                                    break;

                                case 'U':
                                    if (this.MovePastRemainingText("NT(", allowTextAfter: true))
                                        return new Token(TokenType.COUNTFunc, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;

                        case 'R':
                            if (this.MovePastText("EATE"))
                            {
                                // CREATEDATE and CREATETIME share "CREATE". If neither ending
                                // matches, control breaks to the text-run fallback with the stem
                                // already consumed, and the token becomes an identifier such as
                                // "CREATEX".
                                if (this.MovePastRemainingText("DATE", allowTextAfter: false))
                                    return new Token(TokenType.CREATEDATE, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("TIME", allowTextAfter: false))
                                    return new Token(TokenType.CREATETIME, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;
                    }
                    break;

                case 'D':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'A':
                            // DATABASE and DATE share "DAT". Example: "DATE \@ x" fails "ABASE" at
                            // the second character, and that resets the position. "E" then matches
                            // and is followed by a space, so the token is DATE.
                            if (this.MovePastText("T"))
                            {
                                if (this.MovePastRemainingText("ABASE", allowTextAfter: false))
                                    return new Token(TokenType.DATABASE, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("E", allowTextAfter: false))
                                    return new Token(TokenType.DATE, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;

                        case 'E':
                            if (this.MovePastRemainingText("FINED(", allowTextAfter: true))
                                return new Token(TokenType.DEFINEDFunc, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'O':
                            if (this.MovePastText("C"))
                            {
                                if (this.MovePastRemainingText("PROPERTY", allowTextAfter: false))
                                    return new Token(TokenType.DOCPROPERTY, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("VARIABLE", allowTextAfter: false))
                                    return new Token(TokenType.DOCVARIABLE, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;
                    }
                    break;

                case 'E':
                    if (this.MovePastRemainingText("DITTIME", allowTextAfter: false))
                        return new Token(TokenType.EDITTIME, this.GetCurrentTextStartingAt(startPosition));
                    break;

                case 'F':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'A':
                            if (this.MovePastRemainingText("LSE", allowTextAfter: false))
                                return new Token(TokenType.FALSE, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'I':
                            // Example: "FILLIN" consumes "FIL" and then fails MovePastText("E") on
                            // the second L, which restores the position to just after "FIL". "LIN"
                            // then matches the rest.
                            if (this.MovePastText("L"))
                            {
                                if (this.MovePastText("E"))
                                {
                                    if (this.MovePastRemainingText("NAME", allowTextAfter: false))
                                        return new Token(TokenType.FILENAME, this.GetCurrentTextStartingAt(startPosition));

                                    if (this.MovePastRemainingText("SIZE", allowTextAfter: false))
                                        return new Token(TokenType.FILESIZE, this.GetCurrentTextStartingAt(startPosition));

                                    // Leaves the switch once "FILE" has been consumed, so FILLIN,
                                    // which needs an L at this point, is not tried after a failed
                                    // FILENAME or FILESIZE. The text-run fallback takes over.
                                    break;
                                }

                                if (this.MovePastRemainingText("LIN", allowTextAfter: false))
                                    return new Token(TokenType.FILLIN, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;

                        case 'O':
                            if (this.MovePastText("RM"))
                            {
                                if (this.MovePastRemainingText("CHECKBOX", allowTextAfter: false))
                                    return new Token(TokenType.FORMCHECKBOX, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("DROPDOWN", allowTextAfter: false))
                                    return new Token(TokenType.FORMDROPDOWN, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("TEXT", allowTextAfter: false))
                                    return new Token(TokenType.FORMTEXT, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;
                    }
                    break;

                case 'G':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'O':
                            if (this.MovePastRemainingText("TOBUTTON", allowTextAfter: false))
                                return new Token(TokenType.GOTOBUTTON, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'R':
                            if (this.MovePastRemainingText("EETINGLINE", allowTextAfter: false))
                                return new Token(TokenType.GREETINGLINE, this.GetCurrentTextStartingAt(startPosition));
                            break;
                    }
                    break;

                case 'H':
                    // HYPERLINKBASE is tried before the bare name. Example: "HYPERLINK "page1""
                    // fails "BASE" on the space, resets, and the empty ending accepts because a
                    // space is not a letter.
                    if (this.MovePastText("YPERLINK"))
                    {
                        if (this.MovePastRemainingText("BASE", allowTextAfter: false))
                            return new Token(TokenType.HYPERLINKBASE, this.GetCurrentTextStartingAt(startPosition));

                        if (this.MovePastRemainingText("", allowTextAfter: false))
                            return new Token(TokenType.HYPERLINK, this.GetCurrentTextStartingAt(startPosition));
                    }
                    break;

                case 'I':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'F':
                            if (this.MovePastRemainingText("", allowTextAfter: false))
                                return new Token(TokenType.IF, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'N':
                            switch (this.ReadNextChar())
                            {
                                case 'C':
                                    if (this.MovePastText("LUDE"))
                                    {
                                        if (this.MovePastRemainingText("PICTURE", allowTextAfter: false))
                                            return new Token(TokenType.INCLUDEPICTURE, this.GetCurrentTextStartingAt(startPosition));

                                        if (this.MovePastRemainingText("TEXT", allowTextAfter: false))
                                            return new Token(TokenType.INCLUDETEXT, this.GetCurrentTextStartingAt(startPosition));
                                    }
                                    break;

                                case 'D':
                                    if (this.MovePastRemainingText("EX", allowTextAfter: false))
                                        return new Token(TokenType.INDEX, this.GetCurrentTextStartingAt(startPosition));
                                    break;

                                case 'T':
                                    if (this.MovePastRemainingText("(", allowTextAfter: true))
                                        return new Token(TokenType.INTFunc, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;
                    }
                    break;

                case 'K':
                    if (this.MovePastRemainingText("EYWORDS", allowTextAfter: false))
                        return new Token(TokenType.KEYWORDS, this.GetCurrentTextStartingAt(startPosition));
                    break;

                case 'L':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'A':
                            if (this.MovePastText("ST"))
                            {
                                // Three names share "LAST". "SAVED" is consumed only when fully
                                // present, and then only BY or TIME may follow; the break below
                                // skips LASTPRINTED once "SAVED" has been read.
                                if (this.MovePastText("SAVED"))
                                {
                                    if (this.MovePastRemainingText("BY", allowTextAfter: false))
                                        return new Token(TokenType.LASTSAVEDBY, this.GetCurrentTextStartingAt(startPosition));

                                    if (this.MovePastRemainingText("TIME", allowTextAfter: false))
                                        return new Token(TokenType.LASTSAVEDTIME, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }

                                if (this.MovePastRemainingText("PRINTED", allowTextAfter: false))
                                    return new Token(TokenType.LASTPRINTED, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;

                        case 'I':
                            switch (this.ReadNextChar())
                            {
                                case 'N':
                                    switch (this.ReadNextChar())
                                    {
                                        case 'E':
                                            if (this.MovePastRemainingText("S", allowTextAfter: false))
                                                return new Token(TokenType.LINES, this.GetCurrentTextStartingAt(startPosition));
                                            break;

                                        case 'K':
                                            if (this.MovePastRemainingText("", allowTextAfter: false))
                                                return new Token(TokenType.LINK, this.GetCurrentTextStartingAt(startPosition));
                                            break;
                                    }
                                    break;

                                case 'S':
                                    if (this.MovePastRemainingText("TNUM", allowTextAfter: false))
                                        return new Token(TokenType.LISTNUM, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;
                    }
                    break;

                case 'M':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'A':
                            switch (this.ReadNextChar())
                            {
                                case 'C':
                                    if (this.MovePastRemainingText("ROBUTTON", allowTextAfter: false))
                                        return new Token(TokenType.MACROBUTTON, this.GetCurrentTextStartingAt(startPosition));
                                    break;

                                case 'N':
                                    if (this.MovePastRemainingText("AGER", allowTextAfter: false))
                                        return new Token(TokenType.MANAGER, this.GetCurrentTextStartingAt(startPosition));
                                    break;

                                case 'X':
                                    if (this.MovePastRemainingText("(", allowTextAfter: true))
                                        return new Token(TokenType.MAXFunc, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;

                        case 'E':
                            if (this.MovePastText("RGE"))
                            {
                                if (this.MovePastRemainingText("FIELD", allowTextAfter: false))
                                    return new Token(TokenType.MERGEFIELD, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("REC", allowTextAfter: false))
                                    return new Token(TokenType.MERGEREC, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("SEQ", allowTextAfter: false))
                                    return new Token(TokenType.MERGESEQ, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;

                        case 'I':
                            if (this.MovePastRemainingText("N(", allowTextAfter: true))
                                return new Token(TokenType.MINFunc, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'O':
                            if (this.MovePastRemainingText("D(", allowTextAfter: true))
                                return new Token(TokenType.MODFunc, this.GetCurrentTextStartingAt(startPosition));
                            break;
                    }
                    break;

                case 'N':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'A':
                            if (this.MovePastRemainingText("MEOFAPPLICATION", allowTextAfter: false))
                                return new Token(TokenType.NAMEOFAPPLICATION, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'E':
                            if (this.MovePastText("XT"))
                            {
                                if (this.MovePastRemainingText("IF", allowTextAfter: false))
                                    return new Token(TokenType.NEXTIF, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("", allowTextAfter: false))
                                    return new Token(TokenType.NEXT, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;

                        case 'O':
                            if (this.MovePastText("T"))
                            {
                                if (this.MovePastRemainingText("EREF", allowTextAfter: false))
                                    return new Token(TokenType.NOTEREF, this.GetCurrentTextStartingAt(startPosition));

                                // NOTEREF and the NOT( function share "NOT". The function form
                                // keeps its "(" in the token text, and nothing is required after
                                // it.
                                if (this.MovePastRemainingText("(", allowTextAfter: true))
                                    return new Token(TokenType.NOTFunc, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;

                        case 'U':
                            if (this.MovePastText("M"))
                            {
                                if (this.MovePastRemainingText("CHARS", allowTextAfter: false))
                                    return new Token(TokenType.NUMCHARS, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("PAGES", allowTextAfter: false))
                                    return new Token(TokenType.NUMPAGES, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("WORDS", allowTextAfter: false))
                                    return new Token(TokenType.NUMWORDS, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;
                    }
                    break;

                case 'O':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'D':
                            if (this.MovePastRemainingText("MADOCID", allowTextAfter: false))
                                return new Token(TokenType.ODMADOCID, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'R':
                            if (this.MovePastRemainingText("(", allowTextAfter: true))
                                return new Token(TokenType.ORFunc, this.GetCurrentTextStartingAt(startPosition));
                            break;
                    }
                    break;

                case 'P':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'A':
                            switch (this.ReadNextChar())
                            {
                                case 'G':
                                    if (this.MovePastText("E"))
                                    {
                                        // PAGEREF, PAGES and PAGE share "PAGE". Example: "PAGE \*
                                        // Arabic" fails "REF" and "S" on the space, both
                                        // resetting, and the empty ending then yields PAGE.
                                        if (this.MovePastRemainingText("REF", allowTextAfter: false))
                                            return new Token(TokenType.PAGEREF, this.GetCurrentTextStartingAt(startPosition));

                                        if (this.MovePastRemainingText("S", allowTextAfter: false))
                                            return new Token(TokenType.PAGES, this.GetCurrentTextStartingAt(startPosition));

                                        if (this.MovePastRemainingText("", allowTextAfter: false))
                                            return new Token(TokenType.PAGE, this.GetCurrentTextStartingAt(startPosition));
                                    }
                                    break;

                                case 'R':
                                    if (this.MovePastRemainingText("AGRAPHS", allowTextAfter: false))
                                        return new Token(TokenType.PARAGRAPHS, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;

                        case 'R':
                            switch (this.ReadNextChar())
                            {
                                case 'I':
                                    switch (this.ReadNextChar())
                                    {
                                        case 'N':
                                            if (this.MovePastText("E"))
                                            {
                                                if (this.MovePastRemainingText("DATE", allowTextAfter: false))
                                                    return new Token(TokenType.PRINTDATE, this.GetCurrentTextStartingAt(startPosition));

                                                if (this.MovePastRemainingText("", allowTextAfter: false))
                                                    return new Token(TokenType.PRINT, this.GetCurrentTextStartingAt(startPosition));
                                            }
                                            break;

                                        case 'V':
                                            if (this.MovePastRemainingText("ATE", allowTextAfter: false))
                                                return new Token(TokenType.PRIVATE, this.GetCurrentTextStartingAt(startPosition));
                                            break;
                                    }
                                    break;

                                case 'O':
                                    if (this.MovePastRemainingText("DUCT(", allowTextAfter: true))
                                        return new Token(TokenType.PRODUCTFunc, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;
                    }
                    break;

                case 'Q':
                    if (this.MovePastRemainingText("UOTE", allowTextAfter: false))
                        return new Token(TokenType.QUOTE, this.GetCurrentTextStartingAt(startPosition));
                    break;

                case 'R':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'D':
                            if (this.MovePastRemainingText("", allowTextAfter: false))
                                return new Token(TokenType.RD, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'E':
                            switch (this.ReadNextChar())
                            {
                                case 'F':
                                    if (this.MovePastRemainingText("", allowTextAfter: false))
                                        return new Token(TokenType.REF, this.GetCurrentTextStartingAt(startPosition));
                                    break;

                                case 'V':
                                    // REVISIONNUMBER and REVNUM both start "REV". A mismatch
                                    // inside "ISIONNUMBER" resets to just after the V, so "NUM" is
                                    // tried from the same place.
                                    if (this.MovePastRemainingText("ISIONNUMBER", allowTextAfter: false))
                                        return new Token(TokenType.REVISIONNUMBER, this.GetCurrentTextStartingAt(startPosition));

                                    if (this.MovePastRemainingText("NUM", allowTextAfter: false))
                                        return new Token(TokenType.REVNUM, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;

                        case 'O':
                            if (this.MovePastRemainingText("UND(", allowTextAfter: true))
                                return new Token(TokenType.ROUNDFunc, this.GetCurrentTextStartingAt(startPosition));
                            break;
                    }
                    break;

                case 'S':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'A':
                            if (this.MovePastRemainingText("VEDATE", allowTextAfter: false))
                                return new Token(TokenType.SAVEDATE, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'E':
                            switch (this.ReadNextChar())
                            {
                                case 'C':
                                    switch (this.ReadNextChar())
                                    {
                                        case 'T':
                                            if (this.MovePastText("ION"))
                                            {
                                                if (this.MovePastRemainingText("PAGES", allowTextAfter: false))
                                                    return new Token(TokenType.SECTIONPAGES, this.GetCurrentTextStartingAt(startPosition));

                                                if (this.MovePastRemainingText("", allowTextAfter: false))
                                                    return new Token(TokenType.SECTION, this.GetCurrentTextStartingAt(startPosition));
                                            }
                                            break;

                                        case 'U':
                                            if (this.MovePastRemainingText("RITY", allowTextAfter: false))
                                                return new Token(TokenType.SECURITY, this.GetCurrentTextStartingAt(startPosition));
                                            break;
                                    }
                                    break;

                                case 'Q':
                                    if (this.MovePastRemainingText("", allowTextAfter: false))
                                        return new Token(TokenType.SEQ, this.GetCurrentTextStartingAt(startPosition));
                                    break;

                                case 'T':
                                    if (this.MovePastRemainingText("", allowTextAfter: false))
                                        return new Token(TokenType.SET, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;

                        case 'H':
                            if (this.MovePastRemainingText("APE", allowTextAfter: false))
                                return new Token(TokenType.SHAPE, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'I':
                            if (this.MovePastRemainingText("GN(", allowTextAfter: true))
                                return new Token(TokenType.SIGNFunc, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'K':
                            if (this.MovePastRemainingText("IPIF", allowTextAfter: false))
                                return new Token(TokenType.SKIPIF, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'T':
                            if (this.MovePastRemainingText("YLEREF", allowTextAfter: false))
                                return new Token(TokenType.STYLEREF, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'U':
                            switch (this.ReadNextChar())
                            {
                                case 'B':
                                    if (this.MovePastRemainingText("JECT", allowTextAfter: false))
                                        return new Token(TokenType.SUBJECT, this.GetCurrentTextStartingAt(startPosition));
                                    break;

                                case 'M':
                                    if (this.MovePastRemainingText("(", allowTextAfter: true))
                                        return new Token(TokenType.SUMFunc, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;

                        case 'Y':
                            if (this.MovePastRemainingText("MBOL", allowTextAfter: false))
                                return new Token(TokenType.SYMBOL, this.GetCurrentTextStartingAt(startPosition));
                            break;
                    }
                    break;

                case 'T':
                    secondChar = this.ReadNextChar();
                    switch (secondChar)
                    {
                        case 'A':
                            // Two-letter names such as TA and TC are complete once both letters
                            // are read. The empty ending only checks that no further letter
                            // follows, so "TAB" becomes an identifier.
                            if (this.MovePastRemainingText("", allowTextAfter: false))
                                return new Token(TokenType.TA, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'C':
                            if (this.MovePastRemainingText("", allowTextAfter: false))
                                return new Token(TokenType.TC, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'E':
                            if (this.MovePastRemainingText("MPLATE", allowTextAfter: false))
                                return new Token(TokenType.TEMPLATE, this.GetCurrentTextStartingAt(startPosition));
                            break;

                        case 'I':
                            switch (this.ReadNextChar())
                            {
                                case 'M':
                                    if (this.MovePastRemainingText("E", allowTextAfter: false))
                                        return new Token(TokenType.TIME, this.GetCurrentTextStartingAt(startPosition));
                                    break;

                                case 'T':
                                    if (this.MovePastRemainingText("LE", allowTextAfter: false))
                                        return new Token(TokenType.TITLE, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;

                        case 'O':
                            switch (this.ReadNextChar())
                            {
                                case 'A':
                                    if (this.MovePastRemainingText("", allowTextAfter: false))
                                        return new Token(TokenType.TOA, this.GetCurrentTextStartingAt(startPosition));
                                    break;

                                case 'C':
                                    if (this.MovePastRemainingText("", allowTextAfter: false))
                                        return new Token(TokenType.TOC, this.GetCurrentTextStartingAt(startPosition));
                                    break;

                                case 'T':
                                    if (this.MovePastRemainingText("ALEDITINGTIME", allowTextAfter: false))
                                        return new Token(TokenType.TOTALEDITINGTIME, this.GetCurrentTextStartingAt(startPosition));
                                    break;
                            }
                            break;

                        case 'R':
                            if (this.MovePastRemainingText("UE", allowTextAfter: false))
                                return new Token(TokenType.TRUE, this.GetCurrentTextStartingAt(startPosition));
                            break;
                    }
                    break;

                case 'U':
                    if (this.MovePastText("SER"))
                    {
                        if (this.MovePastRemainingText("ADDRESS", allowTextAfter: false))
                            return new Token(TokenType.USERADDRESS, this.GetCurrentTextStartingAt(startPosition));

                        if (this.MovePastRemainingText("INITIALS", allowTextAfter: false))
                            return new Token(TokenType.USERINITIALS, this.GetCurrentTextStartingAt(startPosition));

                        if (this.MovePastRemainingText("NAME", allowTextAfter: false))
                            return new Token(TokenType.USERNAME, this.GetCurrentTextStartingAt(startPosition));
                    }
                    break;

                case 'W':
                    if (this.MovePastRemainingText("ORDS", allowTextAfter: false))
                        return new Token(TokenType.WORDS, this.GetCurrentTextStartingAt(startPosition));
                    break;

                case 'X':
                    if (this.MovePastRemainingText("E", allowTextAfter: false))
                        return new Token(TokenType.XE, this.GetCurrentTextStartingAt(startPosition));
                    break;

                // Single-character punctuation needs no lookahead. The token text is just that
                // character, because only one read happened since startPosition.
                case '=':
                    return new Token(TokenType.EqualsSign, this.GetCurrentTextStartingAt(startPosition));

                case ':':
                    return new Token(TokenType.Colon, this.GetCurrentTextStartingAt(startPosition));

                case ',':
                    return new Token(TokenType.Comma, this.GetCurrentTextStartingAt(startPosition));

                // Two-character operators are checked by reading one more character. If it does
                // not complete "<=" or "<>", the saved position puts it back. Example: "<5" gives
                // LessThan "<", and the next call starts at 5.
                case '<':
                    int lastPosition = _currentPosition;
                    secondChar = this.ReadNextChar();

                    switch (secondChar)
                    {
                        case '=':
                            return new Token(TokenType.LessThanOrEqual, this.GetCurrentTextStartingAt(startPosition));

                        case '>':
                            return new Token(TokenType.NotEquals, this.GetCurrentTextStartingAt(startPosition));

                        default:
                            _currentPosition = lastPosition;
                            return new Token(TokenType.LessThan, this.GetCurrentTextStartingAt(startPosition));
                    }

                // Same lookahead as for '<'. Example: ">=3" gives GreaterThanOrEqual ">=", and
                // ">3" gives GreaterThan ">" with the 3 left unread.
                case '>':
                    lastPosition = _currentPosition;
                    if (this.ReadNextChar() == '=')
                    {
                        return new Token(TokenType.GreaterThanOrEqual, this.GetCurrentTextStartingAt(startPosition));
                    }
                    else
                    {
                        _currentPosition = lastPosition;
                        return new Token(TokenType.GreaterThan, this.GetCurrentTextStartingAt(startPosition));
                    }

                // A quote here only marks the opening. The parser consumes it with the
                // quoted-string state so the content is read verbatim. A field text that starts
                // with a quote maps to the links-and-references category.
                case '"':
                    return new Token(TokenType.DoubleQuote, this.GetCurrentTextStartingAt(startPosition));

                case '(':
                    return new Token(TokenType.OpenParen, this.GetCurrentTextStartingAt(startPosition));

                case ')':
                    return new Token(TokenType.CloseParen, this.GetCurrentTextStartingAt(startPosition));

                // Switch handling matches the argument state, so a switch can follow a keyword
                // token or an argument whichever state lexed it.
                case '\\':
                    secondChar = this.ReadNextChar();

                    switch (secondChar)
                    {
                        case '#':
                            return new Token(TokenType.NumericFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));

                        case '*':
                            return new Token(TokenType.GeneralFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));

                        case '@':
                            return new Token(TokenType.DateAndTimeFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));
                    }

                    if (!IsWhitespace(secondChar) && IsCharacter(secondChar))
                    {
                        while (_currentPosition < _fieldText.Length &&
                            (!IsWhitespace(_fieldText[_currentPosition]) && IsCharacter(_fieldText[_currentPosition])))
                        {
                            _currentPosition++;
                        }

                        return new Token(TokenType.FieldSpecificSwitchStart, this.GetCurrentTextStartingAt(startPosition));
                    }
                    break;

                case '-':
                    return new Token(TokenType.Minus, this.GetCurrentTextStartingAt(startPosition));

                case '^':
                    return new Token(TokenType.Caret, this.GetCurrentTextStartingAt(startPosition));

                case '*':
                    return new Token(TokenType.Asterisk, this.GetCurrentTextStartingAt(startPosition));

                case '/':
                    return new Token(TokenType.Slash, this.GetCurrentTextStartingAt(startPosition));

                case '%':
                    return new Token(TokenType.Percent, this.GetCurrentTextStartingAt(startPosition));

                case '+':
                    return new Token(TokenType.Plus, this.GetCurrentTextStartingAt(startPosition));

                case ';':
                    return new Token(TokenType.Semicolon, this.GetCurrentTextStartingAt(startPosition));

                // A leading period followed by digits is a number, as in ".5", which gives Number
                // ".5". Without digits it is a Period token of one character.
                case '.':
                    if (this.MovePastDecimalDigits())
                        return new Token(TokenType.Number, this.GetCurrentTextStartingAt(startPosition));
                    else
                        return new Token(TokenType.Period, this.GetCurrentTextStartingAt(startPosition));

                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    lastPosition = _currentPosition;
                    this.MovePastDecimalDigits();

                    if (this.ReadNextChar() == '.')
                        this.MovePastDecimalDigits();
                    else
                        _currentPosition = lastPosition;

                    return new Token(TokenType.Number, this.GetCurrentTextStartingAt(startPosition));
            }

            // Fallback for every character no case returned for, including the keyword paths that
            // broke out. The run extends from the current position to the next whitespace, and the
            // text starts at startPosition. Example: "DATEX" reads D, A, T and E through the DATE
            // path, fails because X is a letter, and comes out as TextOrIdentifier "DATEX".
            if (!IsWhitespace(firstChar) && IsCharacter(firstChar))
            {
                while (_currentPosition < _fieldText.Length &&
                    (!IsWhitespace(_fieldText[_currentPosition]) && IsCharacter(_fieldText[_currentPosition])))
                {
                    _currentPosition++;
                }

                return new Token(TokenType.TextOrIdentifier, this.GetCurrentTextStartingAt(startPosition));
            }

            return new Token(TokenType.Null);
        }

        /// <summary>
        /// Reads content between quotes. No whitespace is skipped in this state, so leading and
        /// inner spaces are kept. The call either returns the closing quote, when positioned on
        /// one, or the text up to it.
        /// </summary>
        private Token GetNextTokenIsInQuotedString()
        {
            // When called right after the content, or right after an opening quote with nothing
            // inside, the next character is the closing quote. It is consumed and returned as its
            // own token.
            if (_currentPosition < _fieldText.Length && _fieldText[_currentPosition] == '"')
            {
                _currentPosition++;
                return new Token(TokenType.DoubleQuote, "\"");
            }

            var currentText = new StringBuilder();

            char currentChar;

            for (; _currentPosition < _fieldText.Length; _currentPosition++)
            {
                currentChar = _fieldText[_currentPosition];

                switch (currentChar)
                {
                    // The closing quote is not consumed, so the next call in this state returns it
                    // as a DoubleQuote token through the check above.
                    case '"':
                        return new Token(TokenType.TextOrIdentifier, currentText.ToString());

                    // A backslash escapes the next character, which is appended and the backslash
                    // dropped. Example: a\"b becomes a"b, and the escaped quote does not end the
                    // string. A backslash as the last character is dropped with nothing appended.
                    case '\\':
                        if (_currentPosition + 1 < _fieldText.Length)
                        {
                            _currentPosition++;
                            currentText.Append(_fieldText[_currentPosition]);
                        }
                        break;

                    default:
                        currentText.Append(currentChar);
                        break;
                }
            }

            // Reached when the input ends before a closing quote. The next call in this state, at
            // end of input, returns an empty TextOrIdentifier rather than a DoubleQuote, so the
            // caller's closing-quote check fails and the argument parse returns false.
            return new Token(TokenType.TextOrIdentifier, currentText.ToString());
        }

        /// <summary>
        /// Accepts tab, LF, CR, 0x20 through 0xD7FF and 0xE000 through 0xFFFD. This excludes other
        /// control characters, the (char)0 that ReadNextChar returns at end of input, the surrogate
        /// code units 0xD800 to 0xDFFF, and 0xFFFE and 0xFFFF. A non-BMP character therefore ends a
        /// text run or yields a Null token.
        /// </summary>
        private static bool IsCharacter(char c)
        {
            switch (c)
            {
                case (char)0x9:
                case (char)0xA:
                case (char)0xD:
                    return true;

                default:
                    if (0x20 <= c && c <= 0xD7FF)
                        return true;

                    if (0xE000 <= c && c <= 0xFFFD)
                        return true;

                    return false;
            }
        }

        /// <summary>
        /// Only ASCII 0 to 9 count, unlike char.IsDigit, which also accepts other Unicode decimal
        /// digits.
        /// </summary>
        private static bool IsDecimalDigit(char c)
        {
            switch (c)
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Whitespace is insignificant in every state except IsInQuotedString, where it is part of
        /// the quoted text. Non-whitespace characters are never skipped.
        /// </summary>
        private static bool IsInsignificant(char c, LexerState currentState)
        {
            return (currentState <= LexerState.ArgumentOrSwitchExpectedNext || currentState != LexerState.IsInQuotedString) &&
                IsWhitespace(c);
        }

        /// <summary>
        /// Only these four characters separate tokens. Other Unicode spaces, such as a no-break
        /// space, count as ordinary text and join a text run.
        /// </summary>
        private static bool IsWhitespace(char c)
        {
            switch (c)
            {
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Consumes a run of ASCII digits and reports whether it consumed at least one. The '.'
        /// case relies on that result to tell ".5" from a lone period.
        /// </summary>
        private bool MovePastDecimalDigits()
        {
            bool movedPastAtLeastOneDigit = false;
            while (_currentPosition < _fieldText.Length &&
                IsDecimalDigit(_fieldText[_currentPosition]))
            {
                movedPastAtLeastOneDigit = true;

                _currentPosition++;
            }

            return movedPastAtLeastOneDigit;
        }

        /// <summary>
        /// Stops at the first significant character or at the end of the text, so the caller may
        /// then read (char)0 from ReadNextChar.
        /// </summary>
        private void MovePastInsignificantContent(LexerState currentState)
        {
            while (_currentPosition < _fieldText.Length && IsInsignificant(_fieldText[_currentPosition], currentState))
            {
                _currentPosition++;
            }
        }

        /// <summary>
        /// Matches a keyword ending at the current position. On a character mismatch or early end
        /// of input it restores the position and returns false. With allowTextAfter false it also
        /// needs the next character not to be a letter, checked with char.IsLetter, so digits or
        /// punctuation may follow. When that check fails it returns false with the position left
        /// after the matched text. Example: "IF x" with "" passes, while "IFX" with "" fails.
        /// </summary>
        private bool MovePastRemainingText(string remainingText, bool allowTextAfter)
        {
            int startPosition = _currentPosition;

            for (int i = 0; i < remainingText.Length; i++)
            {
                // The post-increment advances even on the failing comparison; the reset on the
                // next line undoes that along with the earlier matched characters.
                if (_fieldText.Length <= _currentPosition || remainingText[i] != _fieldText[_currentPosition++])
                {
                    _currentPosition = startPosition;
                    return false;
                }
            }

            if (!allowTextAfter)
            {
                if (_currentPosition < _fieldText.Length && char.IsLetter(_fieldText[_currentPosition]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Consumes a shared keyword stem, fully or not at all. It has no end-of-word check because
        /// the branch calling it still has to try the possible endings.
        /// </summary>
        private bool MovePastText(string text)
        {
            int startPosition = _currentPosition;

            for (int i = 0; i < text.Length; i++)
            {
                if (_fieldText.Length <= _currentPosition || text[i] != _fieldText[_currentPosition++])
                {
                    _currentPosition = startPosition;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// At end of input it returns (char)0 and leaves the position unchanged. Callers that save
        /// a position and restore it therefore behave the same whether or not a character was
        /// actually read.
        /// </summary>
        private char ReadNextChar()
        {
            if (_currentPosition < _fieldText.Length)
                return _fieldText[_currentPosition++];

            return (char)0;
        }

        /// <summary>
        /// Each call builds a fresh parser, since position and lookahead are per-instance state. It
        /// returns null when the first token does not lead to a field that TryParseFieldType can
        /// build. Once a field exists, switch parsing cannot turn the result into null. Text left
        /// after the last switch that parses is ignored, because nothing checks for a final Null
        /// token.
        /// </summary>
        public static Field Parse(string fieldText)
        {
            var parser = new FieldParser(fieldText);

            Field field;
            if (!parser.TryParseFieldType(out field))
                return null;

            // field is non-null here, because each path in TryParseFieldType that returns true has
            // just assigned a new object.
            parser.TryParseSwitches(field);

            return field;
        }

        /// <summary>
        /// The state argument applies to the token after the one being consumed, not the consumed
        /// one. For example, consuming HYPERLINK with ArgumentOrSwitchExpectedNext makes the
        /// following "PAGE" lex as text rather than as a keyword. On a type mismatch nothing is
        /// read and the lookahead stays as it was.
        /// </summary>
        private bool TryConsumeCurrentToken(TokenType tokenType, LexerState nextTokenLexerState)
        {
            if (_currentToken.Type != tokenType)
                return false;

            _currentToken = this.GetNextToken(nextTokenLexerState);

            return true;
        }

        /// <summary>
        /// Every category handler except TryParseLinksAndReferences only logs through
        /// Utilities.LogDebuggerError and returns false with a null field, so Parse returns null
        /// for the field types routed to them.
        /// </summary>
        private bool TryParseDateAndTime(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }

        /// <summary>
        /// The category is assigned before parsing so the out parameter is set even when the helper
        /// returns false.
        /// </summary>
        private bool TryParseDateAndTimeFormattingSwitch(out FormattingCategory switchType, out string argument)
        {
            switchType = FormattingCategory.DateAndTime;

            return this.TryParseFormattingSwitchHelper(TokenType.DateAndTimeFormattingSwitchStart, out argument);
        }

        private bool TryParseDocumentAutomation(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }

        private bool TryParseDocumentInformation(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }

        private bool TryParseDocumentProperty(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }

        private bool TryParseEquationsAndFormulas(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }

        /// <summary>
        /// Accepts an unquoted run or a quoted string. For the quoted form the opening quote is
        /// consumed with the quoted-string state so the content lexes verbatim. The content token
        /// is consumed with that state again so the lexer returns the closing quote, and the
        /// closing quote is consumed with Default so a following switch is recognised. Example:
        /// "page1" gives argument page1.
        /// </summary>
        private bool TryParseFieldArgument(out string argument)
        {
            if (_currentToken.Type == TokenType.TextOrIdentifier)
            {
                argument = _currentToken.Text;

                // Lexing the next token in Default lets a switch such as \l come right after an
                // unquoted argument.
                return this.TryConsumeCurrentToken(TokenType.TextOrIdentifier, LexerState.Default);
            }
            else if (this.TryConsumeCurrentToken(TokenType.DoubleQuote, LexerState.IsInQuotedString))
            {
                argument = _currentToken.Text;

                // An empty quoted string fails here, because the token after the opening quote is
                // already the closing quote rather than TextOrIdentifier. An unterminated string
                // fails on the final check, because at end of input the quoted state returns text
                // rather than a quote.
                return this.TryConsumeCurrentToken(TokenType.TextOrIdentifier, LexerState.IsInQuotedString) &&
                    this.TryConsumeCurrentToken(TokenType.DoubleQuote, LexerState.Default);
            }

            argument = null;

            return false;
        }

        /// <summary>
        /// Parses one switch of the form \name with an optional argument. The name drops the
        /// leading backslash, so "\l" becomes "l". A Null or any other token type ends the caller's
        /// loop.
        /// </summary>
        private bool TryParseFieldSpecificSwitch(out string switchType, out string argument)
        {
            if (_currentToken.Type != TokenType.FieldSpecificSwitchStart)
            {
                switchType = null;
                argument = null;

                return false;
            }

            switchType = _currentToken.Text.Substring(1);

            // The token after the switch name is lexed in ArgumentOrSwitchExpectedNext so an
            // argument spelled like a field keyword stays plain text.
            if (!this.TryConsumeCurrentToken(TokenType.FieldSpecificSwitchStart, LexerState.ArgumentOrSwitchExpectedNext))
            {
                argument = null;
                return false;
            }

            // The result is not checked: a switch with no argument, for example "\h" followed by
            // another switch or end of input, still counts as parsed with a null argument.
            this.TryParseFieldArgument(out argument);

            return true;
        }

        /// <summary>
        /// Dispatches on the first token to a category handler. Tokens not listed, such as PAGES,
        /// BYTES, the formula function tokens, Number and Null, fall to the end and make Parse
        /// return null.
        /// </summary>
        private bool TryParseFieldType(out Field field)
        {
            switch (_currentToken.Type)
            {
                case TokenType.CREATEDATE:
                case TokenType.DATE:
                case TokenType.EDITTIME:
                case TokenType.PRINTDATE:
                case TokenType.SAVEDATE:
                case TokenType.TIME:
                    return this.TryParseDateAndTime(out field);

                case TokenType.COMPARE:
                case TokenType.GOTOBUTTON:
                case TokenType.IF:
                case TokenType.MACROBUTTON:
                case TokenType.PRINT:
                case TokenType.PRIVATE:
                case TokenType.DOCVARIABLE:
                    return this.TryParseDocumentAutomation(out field);

                case TokenType.FILENAME:
                case TokenType.FILESIZE:
                case TokenType.LASTSAVEDBY:
                case TokenType.NUMCHARS:
                case TokenType.NUMPAGES:
                case TokenType.NUMWORDS:
                case TokenType.TEMPLATE:
                    return this.TryParseDocumentInformation(out field);

                case TokenType.AUTHOR:
                case TokenType.COMMENTS:
                case TokenType.DOCPROPERTY:
                case TokenType.KEYWORDS:
                case TokenType.SUBJECT:
                case TokenType.TITLE:
                    return this.TryParseDocumentProperty(out field);

                case TokenType.ADVANCE:
                // A field whose text starts with "=" is routed to the formula category.
                case TokenType.EqualsSign:
                case TokenType.SYMBOL:
                    return this.TryParseEquationsAndFormulas(out field);

                case TokenType.INDEX:
                case TokenType.RD:
                case TokenType.TA:
                case TokenType.TC:
                case TokenType.TOA:
                case TokenType.TOC:
                case TokenType.XE:
                    return this.TryParseIndexAndTables(out field);

                case TokenType.AUTOTEXT:
                case TokenType.AUTOTEXTLIST:
                case TokenType.BIBLIOGRAPHY:
                case TokenType.CITATION:
                case TokenType.HYPERLINK:
                // A field that starts with a quote is grouped with links and references.
                // TryParseLinksAndReferences has no case for it, so it logs and fails.
                case TokenType.DoubleQuote:
                case TokenType.INCLUDEPICTURE:
                case TokenType.INCLUDETEXT:
                case TokenType.LINK:
                case TokenType.NOTEREF:
                case TokenType.PAGEREF:
                case TokenType.QUOTE:
                case TokenType.REF:
                case TokenType.SHAPE:
                case TokenType.STYLEREF:
                    return this.TryParseLinksAndReferences(out field);

                // An unrecognised name, including a lower-case spelling of a known keyword, is
                // tried as a link or reference first and then as a user-defined field. Both
                // attempts log, so such input produces two log messages before Parse returns null.
                case TokenType.TextOrIdentifier:
                    if (this.TryParseLinksAndReferences(out field))
                        return true;

                    return this.TryParseUserDefinedField(out field);

                case TokenType.ADDRESSBLOCK:
                case TokenType.ASK:
                case TokenType.DATABASE:
                case TokenType.FILLIN:
                case TokenType.GREETINGLINE:
                case TokenType.MERGEFIELD:
                case TokenType.MERGEREC:
                case TokenType.MERGESEQ:
                case TokenType.NEXT:
                case TokenType.NEXTIF:
                case TokenType.SET:
                case TokenType.SKIPIF:
                    return this.TryParseMailMerge(out field);

                case TokenType.LISTNUM:
                case TokenType.PAGE:
                case TokenType.REVNUM:
                case TokenType.SECTION:
                case TokenType.SECTIONPAGES:
                case TokenType.SEQ:
                    return this.TryParseNumbering(out field);

                case TokenType.USERADDRESS:
                case TokenType.USERINITIALS:
                case TokenType.USERNAME:
                    return this.TryParseUserInformation(out field);

                case TokenType.FORMCHECKBOX:
                case TokenType.FORMDROPDOWN:
                case TokenType.FORMTEXT:
                    return this.TryParseFormField(out field);
            }

            field = null;

            return false;
        }

        /// <summary>
        /// At most one formatting switch is read per call. The lookahead type picks the category,
        /// and any other token leaves the stream untouched and returns false.
        /// </summary>
        private bool TryParseFormattingSwitch(out FormattingCategory switchType, out string argument)
        {
            switch (_currentToken.Type)
            {
                case TokenType.DateAndTimeFormattingSwitchStart:
                    return this.TryParseDateAndTimeFormattingSwitch(out switchType, out argument);

                case TokenType.NumericFormattingSwitchStart:
                    return this.TryParseNumericFormattingSwitch(out switchType, out argument);

                case TokenType.GeneralFormattingSwitchStart:
                    return this.TryParseGeneralFormattingSwitch(out switchType, out argument);
            }

            // Out parameters must be assigned; this category value means nothing when the method
            // returns false.
            switchType = FormattingCategory.DateAndTime;
            argument = null;
            return false;
        }

        /// <summary>
        /// Unlike a field-specific switch, a formatting switch needs an argument: if none follows,
        /// this returns false even though the switch token itself has been consumed.
        /// </summary>
        private bool TryParseFormattingSwitchHelper(TokenType startTokenType, out string argument)
        {
            if (_currentToken.Type != startTokenType)
            {
                argument = null;
                return false;
            }

            if (!this.TryConsumeCurrentToken(startTokenType, LexerState.ArgumentOrSwitchExpectedNext))
            {
                argument = null;
                return false;
            }

            // Example: \@ "d MMMM" gives the argument d MMMM with its space kept, and \*
            // MERGEFORMAT gives MERGEFORMAT as plain text because the state after the switch does
            // not recognise keywords.
            return this.TryParseSwitchArgument(out argument);
        }

        private bool TryParseFormField(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }

        private bool TryParseGeneralFormattingSwitch(out FormattingCategory switchType, out string argument)
        {
            switchType = FormattingCategory.General;

            return this.TryParseFormattingSwitchHelper(TokenType.GeneralFormattingSwitchStart, out argument);
        }

        private bool TryParseIndexAndTables(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }

        /// <summary>
        /// Builds the field for the three supported link types and logs for the rest. The field
        /// stays null on every false return, including when HYPERLINK or INCLUDEPICTURE lacks an
        /// argument.
        /// </summary>
        private bool TryParseLinksAndReferences(out Field field)
        {
            field = null;

            switch (_currentToken.Type)
            {
                case TokenType.HYPERLINK:
                    // The keyword is consumed in ArgumentOrSwitchExpectedNext so the address that
                    // follows is read as text, whether quoted or unquoted. Example: HYPERLINK
                    // "page1" \l top builds HyperlinkField("page1"), leaving \l as the lookahead
                    // for TryParseSwitches.
                    if (!this.TryConsumeCurrentToken(TokenType.HYPERLINK, LexerState.ArgumentOrSwitchExpectedNext))
                        return false;

                    string address;
                    if (!this.TryParseFieldArgument(out address))
                        return false;

                    field = new HyperlinkField(address);

                    return true;

                case TokenType.INCLUDEPICTURE:
                    if (!this.TryConsumeCurrentToken(TokenType.INCLUDEPICTURE, LexerState.ArgumentOrSwitchExpectedNext))
                        return false;

                    string fileName;
                    if (!this.TryParseFieldArgument(out fileName))
                        return false;

                    field = new IncludePictureField(fileName);

                    return true;

                // SHAPE takes no argument. Consuming it in ArgumentOrSwitchExpectedNext still lets
                // a following switch be lexed, while stray text after it becomes a
                // TextOrIdentifier that TryParseSwitches does not consume.
                case TokenType.SHAPE:
                    if (!this.TryConsumeCurrentToken(TokenType.SHAPE, LexerState.ArgumentOrSwitchExpectedNext))
                        return false;

                    field = new ShapeField();

                    return true;
            }

            // Reached for every other token routed here, including the keyword types this method
            // has no case for, DoubleQuote and TextOrIdentifier.
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            return false;
        }

        private bool TryParseMailMerge(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }

        private bool TryParseNumericFormattingSwitch(out FormattingCategory switchType, out string argument)
        {
            switchType = FormattingCategory.Numeric;

            return this.TryParseFormattingSwitchHelper(TokenType.NumericFormattingSwitchStart, out argument);
        }

        private bool TryParseNumbering(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }

        /// <summary>
        /// Same grammar and state sequence as TryParseFieldArgument: an unquoted run, or a quoted
        /// string whose content is read in the quoted-string state and whose closing quote is
        /// consumed with Default.
        /// </summary>
        private bool TryParseSwitchArgument(out string argument)
        {
            if (_currentToken.Type == TokenType.TextOrIdentifier)
            {
                argument = _currentToken.Text;

                return this.TryConsumeCurrentToken(TokenType.TextOrIdentifier, LexerState.Default);
            }
            else if (this.TryConsumeCurrentToken(TokenType.DoubleQuote, LexerState.IsInQuotedString))
            {
                argument = _currentToken.Text;

                return this.TryConsumeCurrentToken(TokenType.TextOrIdentifier, LexerState.IsInQuotedString) &&
                    this.TryConsumeCurrentToken(TokenType.DoubleQuote, LexerState.Default);
            }

            argument = null;

            return false;
        }

        /// <summary>
        /// Switches are applied in this order: any number of field-specific switches, at most one
        /// formatting switch, then any number of field-specific switches again. A second formatting
        /// switch stops parsing, and it and everything after it are ignored without making Parse
        /// fail. Each loop ends at the first token that is not a field-specific switch start.
        /// </summary>
        private void TryParseSwitches(Field field)
        {
            string switchType;
            string argument;
            while (this.TryParseFieldSpecificSwitch(out switchType, out argument))
            {
                field.ApplyFieldSpecificSwitch(switchType, argument);
            }

            FormattingCategory formattingCategory;
            if (this.TryParseFormattingSwitch(out formattingCategory, out argument))
            {
                field.ApplyFormattingSwitch(formattingCategory, argument);
            }

            while (this.TryParseFieldSpecificSwitch(out switchType, out argument))
            {
                field.ApplyFieldSpecificSwitch(switchType, argument);
            }
        }

        private bool TryParseUserDefinedField(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }

        private bool TryParseUserInformation(out Field field)
        {
            Utilities.LogDebuggerError("This field type is not supported.", 40, "Global");

            field = null;
            return false;
        }
        
        /// <summary>
        /// Lexing mode chosen by the parser for each token. Default recognises keywords, operators,
        /// numbers, quotes and switches. ArgumentOrSwitchExpectedNext recognises only quotes,
        /// switches and plain text runs. IsInQuotedString reads raw content up to a closing quote
        /// and skips no whitespace.
        /// </summary>
        private enum LexerState
            : byte
        {
            /// <summary>
            /// Used for the first token, after an argument, and after a closing quote, where a
            /// field keyword, operator or switch may appear.
            /// </summary>
            Default,
            /// <summary>
            /// Used right after a field keyword or switch start, so the argument that follows is
            /// never mistaken for a keyword token.
            /// </summary>
            ArgumentOrSwitchExpectedNext,
            /// <summary>
            /// Used between an opening quote and the closing quote, for the content and for the
            /// quote that ends it.
            /// </summary>
            IsInQuotedString,
        }

        /// <summary>
        /// Pairs a token type with its text. For most tokens the text is the raw slice of the field
        /// text. For quoted content it is the unescaped string, and for a Null token it is null.
        /// </summary>
        private struct Token
        {
            public readonly TokenType Type;
            public readonly string Text;

            public Token(TokenType type, string text = null)
            {
                this.Type = type;
                this.Text = text;
            }
        }

        /// <summary>
        /// Token kinds grouped by field category. TryParseFieldType maps the category groups to
        /// handlers. The later groups are produced by the lexer but not handled by the parser as
        /// field types, so a field starting with one of them yields null.
        /// </summary>
        private enum TokenType
            : byte
        {
            /// <summary>
            /// Signals end of input or a character the lexer cannot start a token with; its Text is
            /// null.
            /// </summary>
            Null,

            // Date and Time Fields
            CREATEDATE,
            DATE,
            EDITTIME,
            PRINTDATE,
            SAVEDATE,
            TIME,

            // Document Automation Fields
            COMPARE,
            DOCVARIABLE,
            GOTOBUTTON,
            IF,
            MACROBUTTON,
            PRINT,
            PRIVATE,

            // Document Information Fields
            FILENAME,
            FILESIZE,
            LASTSAVEDBY,
            NUMCHARS,
            NUMPAGES,
            NUMWORDS,
            TEMPLATE,

            // Document Property Fields
            AUTHOR,
            COMMENTS,
            DOCPROPERTY,
            KEYWORDS,
            SUBJECT,
            TITLE,

            // Equations and Formulas
            EqualsSign,
            ADVANCE,
            SYMBOL,

            // Index and Tables
            INDEX,
            RD,
            TA,
            TC,
            TOA,
            TOC,
            XE,

            // Links and Reference Fields
            AUTOTEXT,
            AUTOTEXTLIST,
            BIBLIOGRAPHY,
            CITATION,
            HYPERLINK,
            INCLUDEPICTURE,
            INCLUDETEXT,
            LINK,
            NOTEREF,
            PAGEREF,
            QUOTE,
            REF,
            SHAPE,
            STYLEREF,

            // Mail Merge Fields
            ADDRESSBLOCK,
            ASK,
            DATABASE,
            FILLIN,
            GREETINGLINE,
            MERGEFIELD,
            MERGEREC,
            MERGESEQ,
            NEXT,
            NEXTIF,
            SET,
            SKIPIF,
            
            // Numbering
            LISTNUM,
            PAGE,
            REVNUM,
            SECTION,
            SECTIONPAGES,
            SEQ,
            
            // User Information Fields
            USERADDRESS,
            USERINITIALS,
            USERNAME,
            
            // Form Fields
            FORMCHECKBOX,
            FORMDROPDOWN,
            FORMTEXT,

            // Misc
            Colon,
            Comma,
            NotEquals,
            LessThan,
            LessThanOrEqual,
            GreaterThan,
            GreaterThanOrEqual,

            /// <summary>
            /// Names the lexer recognises but TryParseFieldType does not route, so a field starting
            /// with one of them makes Parse return null.
            /// </summary>
            BYTES,
            CATEGORY,
            CHARACTERS,
            CHARACTERSWITHSPACES,
            COMPANY,
            CREATETIME,
            HYPERLINKBASE,
            LASTPRINTED,
            LASTSAVEDTIME,
            LINES,
            MANAGER,
            NAMEOFAPPLICATION,
            ODMADOCID,
            PAGES,
            PARAGRAPHS,
            REVISIONNUMBER,
            SECURITY,
            TOTALEDITINGTIME,
            WORDS,

            /// <summary>
            /// Produced both for an opening quote in the Default or argument states and for a
            /// closing quote in the quoted-string state; its text is the single quote character.
            /// </summary>
            DoubleQuote,
            OpenParen,
            CloseParen,

            // FieldArgs
            DateAndTimeFormattingSwitchStart,
            NumericFormattingSwitchStart,
            GeneralFormattingSwitchStart,
            /// <summary>
            /// The token text includes the leading backslash and the whole name, for example "\l";
            /// TryParseFieldSpecificSwitch removes the backslash.
            /// </summary>
            FieldSpecificSwitchStart,

            /// <summary>
            /// A period not followed by a digit; ".5" lexes as Number instead.
            /// </summary>
            Period,

            // Functions
            ABSFunc,
            ANDFunc,
            AVERAGEFunc,
            COUNTFunc,
            DEFINEDFunc,
            FALSE,
            INTFunc,
            MAXFunc,
            MINFunc,
            MODFunc,
            NOTFunc,
            ORFunc,
            PRODUCTFunc,
            ROUNDFunc,
            SIGNFunc,
            SUMFunc,
            TRUE,

            GeneralSwitch,
            Minus,
            Caret,
            Asterisk,
            Slash,
            Percent,
            Plus,
            Number,
            NumericSwitch,
            Semicolon,
            /// <summary>
            /// Produced for unquoted runs of text in the Default and argument states, and for the
            /// content of a quoted string in the quoted-string state.
            /// </summary>
            TextOrIdentifier,
        }
    }
}
