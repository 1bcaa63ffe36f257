using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection.QuickText;

namespace Infragistics.Documents.Reports.Report.QuickText
{
    #region class QuickText

    /// <summary>
    /// Represents an element of a report that shows a combination of text.
    /// </summary>
    internal class QuickText : Block, IQuickText
    {
        #region Fileds

        /// <summary>
        /// Raw text; it is broken into units on the first measure and broken again after Reset.
        /// </summary>
        private string _content;

        private Graphics.Font _font;
        private Graphics.Brush _brush;

        private TextAlignment _alignment;

        private float _indent;

        private float _interval;
        private bool _keepSolid;

        /// <summary>
        /// Null until the first measure; cleared once measuring ends so a later pass builds them
        /// again.
        /// </summary>
        private UnitCollection _units;
        /// <summary>
        /// Index of the first unit not yet laid out; it carries the position across page breaks.
        /// </summary>
        private int _marker;

        private object parent;
        #endregion Fileds

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the QuickText class.
        /// </summary>
        public QuickText(Report report, string content)
            : base(report)
        {
            // Defaults so that text can be measured even if no font or brush is ever set.
            _font = Fonts.Arial;
            _brush = Brushes.Black;

            _content = content;

            // Default alignment; the setter refuses null, so this field is never null.
            _alignment = new TextAlignment();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the alignment of any segment of a text.
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown when the value parameter is set to null.</exception>
        public TextAlignment Alignment
        {
            get { return _alignment; }
            set
            {
                // Rejecting null here lets Align read Horizontal and Vertical with no check.
                if (value == null)
                    throw new ArgumentNullException();

                _alignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the brush with which to draw a text.
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown when the value parameter is set to null.</exception>
        public Graphics.Brush Brush
        {
            get { return _brush; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                _brush = value;
            }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Content => _content;

        /// <summary>
        /// Gets or sets a font with which to draw a text.
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown when the value parameter is set to null.</exception>
        public Graphics.Font Font
        {
            get { return _font; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                _font = value;
            }
        }

        /// <summary>
        /// Gets or sets the indent of the first line of a text.
        /// </summary>
        public float Indent
        {
            get { return _indent; }
            set { _indent = value; }
        }

        /// <summary>
        /// Gets or sets the interval between lines of a text.
        /// </summary>
        public float Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether lines of a text are keeped solud.
        /// </summary>
        public bool KeepSolid
        {
            get { return _keepSolid; }
            set { _keepSolid = value; }
        }

        /// <summary>
        /// Gets the object to which the element belongs.
        /// </summary>
        public object Parent => parent;

        /// <summary>
        /// Initializes the parent of the element.
        /// </summary>
        /// <param name="parent">An object.</param>
        /// <exception cref="ArgumentNullException">Thrown when the parent parameter is set to null.</exception>
        public void InitializeParent(object parent)
        {
            // The parent may be set to null only by leaving it unset, never through this method.
            if (parent == null)
                throw new ArgumentNullException("parent");
            this.parent = parent;
        }
        #endregion Properties


        #region abstract class Block

        /// <summary>
        /// Returns the result of the measuring of space necessary to show an element.
        /// </summary>
        /// <param name="composition">A composition in which the element is placed.</param>
        /// <param name="graphics">A graphics object.</param>
        /// <param name="mode">A measure mode.</param>
        public override MeasureResult Measure(Infragistics.Documents.Reports.Report.Projection.Composition composition, IGraphics graphics, MeasureMode mode)
        {
            // Set in the Create state and then used by Layout or Flush on a later pass of the
            // loop.
            QuickTextComposition body = null;

            // Font and char spacing must be set before any char widths are measured.
            graphics.Font = _font;
            graphics.CharSpacing = 0;
            // A state machine; it returns early on a break, keeping _state so the next call
            // resumes where it stopped.
            while (_state != MeasureState.End)
            {
                MeasureState state = _state;
                switch (state)
                {
                    case MeasureState.Start:
                        // A plain start is not a fresh break; a second break in keep-solid mode
                        // still moves the text to the next page.
                        _freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;

                            case MeasureMode.Flush:
                                // Flush only lays out text when some height is left; otherwise it
                                // ends with no output.
                                if (composition.ResidualHeight > 0)
                                    _state = MeasureState.Create;
                                else
                                    _state = MeasureState.End;
                                break;

                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                break;
                        }
                        if (_state == MeasureState.End)
                            continue;
                        // Units are built once and reused across page breaks until measuring ends.
                        if (_units == null)
                            _units = ComposeUnits(_content, graphics);
                        continue;

                    case MeasureState.FreshBreak:
                        // Marks that the text has already been pushed to a fresh page, so a
                        // further failure is not pushed again.
                        _freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                continue;

                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0)
                                    _state = MeasureState.Create;
                                else
                                    _state = MeasureState.End;
                                continue;

                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                continue;
                        }
                        continue;

                    case MeasureState.CheckOffset:
                        // Even zero lines need room for the top and bottom margins; with no
                        // margins the offset is 0.
                        float offsetY = _margins != null ? _margins.Top + _margins.Bottom : 0;
                        if (composition.ResidualHeight < offsetY)
                        {
                            _state = MeasureState.FreshBreak;
                            // Too little room for the margins alone, so the whole element moves to
                            // the next page.
                            return MeasureResult.BreakBefore;
                        }
                        else
                            _state = MeasureState.Create;
                        continue;

                    case MeasureState.Create:
                        body = new QuickTextComposition(_font, _brush);
                        // The body is built before anyone knows if it fits; it is added to the
                        // composition only once layout succeeds.
                        body.Fake = true;
                        body.Parent = composition;
                        if (_margins != null)
                        {
                            body.Left = composition.Scene.Left + _margins.Left;
                            // The body sits below what the composition has already filled, inset
                            // by the margins.
                            body.Top = composition.Scene.Top + composition.ActiveHeight + _margins.Top;
                            body.Width = composition.Scene.Width - _margins.Left - _margins.Right;
                            // Example: 100 residual with margins 5 and 5 gives a body 90 high.
                            body.Height = composition.ResidualHeight - _margins.Top - _margins.Bottom;
                        }
                        else
                        {
                            body.Left = composition.Scene.Left;
                            body.Top = composition.Scene.Top + composition.ActiveHeight;
                            body.Width = composition.Scene.Width;
                            body.Height = composition.ResidualHeight;
                        }
                        body.Margins = _margins;
                        // Recomputes the scene after the bounds change, before any line is
                        // composed.
                        body.ResetScene();
                        if (mode == MeasureMode.Normal)
                            _state = MeasureState.Layout;
                        else
                            _state = MeasureState.Flush;
                        continue;

                    case MeasureState.Layout:
                        bool fBreakContent = false;
                        // Layout works on a copy, so _marker moves on only after the body is
                        // added.
                        int markerCopy = _marker;
                        if (_keepSolid)
                        {
                            MeasureResult result = ComposeBody(body, graphics, _units, _indent, _interval, ref markerCopy, false);
                            if (result == MeasureResult.BreakBefore)
                            {
                                this._state = MeasureState.FreshBreak;
                                return MeasureResult.BreakBefore;
                            }
                            else if (result == MeasureResult.ContentBreak)
                            {
                                // Keep-solid text that does not fit moves whole to a new page
                                // once; on a fresh page it is split instead, to avoid an endless
                                // run of breaks.
                                if (_freshBreak == false)
                                {
                                    this._state = MeasureState.FreshBreak;
                                    return MeasureResult.BreakBefore;
                                }
                                fBreakContent = true;
                            }
                        }
                        else
                        {
                            MeasureResult result = ComposeBody(body, graphics, _units, _indent, _interval, ref markerCopy, false);
                            if (result != MeasureResult.Ok)
                            {
                                // Not even the first line fits on a fresh page, so it is laid out
                                // forcibly to ensure progress.
                                if (_freshBreak && result == MeasureResult.BreakBefore)
                                {
                                    // Drops lines left by the failed attempt before the forced
                                    // pass.
                                    body.Lines.Clear();
                                    ComposeBody(body, graphics, _units, _indent, _interval, ref markerCopy, true);
                                }
                                else if (result == MeasureResult.BreakBefore)
                                {
                                    this._state = MeasureState.FreshBreak;
                                    return MeasureResult.BreakBefore;
                                }
                                else
                                    fBreakContent = true;
                            }
                        }
                        composition.Content.Add(body);
                        // Shrinks the body to the height it really used, so later elements follow
                        // straight after it.
                        if (body.ResidualHeight > 0)
                            body.Height -= body.ResidualHeight;
                        body.ResetScene();
                        // The first-line indent applies only when this body starts the text.
                        bool start = (this._marker == 0);
                        // Justify skips the last line only when this body holds the end of the
                        // text.
                        bool end = (markerCopy == _units.Count);
                        Align(body, this._indent, this._interval, this._alignment.Horizontal, this._alignment.Vertical, start, end);
                        composition.ActiveHeight += body.Height;
                        if (_margins != null)
                            composition.ActiveHeight += _margins.Top + _margins.Bottom;
                        if (_report.FileBuffer != null)
                            body.Attach(_report.FileBuffer);
                        // Moved only after the body is added, so a break returned earlier repeats
                        // the same units.
                        _marker = markerCopy;
                        if (fBreakContent)
                        {
                            this._state = MeasureState.FreshBreak;
                            // The rest of the text continues on the next page from the new
                            // _marker.
                            return MeasureResult.ContentBreak;
                        }
                        else
                            this._state = MeasureState.End;
                        continue;

                    case MeasureState.Flush:
                        int marker = this._marker;
                        // Flush lays out every remaining unit whatever the residual height.
                        ComposeBody(body, graphics, _units, _indent, _interval, ref marker, true);
                        composition.Content.Add(body);
                        if (body.ResidualHeight > 0)
                            body.Height -= body.ResidualHeight;
                        body.ResetScene();
                        bool start2 = (this._marker == 0);
                        bool end2 = (marker == _units.Count);
                        Align(body, this._indent, this._interval, this._alignment.Horizontal, this._alignment.Vertical, start2, end2);
                        composition.ActiveHeight += body.Height;
                        if (_margins != null)
                            composition.ActiveHeight += _margins.Top + _margins.Bottom;
                        this._marker = marker;
                        if (_report.FileBuffer != null)
                            body.Attach(_report.FileBuffer);
                        this._state = MeasureState.End;
                        continue;

                    default:
                        continue;
                }
            }
            // Frees the units so a later measure builds them again from _content.
            _units = null;
            return MeasureResult.Ok;
        }

        /// <summary>
        /// Sends the element to visitor object for processing.
        /// </summary>
        /// <param name="visitor">Type of report visitor.</param>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            visitor.Exit(this);
        }

        /// <summary>
        /// Resets all processing, preserving initial values.
        /// </summary>
        public override void Reset()
        {
            // Both must be cleared together; a kept marker with rebuilt units would skip text.
            _units = null;
            _marker = 0;
            base.Reset();
        }

        /// <summary>
        /// Gets the type of element.
        /// </summary>
        public override ElementType Type => ElementType.QuickText;

        #endregion abstract class Block

        #region Other Methods

        /// <summary>
        /// Aligns a multi-lined text body.
        /// </summary>
        /// <param name="body">A text body.</param>
        /// <param name="indent">An indent of the first line.</param>
        /// <param name="interval">An interval between lines.</param>
        /// <param name="h">A horizontal alignment.</param>
        /// <param name="v">A vertical alignment.</param>
        /// <param name="first">A value indicating whether the body starts the text.</param>
        /// <param name="last">A value indicating whether the body ends the text.</param>
        public static void Align(QuickTextComposition body, float indent, float interval, Alignment h, Alignment v, bool first, bool last)
        {
            // Clearing of extra width
            foreach (Line line in body.Lines)
                foreach (Unit unit in line.Units)
                    unit.ExtraWidth = 0;

            // Every horizontal mode measures against the scene width, not the composition.
            float areaWidth = body.Scene.Width;
            switch (h)
            {
                case Infragistics.Documents.Reports.Report.Alignment.Left:
                    {
                        // Aligning of each line by left side
                        foreach (Line line in body.Lines)
                        {
                            // Only the first line of the text gets the indent; first is cleared
                            // once it is used.
                            line.Indent = 0;
                            if (first)
                            {
                                line.Indent += indent;
                                first = false;
                            }
                        }
                        break;
                    }

                case Infragistics.Documents.Reports.Report.Alignment.Center:
                    {
                        // Aligning of each line by center
                        foreach (Line line in body.Lines)
                        {
                            // Example: area 200 and active width 150 gives an indent of 25.
                            line.Indent = (areaWidth - line.ActiveWidth) / 2;
                            if (first)
                            {
                                line.Indent += indent;
                                first = false;
                            }
                        }
                        break;
                    }

                case Infragistics.Documents.Reports.Report.Alignment.Right:
                    {
                        // Aligning of each line by right side
                        foreach (Line line in body.Lines)
                        {
                            // A line wider than the area gets a negative indent.
                            line.Indent = areaWidth - line.ActiveWidth;
                            if (first)
                            {
                                line.Indent += indent;
                                first = false;
                            }
                        }
                        break;
                    }

                case Infragistics.Documents.Reports.Report.Alignment.Justify:
                    {
                        int lineCount = body.Lines.Count;
                        foreach (Line line in body.Lines)
                        {
                            lineCount--;
                            // Lines ended by an EOL, and the last line of the text, are not
                            // stretched.
                            if (!line.Wrapped && !(last && lineCount == 0))
                            {
                                // JUSTIFY
                                UnitCollection list = line.Units;
                                // The slack goes into the gaps between active units, which is one
                                // fewer than the count.
                                int marker = line.ActiveCount - 1;
                                if (marker > 0)
                                {
                                    // Example: area 200, active 170 and 4 active units gives 10
                                    // extra after each of the first 3.
                                    float shift = (areaWidth - line.ActiveWidth) / marker;
                                    for (int i = 0; i < marker; i++)
                                    {
                                        Unit unit = list[i];
                                        unit.ExtraWidth = shift;
                                    }
                                }
                            }
                            // Indenting of first line
                            line.Indent = 0;
                            if (first)
                            {
                                line.Indent += indent;
                                first = false;
                            }
                        }
                        break;
                    }
            }
            //Tuning line spacing
            body.Interval = interval;
            switch (v)
            {
                case Infragistics.Documents.Reports.Report.Alignment.Middle:
                    // ResidualHeight is the unused height of the body.
                    body.OffsetY = body.ResidualHeight / 2;
                    break;
                case Infragistics.Documents.Reports.Report.Alignment.Bottom:
                    body.OffsetY = body.ResidualHeight;
                    break;
                case Infragistics.Documents.Reports.Report.Alignment.Justify:
                    int lineCount = body.Lines.Count;
                    // A single line cannot be spread out; dividing by lineCount - 1 needs at least
                    // two lines.
                    if (lineCount > 1)
                        body.Interval = (body.Scene.Height - body.LineHeight * lineCount) / (lineCount - 1);
                    break;
            }
        }

        #endregion Other Methods

        #region Static Methods

        /// <summary>
        /// Composes a text body.
        /// </summary>
        /// <param name="body">A text body.</param>
        /// <param name="graphics">A graphics object.</param>
        /// <param name="units">A collection of units.</param>
        /// <param name="indent">An indent of the first line.</param>
        /// <param name="interval">An interval between lines.</param>
        /// <param name="marker">An index of the first unit to compose.</param>
        /// <param name="flush">A value indicating whether all units are composed regardless of the residual height.</param>
        /// <returns>A measure result.</returns>
        public static MeasureResult ComposeBody(QuickTextComposition body, Graphics.IGraphics graphics, UnitCollection units, float indent, float interval, ref int marker, bool flush)
        {
            // Units are fitted against the scene width, not the full composition width.
            float areaWidth = body.Scene.Width;

            // Initialization of active line
            Line line = new Line();
            float lineWidth = 0;

            // Calculation of height of line
            float lineHeight = graphics.FontMetrics.Height;
            // Every line has the same height, taken from the current font.
            body.LineHeight = lineHeight;

            // Initialization of counters of lines and units
            int unitCount = 0;
            int activeUnitCount = 0;

            // Flag for initial lines
            bool firstLine = true;

            // The first-line indent counts only when composing from the very start of the text.
            if (marker == 0)
            {
                // Adding of the First Line indent
                lineWidth += indent;
            }
            line.ActiveWidth = lineWidth;

            int currentUnitIndex = marker;
            int currentUnitCount = units.Count;

            #region Loop of composing

            while (currentUnitIndex < currentUnitCount)
            {
                Unit current = units[currentUnitIndex];
                lineWidth += current.Width;

                if (current.Type == UnitType.Word)
                {
                    #region Word Wrapping

                    // A word overflows the line; spaces and EOLs are never broken.
                    if (lineWidth > areaWidth)
                    {
                        // Roll back
                        lineWidth -= current.Width;
                        bool split = false;
                        // A word is broken only when it is alone on the line or wider than the
                        // whole area; otherwise it moves to the next line.
                        if (unitCount == 0 || current.Width > body.Scene.Width)
                        {
                            // Splitting current word into two words: the line end word and the new line word
                            Word currentWord = (Word)current;
                            Word startWord = new Word();
                            Word endWord = new Word();
                            // With unitCount == 0 at least one char is kept, so the loop always
                            // moves forward.
                            SplitWord(graphics, currentWord, startWord, endWord, areaWidth - lineWidth, unitCount == 0);

                            if (startWord.Width > 0)
                            {
                                // Adding the first part of the current word to current line
                                line.Units.Add(startWord);
                                lineWidth += startWord.Width;
                                line.ActiveWidth = lineWidth;
                                activeUnitCount = unitCount;
                            }
                            // The original word is replaced in the unit list, so a later pass sees
                            // the pieces.
                            units.RemoveAt(currentUnitIndex);
                            units.Insert(currentUnitIndex, startWord);

                            // Adding the second part of the current word as new current word
                            if (endWord.Width > 0)
                            {
                                units.Insert(currentUnitIndex + 1, endWord);
                                // The list grew by one, so the loop bound must grow with it.
                                currentUnitCount++;
                            }

                            split = true;
                        }
                        line.ActiveCount = activeUnitCount + 1;

                        // Checked before the line is added, so a page break leaves the body
                        // unchanged.
                        if (!flush && body.ResidualHeight < lineHeight)
                        {
                            // Cancellation of manual split, if has been, for any future residual processing
                            if (split)
                            {
                                // Removes both pieces and puts the original back, so the next page
                                // breaks the word again using its own width.
                                units.RemoveAt(currentUnitIndex);
                                units.RemoveAt(currentUnitIndex);
                                units.Insert(currentUnitIndex, current);
                            }
                            if (firstLine)
                                return MeasureResult.BreakBefore;
                            else
                                return MeasureResult.ContentBreak;
                        }
                        // Adding the current line into the body
                        body.ActiveHeight += lineHeight + interval;
                        body.Lines.Add(line);
                        firstLine = false;

                        // Initialization of a new current line
                        line = new Line();
                        lineWidth = 0;
                        unitCount = 0;
                        activeUnitCount = 0;

                        // Restoring of the current index to continue word adding from the new line beginning
                        if (split)
                        {
                            // Adding the second part of the single word
                            line.ActiveWidth = lineWidth;
                            // Skips the piece that was placed; the next pass starts the new line
                            // with the remaining part.
                            currentUnitIndex++;
                            marker = currentUnitIndex;
                            continue;
                        }
                        // The word cannot fit even on an empty line, so the loop takes it again
                        // and breaks it there.
                        if (lineWidth + current.Width > areaWidth)
                        {
                            // Adding the current word to a new line, but without total adding to that single line
                            line.ActiveWidth = lineWidth;
                            // Marker goes back one because the index moves forward at the end of
                            // the loop.
                            marker = currentUnitIndex - 1;
                            continue;
                        }
                        // Adding the current word to a new line
                        lineWidth += current.Width;
                        line.ActiveWidth = lineWidth;
                        marker = currentUnitIndex;
                    }
                    else
                    {
                        // Fixing active width of the current line and number of active units
                        line.ActiveWidth = lineWidth;
                        // Only units up to the last word that fits count for alignment, so
                        // trailing spaces are not stretched.
                        activeUnitCount = unitCount;
                    }
                    #endregion Word Wrapping
                }

                // Adding unit to the line
                line.Units.Add(current);
                unitCount++;

                #region End of Line

                if (current.Type == UnitType.EOL)
                {
                    // Adding the current line into the page
                    line.Wrapped = true;
                    line.ActiveCount = activeUnitCount + 1;
                    if (!flush && body.ResidualHeight < lineHeight)
                    {
                        if (firstLine)
                            return MeasureResult.BreakBefore;
                        else
                            return MeasureResult.ContentBreak;
                    }
                    body.ActiveHeight += lineHeight;
                    // No interval is added after the final EOL of the text.
                    if (currentUnitIndex < currentUnitCount - 1)
                        body.ActiveHeight += interval;
                    body.Lines.Add(line);
                    firstLine = false;
                    // Initialization of a new current line
                    line = new Line();
                    lineWidth = 0;
                    marker = currentUnitIndex + 1;
                    unitCount = 0;
                    activeUnitCount = 0;
                }
                #endregion End of Line

                currentUnitIndex++;
            }
            #endregion Loop of composing

            // Adding of last line
            if (line.Units.Count > 0)
            {
                line.ActiveCount = activeUnitCount + 1;
                if (!flush && body.ResidualHeight < lineHeight)
                {
                    if (firstLine)
                        return MeasureResult.BreakBefore;
                    else
                        return MeasureResult.ContentBreak;
                }
                body.ActiveHeight += lineHeight;
                body.Lines.Add(line);
                firstLine = false;
            }

            // Tells the caller how far composing went, so the next call resumes there.
            marker = currentUnitIndex;

            return MeasureResult.Ok;
        }

        /// <summary>
        /// Composes a collection of units.
        /// </summary>
        /// <param name="content">A text.</param>
        /// <param name="graphics">A graphics object.</param>
        public static UnitCollection ComposeUnits(string content, Graphics.IGraphics graphics)
        {
            UnitCollection units = new UnitCollection();

            Word word = null;
            char prev = '\0';
            foreach (char ch in content)
            {
                // Every char is measured, even line ends, whose measured width is not used.
                float cw = graphics.GetCharWidth(ch);
                switch (ch)
                {
                    case '\n':
                    case '\r': // EOL adding
                        {
                            // A carriage return followed by a line feed makes a single line end.
                            if (ch == '\n' && prev == '\r')
                                break;
                            EOL eol = new EOL();
                            // Line ends get a fixed width of 10, not a measured width.
                            eol.Width = 10;
                            units.Add(eol);
                            // A separator ends the current word, so the next char starts a new
                            // one.
                            word = null;
                            break;
                        }

                    case '\t':
                    case ' ': // Space adding
                        {
                            Space space = new Space();
                            space.Width = cw;
                            units.Add(space);
                            word = null;
                            break;
                        }

                    default: // Char adding
                        if (word == null) // If there is no current word, new one creating
                        {
                            word = new Word();
                            units.Add(word);
                        }
                        word.Width += cw;
                        word.Text.Add(ch);
                        break;
                }
                prev = ch;
            }

            // Empty content still gives one empty word, so one line with a real height is laid
            // out.
            if (units.Count == 0)
            {
                // Adding the empty word that is responsible for vertical metrics after report inserting
                units.Add(new Word());
                return units;
            }

            return units;
        }

        #endregion Static Methods

        #region Auxiliary

        private static void SplitWord(Graphics.IGraphics graphics, Word word, Word wordStart, Word wordEnd, float width, bool first)
        {
            bool start = true;
            float wordWidth = 0;
            foreach (char ch in word.Text)
            {
                float cw = graphics.GetCharWidth(ch);
                if (start)
                {
                    wordWidth += cw;
                    // The first char is always kept when first is set, so a char wider than the
                    // line still moves forward.
                    if (wordWidth <= width || first)
                    {
                        wordStart.Text.Add(ch);
                        wordStart.Width = wordWidth;
                        first = false;
                    }
                    else
                        start = false;
                }
                if (!start)
                {
                    wordEnd.Text.Add(ch);
                    wordEnd.Width += cw;
                }
            }
        }

        #endregion Auxiliary
    }
    #endregion class QuickText
}
