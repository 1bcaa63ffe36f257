/*
 * Holds a report text block's content as a list of atoms (characters, images, date/time, page
 * numbers, leaders, merge codes and targets) and lays it out into lines inside one or more page
 * compositions. The Add methods only append atoms; layout happens in Measure, which runs a state
 * machine that first calls ComposeUnits to turn the atoms into measured words, separators,
 * leaders, inline images and floating frames, then calls ComposeBody to fill a TextComposition
 * with lines until height runs out, then calls Align to set indents, justification spacing, target
 * positions and vertical offset. Progress between calls is kept in _marker (next unit and lines
 * produced so far) and _frames (floating frames not yet placed). A BreakBefore or ContentBreak
 * result therefore lets the caller call Measure again on a new composition and continue where it
 * stopped. GetBounds gives the minimum and maximum width used for auto width, and Reset discards
 * all layout state while keeping the atoms.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Text.Atoms;
using Infragistics.Documents.Reports.Report.Text.Blocks;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Text;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Text
{
    /// <summary>
    /// Layout state (_units, _frames, _marker, _firstBody and the inherited _state) survives
    /// between Measure calls, so one instance can be laid out across several compositions before it
    /// reaches MeasureState.End.
    /// </summary>
    internal class Text : DecoratedBlock, IText
	{
		#region Static

		/// <summary>
		/// Shared by every instance: the Style getter clones it before handing it out, but
		/// StyleResolved returns this object itself, so anything reached through StyleResolved must
		/// not be modified or every text without its own style would change.
		/// </summary>
		private static Style _defaultStyle = new Style(new Font("Arial", 12f), new SolidColorBrush(Colors.Black));
		/// <summary>
		/// A single reader instance serves AddRichContent for all texts.
		/// </summary>
		private static HTMLReader _htmlReader = new HTMLReader();

		/// <summary>
		/// Returned by the internal *Resolved getters when no value was set, so layout can read
		/// settings without creating and storing a per-text object as the public getters do.
		/// </summary>
		private static Indents DefaultIndents = new Indents();
		private static Tabs DefaultTabs = new Tabs();
		private static TextAlignment DefaultAlignment = new TextAlignment();

		#endregion // Static

		#region Implementation

		private Style _style;
		private TextHeading _heading;
		private string _caption;
		private TextAlignment _alignment;
		private float _interval;
		private Indents _indents;
		private Tabs _tabs;
		private TextLineNumbering _lineNumbering;
		private int _firstLineNumber;
		/// <summary>
		/// Only updated at the end of Measure, and only while LineNumbering is set.
		/// </summary>
		private int _lastLineNumber;
		private FirstLetter _firstLetter;
		private bool _keepSolid;
		private TextPattern _pattern;
		/// <summary>
		/// Content in insertion order; every Add method appends here and ComposeUnits reads it
		/// front to back.
		/// </summary>
		private AtomCollection _atoms;
		/// <summary>
		/// Units built from the atoms for the current layout; null until GetBounds or Measure
		/// composes them, and set back to null once Measure returns Ok.
		/// </summary>
		private UnitCollection _units;
		/// <summary>
		/// Floating frames that ComposeBody could not place yet; carried into the next body and
		/// cleared by Reset.
		/// </summary>
		private FrameCollection _frames;
		/// <summary>
		/// First composition produced by Measure; GetDestination reads its page and top position.
		/// </summary>
		private TextComposition _firstBody;
		/// <summary>
		/// Continuation point between Measure calls: index of the next unit to lay out and the
		/// number of lines already produced.
		/// </summary>
		private Marker _marker;
		private object parent;

		/// <summary>
		/// Style, alignment, indents and tabs stay null here, so the Resolved getters return the
		/// shared defaults until a caller sets or reads the public property.
		/// </summary>
		public Text(Report report) : base(report)
		{
			_heading = TextHeading.Normal;
			_atoms = new AtomCollection();
			_frames = new FrameCollection();
			_marker = new Marker();
		}

		#region Public Members

		public static Style DefaultStyle
		{
			get
			{
				return _defaultStyle;
			}
		}

		/// <summary>
		/// The getter creates and keeps its own instance on first read so callers can edit it in
		/// place; the setter rejects null, so once set the field stays non-null.
		/// </summary>
		public TextAlignment Alignment
		{
			get
			{
				if (_alignment == null)
				{
					_alignment = new TextAlignment();
				}

				return _alignment;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_alignment = value;
			}
		}

		/// <summary>
		/// Non-allocating read for layout code: falls back to the shared default when nothing was
		/// ever assigned.
		/// </summary>
		internal TextAlignment AlignmentResolved
		{
			get
			{
				if (_alignment == null)
				{
					return DefaultAlignment;
				}
				
				return _alignment;
			}
		}

		public AtomCollection Atoms
		{
			get
			{
				return _atoms;
			}
		}

		public string Caption
		{
			get
			{
				return _caption;
			}
			set
			{
				_caption = value;
			}
		}

		public FirstLetter FirstLetter
		{
			get
			{
				return _firstLetter;
			}
			set
			{
				_firstLetter = value;
			}
		}

		public TextHeading Heading
		{
			get
			{
				return _heading;
			}
			set
			{
				_heading = value;
			}
		}

		/// <summary>
		/// Unlike Alignment and Tabs, the setter accepts null; that sends IndentsResolved back to
		/// the shared default, and the next read of this getter creates a fresh instance.
		/// </summary>
		public Indents Indents
		{
			get
			{
				if (_indents == null)
				{
					_indents = new Indents();
				}

				return _indents;
			}
			set
			{
				_indents = value;
			}
		}

		internal Indents IndentsResolved
		{
			get
			{
				if (_indents == null)
				{
					return DefaultIndents;
				}

				return _indents;
			}
		}

		public float Interval
		{
			get
			{
				return _interval;
			}
			set
			{
				_interval = value;
			}
		}

		public bool KeepSolid
		{
			get
			{
				return _keepSolid;
			}
			set
			{
				_keepSolid = value;
			}
		}

		public int LastLineNumber
		{
			get
			{
				return _lastLineNumber;
			}
		}

		public TextLineNumbering LineNumbering
		{
			get
			{
				return _lineNumbering;
			}
			set
			{
				_lineNumbering = value;
			}
		}

		public object Parent
		{
			get
			{
				return parent;
			}
		}

		public TextPattern Pattern
		{
			get
			{
				return _pattern;
			}
		}

		/// <summary>
		/// The first read clones the shared default so later edits affect only this text; assigning
		/// null returns the text to the shared default.
		/// </summary>
		public Style Style
		{
			get
			{
				if (_style == null)
				{
					_style = _defaultStyle.Clone();
				}

				return _style;
			}
			set
			{
				_style = value;
			}
		}

		/// <summary>
		/// Used as the style of content added without an explicit style. The atom keeps whatever
		/// object this returns at the time of the call, so setting Style afterwards does not
		/// restyle content already added.
		/// </summary>
		public Style StyleResolved
		{
			get
			{
				if (_style == null)
				{
					return _defaultStyle;
				}

				return _style;
			}
		}

		public Tabs Tabs
		{
			get
			{
				if (_tabs == null)
				{
					_tabs = new Tabs();
				}

				return _tabs;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_tabs = value;
			}
		}

		internal Tabs TabsResolved
		{
			get
			{
				if (_tabs == null)
				{
					return DefaultTabs;
				}

				return _tabs;
			}
		}

		/// <summary>
		/// All single-character overloads end in the four-argument form.
		/// </summary>
		public void AddContent(char ch)
		{
			AddContent(ch, StyleResolved, null);
		}

		public void AddContent(char ch, Style style)
		{
			AddContent(ch, style, null);
		}

		public void AddContent(char ch, Hyperlink hyperlink)
		{
			AddContent(ch, StyleResolved, hyperlink);
		}

		/// <summary>
		/// A null style is replaced by the style in effect right now, so each Char atom always
		/// carries a non-null style.
		/// </summary>
		public void AddContent(char ch, Style style, Hyperlink hyperlink)
		{
			if (style == null)
			{
				style = StyleResolved;
			}

			_atoms.Add(new Infragistics.Documents.Reports.Report.Text.Atoms.Char(ch, style, hyperlink));
		}

		/// <summary>
		/// Array overloads convert to a string and reuse the string path, so they get the same
		/// line-ending handling.
		/// </summary>
		public void AddContent(char[] text)
		{
			AddContent(new String(text), StyleResolved, null);
		}

		public void AddContent(char[] text, Style style)
		{
			AddContent(new String(text), style, null);
		}

		public void AddContent(char[] text, Hyperlink hyperlink)
		{
			AddContent(new String(text), StyleResolved, hyperlink);
		}

		public void AddContent(char[] text, Style style, Hyperlink hyperlink)
		{
			AddContent(new String(text), style, hyperlink);
		}

		public void AddContent(string text)
		{
			AddContent(text, StyleResolved, null);
		}

		public void AddContent(string text, Style style)
		{
			AddContent(text, style, null);
		}

		public void AddContent(string text, Hyperlink hyperlink)
		{
			AddContent(text, StyleResolved, hyperlink);
		}

		/// <summary>
		/// Main string path: rejects a null string, resolves a null style, then appends one Char
		/// atom per character, all sharing the same style and hyperlink.
		/// </summary>
		public void AddContent(string text, Style style, Hyperlink hyperlink)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			if (style == null)
			{
				style = StyleResolved;
			}

			// ComposeUnits turns both '\r' and '\n' into line-end separators, so without this step
			// "a\r\nb" would give an empty line between "a" and "b"; after it the text is "a\rb"
			// with a single break.
			text = text.Replace("\r\n", "\r");

			char[] chars = Utilities.GetUnicodeSafeCharArray(text);
			foreach (char ch in chars)
			{
				_atoms.Add(new Infragistics.Documents.Reports.Report.Text.Atoms.Char(ch, style, hyperlink));
			}
		}

		/// <summary>
		/// Image overloads default to no explicit size, no indents and ImageAlignment.Bottom, and
		/// all end in the five-argument form.
		/// </summary>
		public void AddContent(Infragistics.Documents.Reports.Graphics.Image image)
		{
			AddContent(image, null, null, ImageAlignment.Bottom, null);
		}

		public void AddContent(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Size size)
		{
			AddContent(image, size, null, ImageAlignment.Bottom, null);
		}

		public void AddContent(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Report.Indents indents)
		{
			AddContent(image, null, indents, ImageAlignment.Bottom, null);
		}

		public void AddContent(Infragistics.Documents.Reports.Graphics.Image image, ImageAlignment alignment)
		{
			AddContent(image, null, null, alignment, null);
		}

		public void AddContent(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment)
		{
			AddContent(image, null, indents, alignment, null);
		}

		public void AddContent(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Size size, ImageAlignment alignment)
		{
			AddContent(image, size, null, alignment, null);
		}

		public void AddContent(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Size size, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment)
		{
			AddContent(image, size, indents, alignment, null);
		}

		public void AddContent(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Size size, ImageAlignment alignment, Hyperlink hyperlink)
		{
			AddContent(image, size, null, alignment, hyperlink);
		}

		/// <summary>
		/// A null size is derived from the image's pixel dimensions through
		/// Converter.PixelsToPoints, and null indents become a new Indents, so ComposeUnits can add
		/// indents to the size without null checks.
		/// </summary>
		public void AddContent(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Size size, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment, Hyperlink hyperlink)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}

			if (size == null)
			{
				size = new Infragistics.Documents.Reports.Graphics.Size(Documents.Reports.Utils.Converter.PixelsToPoints(image.Width), Documents.Reports.Utils.Converter.PixelsToPoints(image.Height));
			}

			if (indents == null)
			{
				indents = new Infragistics.Documents.Reports.Report.Indents();
			}

			_atoms.Add(new Infragistics.Documents.Reports.Report.Text.Atoms.Image(image, size, indents, alignment, hyperlink));
		}

		public void AddDateTime(string format)
		{
			AddDateTime(format, StyleResolved, null);
		}

		public void AddDateTime(string format, Style style)
		{
			AddDateTime(format, style, null);
		}

		public void AddDateTime(string format, Hyperlink hyperlink)
		{
			AddDateTime(format, StyleResolved, hyperlink);
		}

		/// <summary>
		/// Only the format is stored; the text itself is produced in ComposeUnits from the current
		/// time on every layout pass, so two passes can show different values.
		/// </summary>
		public void AddDateTime(string format, Style style, Hyperlink hyperlink)
		{
			if (style == null)
			{
				style = StyleResolved;
			}
			
			_atoms.Add(new Infragistics.Documents.Reports.Report.Text.Atoms.DateTime(format, style, hyperlink));
		}

		public void AddLeader(LeaderFormat format)
		{
			AddLeader(format, StyleResolved, null);
		}

		public void AddLeader(LeaderFormat format, Style style)
		{
			AddLeader(format, style, null);
		}

		public void AddLeader(LeaderFormat format, Hyperlink hyperlink)
		{
			AddLeader(format, StyleResolved, hyperlink);
		}

		/// <summary>
		/// The leader character is chosen from the format in ComposeUnits, and its width is
		/// stretched to fill the line in ComposeBody.
		/// </summary>
		public void AddLeader(LeaderFormat format, Style style, Hyperlink hyperlink)
		{
			if (style == null)
			{
				style = StyleResolved;
			}
			
			_atoms.Add(new Infragistics.Documents.Reports.Report.Text.Atoms.Leader(format, style, hyperlink));
		}

		/// <summary>
		/// Adds the '\r' character in the current style, which ComposeUnits turns into a line-end
		/// separator; the line's height therefore follows that style.
		/// </summary>
		public void AddLineBreak()
		{
			_atoms.Add(new Infragistics.Documents.Reports.Report.Text.Atoms.Char('\r', StyleResolved, null));
		}

		public void AddMergeCode(string name)
		{
			AddMergeCode(name, StyleResolved, null);
		}

		public void AddMergeCode(string name, Style style)
		{
			AddMergeCode(name, style, null);
		}

		public void AddMergeCode(string name, Hyperlink hyperlink)
		{
			AddMergeCode(name, StyleResolved, hyperlink);
		}

		/// <summary>
		/// The name is resolved through the report callback during ComposeUnits; the atom itself
		/// holds no text.
		/// </summary>
		public void AddMergeCode(string name, Style style, Hyperlink hyperlink)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			if (style == null)
			{
				style = StyleResolved;
			}
			
			_atoms.Add(new Infragistics.Documents.Reports.Report.Text.Atoms.MergeCode(name, style, hyperlink));
		}

		public void AddPageNumber(PageNumberFormat format)
		{
			AddPageNumber(format, StyleResolved, null);
		}

		public void AddPageNumber(PageNumberFormat format, Style style)
		{
			AddPageNumber(format, style, null);
		}

		public void AddPageNumber(PageNumberFormat format, Hyperlink hyperlink)
		{
			AddPageNumber(format, StyleResolved, hyperlink);
		}

		/// <summary>
		/// The number is formatted from the page of the composition being laid out, so the same
		/// atom gives a different value on each page.
		/// </summary>
		public void AddPageNumber(PageNumberFormat format, Style style, Hyperlink hyperlink)
		{
			if (style == null)
			{
				style = StyleResolved;
			}
			
			_atoms.Add(new Infragistics.Documents.Reports.Report.Text.Atoms.PageNumber(format, style, hyperlink));
		}

		public void AddRichContent(char[] text)
		{
			AddRichContent(new String(text), false);
		}

		public void AddRichContent(string text)
		{
			AddRichContent(text, false);
		}

		public void AddRichContent(char[] text, bool normalize)
		{
			AddRichContent(new String(text), normalize);
		}

		/// <summary>
		/// Rejects null, then hands this text, the string and the normalize flag to the shared
		/// reader.
		/// </summary>
		public void AddRichContent(string text, bool normalize)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			_htmlReader.Read(this, text, normalize);
		}

		public void AddTarget(string name)
		{
			AddTarget(name, null);
		}

		/// <summary>
		/// Creates the target, stores it as an atom so ComposeUnits emits a Target unit at this
		/// position, and registers it with the report under the name; Align later fills in its
		/// destination page and Y.
		/// </summary>
		public void AddTarget(string name, string caption)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			Infragistics.Documents.Reports.Report.Targets.ReportTarget target = new Infragistics.Documents.Reports.Report.Targets.ReportTarget(name, caption);
			
			_atoms.Add(new Infragistics.Documents.Reports.Report.Text.Atoms.Target(target));
			_report.AddTarget(name, target);
		}

		/// <summary>
		/// Stores the pattern and lets it apply itself to this text. Passing null only clears the
		/// stored reference; settings applied by an earlier pattern stay as they are.
		/// </summary>
		public void ApplyPattern(TextPattern pattern)
		{
			_pattern = pattern;

			if (_pattern != null)
			{
				_pattern.Apply(this);
			}
		}

		/// <summary>
		/// Atoms are always removed, but layout state is reset only when the last Measure had
		/// finished; a text stopped part-way through layout keeps its marker and pending frames.
		/// </summary>
		public void Clear()
		{
			_atoms.Clear();

			if (_state == MeasureState.End)
			{
				Reset();
			}
		}

		/// <summary>
		/// Parent can only be set here, and never to null.
		/// </summary>
		public void InitializeParent(object parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			this.parent = parent;
		}

		#endregion // Public Members

		/// <summary>
		/// Depends on Measure having placed at least one composition; the Y value uses the same
		/// view-origin-plus-scene-top formula that Align uses for targets.
		/// </summary>
		public Destination GetDestination()
		{
			float y = _firstBody.ClientToView(0f, 0f).Y + _firstBody.Scene.Top;

			return new Destination(_firstBody.Page, 0f, y);
		}

		#region Measure

		/// <summary>
		/// Returns the smallest and largest outer width this text wants, margins included. For Auto
		/// width the minimum is the widest single unit and the maximum is the widest unwrapped
		/// line. Example: units 30, space 5, 40, EOL, 20 give line one min 40 and max 75, and line
		/// two min 20 and max 20, so the result is min 40 and max 75 before the extra widths are
		/// added.
		/// </summary>
		public override Bounds GetBounds(Composition composition, IGraphics graphics)
		{
			float minimumWidth = 0f;
			float maximumWidth = 0f;
			// Horizontal margins always count; the Auto case also adds paddings and half of each
			// border pen width, which the other cases leave out.
			float deltaWidth = _margins != null ? _margins.Left + _margins.Right : 0f;

			switch (_width.Type)
			{
				case WidthType.Fixed:
				{
					// A fixed width gives one exact value: the minimum equals the maximum.
					minimumWidth = ((FixedWidth)_width).Value;
					maximumWidth = minimumWidth;
					break;
				}
				// A percentage of the scene width after margins. Example: scene 500, margins 10
				// and 10, value 50 gives a maximum of 240. The minimum stays 0 unless the
				// constraint raises it.
				case WidthType.Relative:
				{
					RelativeWidth relativeWidth = (RelativeWidth)_width;

					maximumWidth = composition.Scene.Width - deltaWidth;
					maximumWidth *= relativeWidth.Value / 100f;

					if (relativeWidth.Constraint != null)
					{
						minimumWidth = relativeWidth.Constraint.Apply(minimumWidth);
						maximumWidth = relativeWidth.Constraint.Apply(maximumWidth);
					}

					break;
				}
				// The maximum takes all available width and the minimum stays 0.
				case WidthType.Max:
				{
					maximumWidth = composition.Scene.Width - deltaWidth;
					break;
				}
				case WidthType.Auto:
				{
					// Units composed here are kept in _units, and Measure's Start state reuses
					// them instead of composing again.
					if (_units == null)
					{
						_units = ComposeUnits(this, composition, graphics);
					}
					
					float minimumContent = 0f;
					float maximumContent = 0f;
					
					foreach (Unit unit in _units)
					{
						// A line-end separator closes the current line: its widest unit and its
						// total width are folded into the result, and the running values restart
						// at zero.
						if (unit.Type == UnitType.Separator && ((ISeparator)unit).Type == SeparatorType.EOL)
						{
							if (minimumWidth < minimumContent)
							{
								minimumWidth = minimumContent;
							}

							if (maximumWidth < maximumContent)
							{
								maximumWidth = maximumContent;
							}

							minimumContent = 0f;
							maximumContent = 0f;
						}
						else
						{
							float unitWidth = unit.Width;
							if (minimumContent < unitWidth)
							{
								minimumContent = unitWidth;
							}

							maximumContent += unitWidth;
						}
					}

					// The last line has no closing line-end separator, so it is folded in here.
					if (minimumWidth < minimumContent)
					{
						minimumWidth = minimumContent;
					}

					if (maximumWidth < maximumContent)
					{
						maximumWidth = maximumContent;
					}

					if (_paddings != null)
					{
						deltaWidth += _paddings.Left + _paddings.Right;
					}

					if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null)
					{
						deltaWidth += BordersResolved.Left.Pen.Width / 2f;
					}

					if (BordersResolved.HasRight && BordersResolved.Right.Pen != null)
					{
						deltaWidth += BordersResolved.Right.Pen.Width / 2f;
					}

					// The natural width is capped to what the scene can hold after margins,
					// paddings and borders; the minimum is not capped.
					if (maximumWidth > composition.Scene.Width - deltaWidth)
					{
						maximumWidth = composition.Scene.Width - deltaWidth;
					}

					break;
				}
			}

			// Each total is rounded up after the extra widths are added back.
			return new Bounds((float)Math.Ceiling(minimumWidth + deltaWidth), (float)Math.Ceiling(maximumWidth + deltaWidth));
		}

		/// <summary>
		/// Loops through the layout states until End or an early return. BreakBefore means nothing
		/// was placed and the state is FreshBreak, so the caller should retry on a new composition.
		/// ContentBreak means part was placed and _marker has moved on. Ok means everything was
		/// placed; in that case line numbers are computed and the units are dropped.
		/// </summary>
		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			TextComposition text = null;

			float width = 0f;

			switch (_width.Type)
			{
				case WidthType.Fixed:
				{
					width = ((FixedWidth)_width).Value;
					break;
				}
				case WidthType.Relative:
				{
					RelativeWidth relativeWidth = (RelativeWidth)_width;

					width = composition.Scene.Width;

					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}

					width *= relativeWidth.Value / 100f;

					if (relativeWidth.Constraint != null)
					{
						width = relativeWidth.Constraint.Apply(width);
					}

					break;
				}
				case WidthType.Max:
				{
					width = composition.Scene.Width;

					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}

					break;
				}
				case WidthType.Auto:
				{
					// GetBounds includes margins, so they are subtracted from the fitted width to
					// get the content width.
					width = GetBounds(composition, graphics).Fit(composition.Scene.Width);

					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}

					break;
				}
			}
			
			// Margins wider than the scene would leave a negative width, so it is clamped to zero.
			if (width < 0f)
			{
				width = 0f;
			}

			// Starting value kept when no case below replaces it, which happens for Auto height in
			// MasterFlush mode.
			float height = 65535f;

			switch (_height.Type)
			{
				case HeightType.Fixed:
				{
					height = ((FixedHeight)_height).Value;
					break;
				}
				case HeightType.Relative:
				{
					RelativeHeight relativeHeight = (RelativeHeight)_height;

					height = composition.ResidualHeight;

					if (_margins != null)
					{
						height -= _margins.Top + _margins.Bottom;
					}

					height *= relativeHeight.Value / 100f;

					if (relativeHeight.Constraint != null)
					{
						height = relativeHeight.Constraint.Apply(height);
					}

					break;
				}
				case HeightType.Max:
				{
					height = composition.ResidualHeight;

					if (_margins != null)
					{
						height -= _margins.Top + _margins.Bottom;
					}

					break;
				}
				// Outside MasterFlush, Auto height is limited to the height still free in the
				// composition minus vertical margins; in MasterFlush the large starting value
				// stays.
				case HeightType.Auto:
				{
					if (mode != MeasureMode.MasterFlush)
					{
						height = composition.ResidualHeight;

						if (_margins != null)
						{
							height -= _margins.Top + _margins.Bottom;
						}
					}

					break;
				}
			}

			if (height < 0f)
			{
				height = 0f;
			}

			// Each pass through the loop handles one state; Start, FreshBreak, CheckOffset and
			// Create only change the state, while Layout and Flush produce a body.
			while (_state != MeasureState.End)
			{
				switch (_state)
				{
					// Chooses the route by mode. In Flush mode with no residual height, nothing is
					// produced. Units are composed only when GetBounds has not already built them.
					case MeasureState.Start:
					{
						_freshBreak = false;
						
						switch (mode)
						{
							case MeasureMode.Normal:
							{
								_state = MeasureState.CheckOffset;
								break;
							}
							case MeasureMode.Flush:
							{
								if (composition.ResidualHeight > 0f)
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							}
							case MeasureMode.MasterFlush:
							{
								_state = MeasureState.Create;
								break;
							}
						}

						// Skips composing when the state is End, since nothing will be laid out.
						if (_state == MeasureState.End)
						{
							continue;
						}

						if (_units != null)
						{
							continue;
						}
						
						_units = ComposeUnits(this, composition, graphics);
						continue;
					}
					// Same routing as Start, but it marks the attempt as happening on a fresh
					// composition; Layout then forces content in rather than returning BreakBefore
					// again. Units are kept from the earlier attempt.
					case MeasureState.FreshBreak:
					{
						_freshBreak = true;
						
						switch (mode)
						{
							case MeasureMode.Normal:
							{
								_state = MeasureState.CheckOffset;
								break;
							}
							case MeasureMode.Flush:
							{
								if (composition.ResidualHeight > 0f)
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							}
							case MeasureMode.MasterFlush:
							{
								_state = MeasureState.Create;
								break;
							}
						}
						break;
					}
					// Requires vertical margins, plus the whole height for non-auto heights, to
					// fit in the residual height. Example: margins 5 and 5, fixed height 100 and
					// residual 90 give 110 > 90, so it returns BreakBefore.
					case MeasureState.CheckOffset:
					{
						float top = _margins != null ? _margins.Top + _margins.Bottom : 0f;
						if (_height.Type != HeightType.Auto)
						{
							top += height;
						}

						if (composition.ResidualHeight < top)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						else
						{
							_state = MeasureState.Create;
						}

						break;
					}
					// Builds the body for this composition at the scene's top-left corner,
					// carrying margins, borders, paddings and background.
					case MeasureState.Create:
					{
						text = new TextComposition(this);
						text.Parent = composition;

						text.Left = composition.Scene.Left;
						text.Top = composition.Scene.Top;
						text.Width = width;
						text.Height = height;
						text.Margins = _margins;
						text.Borders = BordersResolved;
						text.Paddings = _paddings;
						text.Background = _background;
						// Continues the line count from the previous body so line numbering runs
						// on across pages.
						text.FirstLineIndex = _marker.LineIndex;

						// Normal flow stacks the body below the height already used in the
						// composition; inside a panel, the panel's attached Left, Top and Angle
						// values place and rotate it instead.
						if (_panel == null)
						{
							if (_margins != null)
							{
								text.Left += _margins.Left;
								text.Top += composition.ActiveHeight + _margins.Top;
							}
							else
							{
								text.Top += composition.ActiveHeight;
							}
						}
						else
						{
							PropertyCollection attachedProperties = _panel.AttachedProperties[this];

							text.Left += attachedProperties.GetValue("Left", 0f);
							text.Top += attachedProperties.GetValue("Top", 0f);
							text.RotationAngle = attachedProperties.GetValue("Angle", 0f);
						}

						text.ResetScene();

						// Only Normal mode with Auto height may split content across compositions;
						// every other case goes to Flush, which forces all remaining content into
						// this body.
						if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
						{
							_state = MeasureState.Layout;
						}
						else
						{
							_state = MeasureState.Flush;
						}

						break;
					}
					case MeasureState.Layout:
					{
						bool breakContent = false;
						// Works on a copy so a BreakBefore leaves _marker untouched for the retry;
						// the copy is committed only once the body is accepted.
						Marker lastMarker = new Marker(_marker.UnitIndex, _marker.LineIndex);

						// KeepSolid text that would be split is moved whole to the next
						// composition; if it is already on a fresh one, the split is accepted to
						// avoid breaking before it forever.
						if (_keepSolid)
						{
							MeasureResult result = ComposeBody(text, graphics, _units, _frames, IndentsResolved, TabsResolved, _interval, lastMarker, false);
							
							if (result == MeasureResult.BreakBefore)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}

							if (result == MeasureResult.ContentBreak)
							{
								if (!_freshBreak)
								{
									_state = MeasureState.FreshBreak;
									return MeasureResult.BreakBefore;
								}
								
								breakContent = true;
							}
						}
						else
						{
							// When a fresh composition still cannot take the first line, the lines
							// are cleared and the body is composed again in flush mode, so content
							// is placed regardless of height.
							MeasureResult result = ComposeBody(text, graphics, _units, _frames, IndentsResolved, TabsResolved, _interval, lastMarker, false);
							
							if (result != MeasureResult.Ok)
							{
								if (_freshBreak && result == MeasureResult.BreakBefore)
								{
									text.Lines.Clear();
									ComposeBody(text, graphics, _units, _frames, IndentsResolved, TabsResolved, _interval, lastMarker, true);
								}
								else
								{
									if (result == MeasureResult.BreakBefore)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									
									breakContent = true;
								}
							}
						}

						// The body is committed to the composition, and the first one is
						// remembered for GetDestination.
						composition.Content.Add(text);

						if (_firstBody == null)
						{
							_firstBody = text;
						}

						// Records where this body's lines start in the overall count, then
						// advances the count by the lines it holds.
						text.FirstLineIndex = lastMarker.LineIndex;
						lastMarker.LineIndex += text.Lines.Count;

						// Shrinks the body to the height its lines actually used.
						if (text.ResidualHeight > 0f)
						{
							text.Height -= text.ResidualHeight;
						}

						text.ResetScene();

						// The first-line indent applies only to the body that starts at unit 0.
						// isLast is true when every unit has been consumed, which tells
						// justification to leave the final line unstretched.
						bool isFirst = _marker.UnitIndex == 0;
						bool isLast = lastMarker.UnitIndex == _units.Count;

						Align(text, IndentsResolved, _interval, AlignmentResolved, isFirst, isLast);

						// Panel children do not take up vertical space in the flow.
						if (_panel == null)
						{
							composition.ActiveHeight += text.Height;
							if (_margins != null)
							{
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}

						if (_report.FileBuffer != null)
						{
							text.Attach(_report.FileBuffer);
						}

						_marker = lastMarker;

						// Part of the content remains, so the next call starts as a fresh break on
						// the following composition.
						if (breakContent)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}

						_state = MeasureState.End;
						break;
					}
					// A single forced pass that ignores the residual height. Only Auto height is
					// trimmed to the used height, so fixed and relative heights keep their size.
					case MeasureState.Flush:
					{
						Marker lastMarker = new Marker(_marker.UnitIndex, _marker.LineIndex);
						ComposeBody(text, graphics, _units, _frames, IndentsResolved, TabsResolved, _interval, lastMarker, true);
						composition.Content.Add(text);

						if (_firstBody == null)
						{
							_firstBody = text;
						}

						text.FirstLineIndex = lastMarker.LineIndex;
						lastMarker.LineIndex += text.Lines.Count;

						if (_height.Type == HeightType.Auto && text.ResidualHeight > 0f)
						{
							text.Height -= text.ResidualHeight;
						}

						text.ResetScene();

						bool isFirst = _marker.UnitIndex == 0;
						bool isLast = lastMarker.UnitIndex == _units.Count;

						Align(text, IndentsResolved, _interval, AlignmentResolved, isFirst, isLast);


						if (_panel == null)
						{
							composition.ActiveHeight += text.Height;

							if (_margins != null)
							{
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}

						_marker = lastMarker;

						if (_report.FileBuffer != null)
						{
							text.Attach(_report.FileBuffer);
						}

						_state = MeasureState.End;

						break;
					}
				}
			}

			// Example: First 1 with 12 lines laid out in total gives a last number of 12.
			if (_lineNumbering != null)
			{
				_firstLineNumber = _lineNumbering.First;
				_lastLineNumber = _firstLineNumber + _marker.LineIndex - 1;
			}
			
			// Dropping the units makes the next layout compose again, so page numbers, dates and
			// merge codes are evaluated anew.
			_units = null;

			return MeasureResult.Ok;
		}

		#endregion // Measure

		#region Process

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		#endregion // Process

		#region Reset

		/// <summary>
		/// Clears the layout state so the next Measure starts from the first unit; the atoms and
		/// settings are kept.
		/// </summary>
		public override void Reset()
		{
			_units = null;
			_frames.Clear();
			_firstBody = null;
			_marker.Reset();

			base.Reset();
		}

		#endregion // Reset

		#region Type

		public override ElementType Type
		{
			get
			{
				return ElementType.Text;
			}
		}



		#endregion // Type

		#region Utils

		/// <summary>
		/// Mutable pair; Measure copies it before each layout attempt and replaces _marker with the
		/// copy only on success.
		/// </summary>
		private class Marker
		{
			private int _unitIndex;
			private int _lineIndex;

			public Marker()
			{
			}

			public Marker(int unitIndex, int lineIndex)
			{
				_unitIndex = unitIndex;
				_lineIndex = lineIndex;
			}

			public int LineIndex
			{
				get
				{
					return _lineIndex;
				}
				set
				{
					_lineIndex = value;
				}
			}

			public int UnitIndex
			{
				get
				{
					return _unitIndex;
				}
				set
				{
					_unitIndex = value;
				}
			}

			public void Reset()
			{
				_unitIndex = 0;
				_lineIndex = 0;
			}
		}

		/// <summary>
		/// Fits the collected inline images into a finished line. It raises the line's ascent and
		/// height so the images fit, sets each image's Ascent as its vertical offset within the
		/// line, then empties the list for the next line. Example: line ascent 10, height 14, one
		/// Bottom image 30 high gives ascent 30, height 34 (the text descent of 4 is kept) and an
		/// image offset of 0.
		/// </summary>
		private static void AdjustLine(Line line, ImageCollection images)
		{
			if (images.Count == 0)
			{
				return;
			}

			float imagesAscent = 0f;
			float imagesDescent = 0f;

			foreach (Infragistics.Documents.Reports.Report.Text.Blocks.Image image in images)
			{
				if (imagesAscent < image.Height)
				{
					imagesAscent = image.Height;
				}
			}

			// When every image is shorter than the text ascent, the baseline stays where it is;
			// imagesDescent equal to the ascent changes nothing below.
			if (imagesAscent < line.Ascent)
			{
				imagesAscent = line.Ascent;
				imagesDescent = line.Ascent;
			}
			else
			{
				foreach (Infragistics.Documents.Reports.Report.Text.Blocks.Image image in images)
				{
					float imageDescent = 0f;

					switch (image.Alignment)
					{
						case ImageAlignment.Middle:
						{
							// A Middle image puts the baseline halfway between the tallest image
							// height and the text ascent; Top images add nothing here.
							imageDescent = (imagesAscent + line.Ascent) / 2f;
							break;
						}
						case ImageAlignment.Bottom:
						{
							imageDescent = imagesAscent;
							break;
						}
					}

					if (imagesDescent < imageDescent)
					{
						imagesDescent = imageDescent;
					}
				}
			}

			// Measured before the ascent changes, so the text below the baseline keeps its room
			// after the baseline is lowered.
			float lineDescent = line.Height - line.Ascent;

			if (line.Ascent < imagesDescent)
			{
				line.Ascent = imagesDescent;
			}

			if (line.Height < imagesAscent)
			{
				line.Height = imagesAscent;
			}

			if (line.Ascent + lineDescent > line.Height)
			{
				line.Height = line.Ascent + lineDescent;
			}

			foreach (Infragistics.Documents.Reports.Report.Text.Blocks.Image image in images)
			{
				switch (image.Alignment)
				{
					case ImageAlignment.Top:
					{
						image.Ascent = 0f;
						break;
					}
					case ImageAlignment.Middle:
					{
						image.Ascent = (imagesAscent - image.Height) / 2f;
						break;
					}
					case ImageAlignment.Bottom:
					{
						image.Ascent = imagesAscent - image.Height;
						break;
					}
				}

				// Images taller than the line's image height would get a negative offset, so it is
				// clamped to 0.
				if (image.Ascent < 0f)
				{
					image.Ascent = 0f;
				}
			}

			images.Clear();
		}

		/// <summary>
		/// Positions the lines of a finished body: horizontal indent per line, extra unit spacing
		/// for justified lines, target destinations, and the vertical offset of the whole block
		/// inside the body.
		/// </summary>
		private static void Align(TextComposition body, Indents indents, float interval, TextAlignment alignment, bool first, bool last)
		{
			// A body that starts with an anchor frame does not get the first-line indent.
			if (body.Frames.Count > 0)
			{
				IFrame frame = (IFrame)body.Frames[0];
				if (frame.Type == FrameType.Anchor)
				{
					first = false;
				}
			}
			
			// Clears spacing left on these units by an earlier call, so only this call's
			// justification applies.
			foreach (Line line in body.Lines)
			{
				foreach (Unit unit in line.Units)
				{
					unit.ExtraWidth = 0f;
				}
			}

			float lineWidth = body.Scene.Width - indents.Left - indents.Right;

			switch (alignment.Horizontal)
			{
				// Only the first line gets indents.First, and only when the first flag is set.
				case Infragistics.Documents.Reports.Report.Alignment.Left:
				{
					foreach (Line line in body.Lines)
					{
						line.Indent = indents.Left;

						if (first)
						{
							line.Indent += indents.First;
							first = false;
						}
					}
					break;
				}
				case Infragistics.Documents.Reports.Report.Alignment.Center:
				{
					foreach (Line line in body.Lines)
					{
						// Example: line width 200, active width 120, left indent 10 gives an
						// indent of 40 + 10 = 50.
						line.Indent = (lineWidth - line.ActiveWidth) / 2f + indents.Left;

						if (first)
						{
							line.Indent += indents.First;
							first = false;
						}
					}
					break;
				}
				case Infragistics.Documents.Reports.Report.Alignment.Right:
				{
					foreach (Line line in body.Lines)
					{
						// Example: line width 200, active width 120, left indent 10 gives 80 + 10
						// = 90.
						line.Indent = lineWidth - line.ActiveWidth + indents.Left;

						if (first)
						{
							line.Indent += indents.First;
							first = false;
						}
					}
					break;
				}
				// Lines ended by a line-end separator are not stretched, and neither is the body's
				// last line when it ends the text. Example: line width 200, active width 170,
				// ActiveCount 4 gives 30 / 3 = 10 extra after each of the first three units.
				case Infragistics.Documents.Reports.Report.Alignment.Justify:
				{
					int remains = body.Lines.Count;
					
					foreach (Line line in body.Lines)
					{
						remains -= 1;
						
						if (!line.Wrapped)
						{
							if (!last || remains != 0)
							{
								UnitCollection units = line.Units;

								// After a tab, only the units following the last tab are
								// stretched, so content up to the tab stop stays aligned.
								if (line.LastTabIndex != -1)
								{
									int start = line.LastTabIndex + 1;
									int end = line.ActiveCount - 1;

									int delta = end - start;

									if (delta > 0)
									{
										float extra = (lineWidth - line.ActiveWidth) / delta;

										for (; start < end; ++start)
										{
											Unit unit = units[start];
											unit.ExtraWidth = extra;
										}
									}
								}
								else
								{
									int delta = line.ActiveCount - 1;

									if (delta > 0)
									{
										float extra = (lineWidth - line.ActiveWidth) / delta;

										for (int i = 0; i < delta; ++i)
										{
											Unit unit = units[i];
											unit.ExtraWidth = extra;
										}
									}
								}
							}
						}

						line.Indent = indents.Left;

						if (first)
						{
							line.Indent += indents.First;
							first = false;
						}
					}
					break;
				}
			}

			// extraWidth here accumulates the vertical offset of each line from the body's top; it
			// is used both to find the frames beside that line and to place targets.
			float y = body.ClientToView(0f, 0f).Y + body.Scene.Top;
			ProjectionPage page = body.Page;
			
			float extraWidth = 0f;

			foreach (Line line in body.Lines)
			{
				// Left floating frames that overlap the line's top push the line right by the
				// widest one's width.
				line.Indent += GetLeftIndent(body.Frames, extraWidth);

				foreach (Infragistics.Documents.Reports.Report.Text.Blocks.Target target in line.Targets)
				{
					target.Destination.Page = page;
					target.Destination.Y = y + extraWidth;
				}

				extraWidth += line.Height + interval;
			}

			// Middle moves the block down by half the unused height and Bottom by all of it; Top
			// leaves OffsetY as it is.
			switch (alignment.Vertical)
			{
				case Infragistics.Documents.Reports.Report.Alignment.Middle:
				{
					body.OffsetY = body.ResidualHeight / 2f;
					break;
				}
				case Infragistics.Documents.Reports.Report.Alignment.Bottom:
				{
					body.OffsetY = body.ResidualHeight;
					break;
				}
			}
		}

		/// <summary>
		/// Fills body.Lines from units starting at marker.UnitIndex and advances the marker to the
		/// first unplaced unit. It returns BreakBefore when nothing at all could be placed,
		/// ContentBreak when some content was placed but more remains, and Ok when everything fits.
		/// With flush set, the residual height checks for lines are skipped. left and right track
		/// the bottoms of the stacked floating frame columns, and frame widths count as width
		/// already used on a line.
		/// </summary>
		private static MeasureResult ComposeBody(TextComposition body, IGraphics graphics, UnitCollection units, FrameCollection frames, Indents indents, Tabs tabs, float interval, Marker marker, bool flush)
		{
			// Content width available to a line before frames and the first-line indent are taken
			// off.
			float width = body.Scene.Width - indents.Left - indents.Right;

			Line line = new Line();
			ImageCollection images = new ImageCollection();
			FrameCollection lineFrames = new FrameCollection();

			int count = 0;
			int activeCount = 0;
			bool first = true;
			bool firstFrame = true;

			// The first-line indent is counted as used width only when the body starts at the
			// text's first unit.
			if (marker.UnitIndex == 0)
			{
				line.Width += indents.First;
			}
			else
			{
				first = false;
			}

			line.ActiveWidth = line.Width;

			float maximumChildrenHeight;

			float left = 0f;
			float right = 0f;

			// A frame left over from the previous body goes at the top of its column if it fits,
			// or always when flushing.
			if (frames.Count > 0)
			{
				Frame frame = frames[0];

				if (flush || frame.Height <= body.ResidualHeight)
				{
					if (frame.Alignment == FrameAlignment.Left)
					{
						frame.Y = left;
						left += frame.Height;
					}
					else
					{
						frame.Y = right;
						right += frame.Height;
					}

					body.Frames.Add(frame);
					firstFrame = false;
					frames.RemoveAt(0);

					line.Width += frame.Width;
					line.ActiveWidth = line.Width;
				}
			}

			int unitIndex = marker.UnitIndex;
			int lastUnit = units.Count;

			while (unitIndex < lastUnit)
			{
				Unit unit = units[unitIndex];
				unit.Reset();
				
				// Targets take no space; they ride along with the current line so Align can give
				// them that line's Y.
				if (unit.Type == UnitType.Target)
				{
					line.Targets.Add((Infragistics.Documents.Reports.Report.Text.Blocks.Target)unit);
					unitIndex += 1;
					continue;
				}

				// A frame met before any other content becomes an anchor at the top of the body
				// and replaces the first-line indent. Frames met later wait in lineFrames until
				// the current line is finished.
				if (unit.Type == UnitType.Frame)
				{
					Frame frame = (Frame)unit;

					if (first)
					{
						if (body.ResidualHeight < frame.Height)
						{
							return MeasureResult.BreakBefore;
						}

						if (marker.UnitIndex == 0)
						{
							line.Width -= indents.First;
						}

						line.Width += frame.Width;
						line.ActiveWidth = line.Width;

						if (frame.Alignment == FrameAlignment.Left)
						{
							left += frame.Height;
						}
						else
						{
							right += frame.Height;
						}

						body.Frames.Add(frame);

						firstFrame = false;
						marker.UnitIndex = 1;
					}
					else
					{
						lineFrames.Add(frame);
					}

					first = false;
					unitIndex += 1;
					continue;
				}

				first = false;

				// Width is added first; separators are allowed to run past the edge, so trailing
				// spaces never force a wrap.
				line.Width += unit.Width;

				if (unit.Type != UnitType.Separator)
				{
					if (line.Width > width)
					{
						line.Width -= unit.Width;

						bool mixer = false;

						// A word is split only when it is the first unit on the line or wider than
						// the whole line; otherwise it moves whole to the next line. With count 0,
						// SplitWord keeps at least one character on this line.
						if (count == 0 || unit.Width > width)
						{
							if (unit.Type == UnitType.Word || unit.Type == UnitType.MixedWord)
							{
								Word targetWord = (Word)unit;
								Word sourceWord = null;
								Word remainderWord = null;

								if (unit.Type == UnitType.Word)
								{
									sourceWord = new Word(targetWord.Style, targetWord.Hyperlink);
									remainderWord = new Word(targetWord.Style, targetWord.Hyperlink);

									SplitWord(graphics, targetWord, sourceWord, remainderWord, width - line.Width, count == 0);
								}
								else
								{
									sourceWord = new MixedWord(targetWord.Style, targetWord.Hyperlink);
									remainderWord = new MixedWord(targetWord.Style, targetWord.Hyperlink);

									SplitWord(graphics, (MixedWord)targetWord, (MixedWord)sourceWord, (MixedWord)remainderWord, width - line.Width, count == 0);
								}

								if (sourceWord.Width > 0f)
								{
									sourceWord.Height = targetWord.Height;
									sourceWord.Ascent = targetWord.Ascent;

									line.Units.Add(sourceWord);
									line.Width += sourceWord.Width;
									line.ActiveWidth = line.Width;

									if (line.Height < sourceWord.Height)
									{
										line.Height = sourceWord.Height;
									}

									if (line.Ascent < sourceWord.Ascent)
									{
										line.Ascent = sourceWord.Ascent;
									}

									activeCount = count;
								}

								// The head replaces the word in the unit list and the tail, if
								// any, follows it, so the tail is handled as the next unit.
								units.RemoveAt(unitIndex);
								units.Insert(unitIndex, sourceWord);

								if (remainderWord.Width > 0f)
								{
									remainderWord.Height = targetWord.Height;
									remainderWord.Ascent = targetWord.Ascent;

									units.Insert(unitIndex + 1, remainderWord);
									lastUnit += 1;
								}

								mixer = true;
							}
						}

						// ActiveCount covers units up to the last non-separator, so trailing
						// separators are ignored when aligning.
						line.ActiveCount = activeCount + 1;

						AdjustLine(line, images);

						// When the line does not fit, the split parts are swapped back for the
						// original word so a later pass splits it afresh.
						if (!flush && body.ResidualHeight < line.Height)
						{
							if (mixer)
							{
								units.RemoveAt(unitIndex);
								units.RemoveAt(unitIndex);
								units.Insert(unitIndex, unit);
							}

							// Nothing has been placed yet in this body, so the whole block must
							// move.
							if (firstFrame)
							{
								return MeasureResult.BreakBefore;
							}

							// On a content break the body's height is raised to cover the lowest
							// floating frame, so frames are not cut off.
							maximumChildrenHeight = body.ActiveHeight;

							if (maximumChildrenHeight < left)
							{
								maximumChildrenHeight = left;
							}

							if (maximumChildrenHeight < right)
							{
								maximumChildrenHeight = right;
							}

							body.ActiveHeight = maximumChildrenHeight;
							return MeasureResult.ContentBreak;
						}

						body.ActiveHeight += line.Height + interval;
						body.Lines.Add(line);

						firstFrame = false;

						// Frames met inside the finished line are queued after the pending ones.
						foreach (Frame frame in lineFrames)
						{
							frames.Add(frame);
						}

						lineFrames.Clear();
						
						// Both frame columns are raised to the bottom of the text, so the next
						// frame stacks below the text already placed.
						maximumChildrenHeight = body.ActiveHeight;

						if (left < maximumChildrenHeight)
						{
							left = maximumChildrenHeight;
						}

						if (right < maximumChildrenHeight)
						{
							right = maximumChildrenHeight;
						}

						if (frames.Count > 0)
						{
							Frame frame = frames[0];

							if (frame.Alignment == FrameAlignment.Left)
							{
								body.ActiveHeight = left;

								if (flush || frame.Height <= body.ResidualHeight)
								{
									frame.Y = left;

									body.Frames.Add(frame);
									firstFrame = false;
									left += frame.Height;
									frames.RemoveAt(0);
								}
							}
							else
							{
								body.ActiveHeight = right;

								if (flush || frame.Height <= body.ResidualHeight)
								{
									frame.Y = right;

									body.Frames.Add(frame);
									firstFrame = false;
									right += frame.Height;
									frames.RemoveAt(0);
								}
							}
						}

						// The text continues from the bottom of the lines, not from the bottom of
						// the frame just placed.
						body.ActiveHeight = maximumChildrenHeight;

						line = new Line();
						count = 0;
						activeCount = 0;

						// The new line starts with the widths of the frames that overlap the
						// current height already used.
						line.Width = GetTotalIndent(body.Frames, body.ActiveHeight);
						// After a split, the loop moves on to the tail, which starts the new line.
						if (mixer)
						{
							line.ActiveWidth = line.Width;

							unitIndex += 1;
							marker.UnitIndex = unitIndex;

							continue;
						}

						// A leader that forced the wrap fills the whole new line.
						if (unit.Type == UnitType.Leader)
						{
							unit.Width = width - line.Width;
							line.Width = width;
						}
						else
						{
							// Skips the index increment, so the same word is processed again as
							// the first unit of the new line, where the split branch applies.
							if (line.Width + unit.Width > width)
							{
								if (unit.Type == UnitType.Word || unit.Type == UnitType.MixedWord)
								{
									line.ActiveWidth = line.Width;

									marker.UnitIndex = unitIndex - 1;
									continue;
								}
							}

							line.Width += unit.Width;
						}

						line.ActiveWidth = line.Width;
						marker.UnitIndex = unitIndex;
					}
					else
					{
						// A leader that fits is stretched to reach the right edge of the line.
						if (unit.Type == UnitType.Leader)
						{
							line.Width -= unit.Width;
							unit.Width = width - line.Width;
							line.Width = width;
						}

						line.ActiveWidth = line.Width;
						activeCount = count;
					}
				}

				// Images are collected for AdjustLine; every other unit raises the line's height
				// and ascent directly.
				if (unit.Type == UnitType.Image)
				{
					images.Add((Infragistics.Documents.Reports.Report.Text.Blocks.Image)unit);
				}
				else
				{
					if (line.Height < unit.Height)
					{
						line.Height = unit.Height;
					}

					if (line.Ascent < unit.Ascent)
					{
						line.Ascent = unit.Ascent;
					}
				}

				line.Units.Add(unit);
				count += 1;

				if (unit.Type == UnitType.Separator)
				{
					bool nextLine = false;

					switch (((ISeparator)unit).Type)
					{
						case SeparatorType.Tab:
						{
							// A tab's width is the distance from the current position to the next
							// tab stop. Example: line width 50, no right frame, stop offset 80
							// gives a tab 30 wide and a line width of 80.
							float rightIndent = GetRightIndent(body.Frames, body.ActiveHeight);

							Tab tab = tabs.GetTab(line.Width - rightIndent);

							rightIndent += tab.Offset;

							((TabSeparator)unit).Leader = tab.Leader;

							// If the stop lies past the edge and the tab is not alone on the line,
							// the tab is removed and the line is closed; the index step back makes
							// the next line start with the same tab. A lone tab just fills the
							// line.
							if (rightIndent > width)
							{
								if (count > 1)
								{
									line.Units.RemoveAt(line.Units.Count - 1);
									nextLine = true;
									unitIndex -= 1;
								}
								else
								{
									unit.Width = width - line.Width;
									line.Width = width;
									line.ActiveWidth = line.Width;
									activeCount = count - 1;
								}
							}
							else
							{
								unit.Width = rightIndent - line.Width;
								line.Width += unit.Width;
								line.ActiveWidth = line.Width;
								activeCount = count - 1;
							}

							if (!nextLine)
							{
								line.LastTabIndex = count - 1;
							}

							break;
						}
						case SeparatorType.EOL:
						{
							line.Wrapped = true;
							nextLine = true;
							break;
						}
					}

					// Closes the line just as a width overflow does, except that the interval is
					// added only when more units follow.
					if (nextLine)
					{
						line.ActiveCount = activeCount + 1;

						AdjustLine(line, images);

						if (!flush && body.ResidualHeight < line.Height)
						{
							if (firstFrame)
							{
								return MeasureResult.BreakBefore;
							}

							maximumChildrenHeight = body.ActiveHeight;

							if (maximumChildrenHeight < left)
							{
								maximumChildrenHeight = left;
							}

							if (maximumChildrenHeight < right)
							{
								maximumChildrenHeight = right;
							}

							body.ActiveHeight = maximumChildrenHeight;
							return MeasureResult.ContentBreak;
						}

						body.ActiveHeight += line.Height;

						if (unitIndex < lastUnit - 1)
						{
							body.ActiveHeight += interval;
						}

						body.Lines.Add(line);

						firstFrame = false;

						foreach (Frame frame in lineFrames)
						{
							frames.Add(frame);
						}

						lineFrames.Clear();

						maximumChildrenHeight = body.ActiveHeight;

						if (left < maximumChildrenHeight)
						{
							left = maximumChildrenHeight;
						}

						if (right < maximumChildrenHeight)
						{
							right = maximumChildrenHeight;
						}

						if (frames.Count > 0)
						{
							Frame frame = frames[0];

							if (frame.Alignment == FrameAlignment.Left)
							{
								body.ActiveHeight = left;

								if (frame.Height <= body.ResidualHeight)
								{
									frame.Y = left;

									body.Frames.Add(frame);
									firstFrame = false;
									left += frame.Height;
									frames.RemoveAt(0);
								}
							}
							else
							{
								body.ActiveHeight = right;

								if (frame.Height <= body.ResidualHeight)
								{
									frame.Y = right;

									body.Frames.Add(frame);
									firstFrame = false;
									right += frame.Height;
									frames.RemoveAt(0);
								}
							}
						}

						body.ActiveHeight = maximumChildrenHeight;

						line = new Line();
						line.Width = GetTotalIndent(body.Frames, body.ActiveHeight);
						line.ActiveWidth = line.Width;

						marker.UnitIndex = unitIndex + 1;

						count = 0;
						activeCount = 0;
					}
				}

				unitIndex += 1;
			}

			// Commits the last, unterminated line; it also keeps a line that holds only targets.
			if (line.Units.Count > 0 || line.Targets.Count > 0)
			{
				line.ActiveCount = activeCount + 1;

				AdjustLine(line, images);

				if (!flush && body.ResidualHeight < line.Height)
				{
					if (firstFrame)
					{
						return MeasureResult.BreakBefore;
					}

					maximumChildrenHeight = body.ActiveHeight;

					if (maximumChildrenHeight < left)
					{
						maximumChildrenHeight = left;
					}

					if (maximumChildrenHeight < right)
					{
						maximumChildrenHeight = right;
					}

					body.ActiveHeight = maximumChildrenHeight;
					return MeasureResult.ContentBreak;
				}

				body.ActiveHeight += line.Height;
				body.Lines.Add(line);

				firstFrame = false;
			}

			marker.UnitIndex = unitIndex;

			// Frames found in the last line are added to the pending queue.
			if (lineFrames.Count > 0)
			{
				foreach (Frame frame in lineFrames)
				{
					frames.Add(frame);
				}

				lineFrames.Clear();
			}

			// Remaining frames are stacked below the text in their columns; any that do not fit
			// end the body with a break unless flushing.
			maximumChildrenHeight = body.ActiveHeight;

			if (frames.Count > 0)
			{
				if (maximumChildrenHeight < left)
				{
					maximumChildrenHeight = left;
				}

				if (maximumChildrenHeight < right)
				{
					maximumChildrenHeight = right;
				}

				left = maximumChildrenHeight;
				right = maximumChildrenHeight;

				while (frames.Count > 0)
				{
					Frame frame = frames[0];

					if (frame.Alignment == FrameAlignment.Left)
					{
						body.ActiveHeight = left;

						if (!flush && body.ResidualHeight < frame.Height)
						{
							if (firstFrame)
							{
								return MeasureResult.BreakBefore;
							}

							return MeasureResult.ContentBreak;
						}

						frame.Y = left;

						body.Frames.Add(frame);
						firstFrame = false;

						left += frame.Height;
						frames.RemoveAt(0);
					}
					else
					{
						body.ActiveHeight = right;

						if (!flush && body.ResidualHeight < frame.Height)
						{
							if (firstFrame)
							{
								return MeasureResult.BreakBefore;
							}

							return MeasureResult.ContentBreak;
						}

						frame.Y = right;

						body.Frames.Add(frame);
						firstFrame = false;

						right += frame.Height;
						frames.RemoveAt(0);
					}
				}
			}

			// The body's final height is the lowest of the text and both frame columns.
			if (maximumChildrenHeight < left)
			{
				maximumChildrenHeight = left;
			}

			if (maximumChildrenHeight < right)
			{
				maximumChildrenHeight = right;
			}

			body.ActiveHeight = maximumChildrenHeight;
			return MeasureResult.Ok;
		}

		/// <summary>
		/// Turns atoms into measured units. Atoms that produce text (characters, merge codes,
		/// dates, page numbers, leaders) set chars, and the shared block after the switch measures
		/// those characters into words, separators and leaders. Images, targets and a first-letter
		/// character emit their units directly and close any open word. A change of style or
		/// hyperlink inside a word turns it into a MixedWord made of bricks.
		/// </summary>
		private static UnitCollection ComposeUnits(Text text, Composition composition, IGraphics graphics)
		{
			UnitCollection units = new UnitCollection();

			char[] chars = null;

			Style style = _defaultStyle;
			Hyperlink hyperlink = null;

			Style charStyle = null;
			Style smallStyle = null;
			Style largeStyle = null;

			Hyperlink charHyperlink = null;

			float ascent = 0f;
			float descent = 0f;
			float height = 0f;

			Word word = null;
			MixedWord mixedWord = null;
			MixedWord.Brick mixedBrick = null;

			bool first = true;

			foreach (Atom atom in text.Atoms)
			{
				switch (atom.Type)
				{
					case AtomType.MergeCode:
					{
						Infragistics.Documents.Reports.Report.Text.Atoms.MergeCode mergecode = (Infragistics.Documents.Reports.Report.Text.Atoms.MergeCode)atom;

						// With no callback, or a null result, chars stays null and nothing is
						// emitted, but style and hyperlink are still updated.
						if (text.Report.Callback != null)
						{
							string merged = text.Report.Callback.OnMergeCode(mergecode.Name);
							if (merged != null)
							{
								merged = merged.Replace("\r\n", "\r");
								chars = merged.ToCharArray(); 
							}
						}

						style = mergecode.Style;
						hyperlink = mergecode.Hyperlink;

						break;
					}
					case AtomType.DateTime:
					{
						Infragistics.Documents.Reports.Report.Text.Atoms.DateTime dateTime = (Infragistics.Documents.Reports.Report.Text.Atoms.DateTime)atom;

						chars = System.DateTime.Now.ToString(dateTime.Format).ToCharArray();

						style = dateTime.Style;
						hyperlink = dateTime.Hyperlink;

						break;
					}
					case AtomType.PageNumber:
					{
						Infragistics.Documents.Reports.Report.Text.Atoms.PageNumber pageNumber = (Infragistics.Documents.Reports.Report.Text.Atoms.PageNumber)atom;

						chars = composition.Page.FormattedNumber(pageNumber.Format, "{0}").ToCharArray();

						style = pageNumber.Style;
						hyperlink = pageNumber.Hyperlink;

						break;
					}
					case AtomType.Leader:
					{
						Infragistics.Documents.Reports.Report.Text.Atoms.Leader leader = (Infragistics.Documents.Reports.Report.Text.Atoms.Leader)atom;

						// An unmatched format leaves the array's default character.
						chars = new char[1];
						switch (leader.Format)
						{
							case LeaderFormat.Dots:
							{
								chars[0] = '.';
								break;
							}
							case LeaderFormat.Dashes:
							{
								chars[0] = '-';
								break;
							}
							case LeaderFormat.Lines:
							{
								chars[0] = '_';
								break;
							}
							case LeaderFormat.Spaces:
							{
								chars[0] = ' ';
								break;
							}
						}

						style = leader.Style;
						hyperlink = leader.Hyperlink;
						break;
					}
					case AtomType.Target:
					{
						Infragistics.Documents.Reports.Report.Text.Atoms.Target target = (Infragistics.Documents.Reports.Report.Text.Atoms.Target)atom;

						units.Add(new Infragistics.Documents.Reports.Report.Text.Blocks.Target(target.Value.Destination));

						// Clearing charStyle forces the font metrics to reload and a new word to
						// start after the target.
						charStyle = null;
						charHyperlink = null;

						word = null;
						break;
					}
					case AtomType.Char:
					{
						Infragistics.Documents.Reports.Report.Text.Atoms.Char ch = (Infragistics.Documents.Reports.Report.Text.Atoms.Char)atom;

						// Only applies when the very first atom is a character, since first is
						// cleared after any atom. That character becomes a CharFrame sized from
						// the first-letter font plus its indents, and is not emitted as ordinary
						// text.
						if (first)
						{
							FirstLetter firstLetter = text.FirstLetter;
							
							if (firstLetter != null)
							{
								graphics.Font = firstLetter.Style.Font;
								
								CharFrame frame = new CharFrame(firstLetter.Style, ch.Hyperlink, ch.Value, firstLetter.Indents);
								frame.Width = graphics.GetCharWidth(frame.Value) + firstLetter.Indents.Left + firstLetter.Indents.Right;
								frame.Height = graphics.FontMetrics.Height + firstLetter.Indents.Top + firstLetter.Indents.Bottom;
								units.Add(frame);

								charStyle = null;
								charHyperlink = null;

								word = null;
								
								break;
							}
						}

						chars = new char[1];
						chars[0] = ch.Value;
						
						style = ch.Style;
						hyperlink = ch.Hyperlink;
						
						break;
					}
					case AtomType.Image:
					{
						Infragistics.Documents.Reports.Report.Text.Atoms.Image image = (Infragistics.Documents.Reports.Report.Text.Atoms.Image)atom;

						// Left and right images become floating frames that text flows around;
						// other alignments stay inline in the line.
						if (image.Alignment == ImageAlignment.Left || image.Alignment == ImageAlignment.Right)
						{
							ImageFrame frame;

							if (image.Alignment == ImageAlignment.Left)
							{
								frame = new ImageFrame(image.Hyperlink, image.Value, image.Indents, FrameAlignment.Left);
							}
							else
							{
								frame = new ImageFrame(image.Hyperlink, image.Value, image.Indents, FrameAlignment.Right);
							}

							frame.Width = image.Size.Width + image.Indents.Left + image.Indents.Right;
							frame.Height = image.Size.Height + image.Indents.Top + image.Indents.Bottom;

							units.Add(frame);
						}
						else
						{
							Infragistics.Documents.Reports.Report.Text.Blocks.Image frame = new Infragistics.Documents.Reports.Report.Text.Blocks.Image(image.Hyperlink, image.Value, image.Indents, image.Alignment);
							
							frame.Width = image.Size.Width + image.Indents.Left + image.Indents.Right;
							frame.Height = image.Size.Height + image.Indents.Top + image.Indents.Bottom;
							
							units.Add(frame);
						}

						charStyle = null;
						charHyperlink = null;

						word = null;

						break;
					}
				}

				if (chars != null)
				{
					bool aspect = false;

					// A reference comparison, so a run of atoms sharing one Style object loads the
					// font metrics only once.
					if (charStyle != style)
					{
						charStyle = style;
						aspect = true;

						graphics.Font = charStyle.Font;
						graphics.CharSpacing = charStyle.CharSpacing;

						FontMetrics metrics = graphics.FontMetrics;
						ascent = metrics.Ascent;
						descent = metrics.Descent;
						height = metrics.Height;

						// Widths below are measured with charStyle.GetFont(); ascent, descent and
						// height keep the normal font's values, except that a subscript's ascent
						// becomes the GetFont height minus the normal descent.
						if (charStyle.FontVariant == FontVariant.Subscript || charStyle.FontVariant == FontVariant.Superscript)
						{
							graphics.Font = charStyle.GetFont();

							if (charStyle.FontVariant == FontVariant.Subscript)
							{
								ascent = graphics.FontMetrics.Height - descent;
							}
						}
					}
					
					bool hyperlinked = false;

					if (charHyperlink != hyperlink)
					{
						charHyperlink = hyperlink;
						hyperlinked = true;
					}

					// A leader is measured by one character, with a fixed width of three
					// characters; ComposeBody later stretches its width.
					if (atom.Type == AtomType.Leader)
					{
						char ch = chars[0];
						float width = graphics.GetCharWidth(ch);
						
						Infragistics.Documents.Reports.Report.Text.Blocks.Leader leader = new Infragistics.Documents.Reports.Report.Text.Blocks.Leader(charStyle, charHyperlink, ch, width);
						leader.FixedWidth = width * 3f;
						leader.Height = height;
						leader.Ascent = ascent;
						units.Add(leader);

						word = null;
					}
					else
					{
						bool original = true;

						// Two derived styles are built: lowercase letters are uppercased and use
						// largeStyle (built with GetFont), other characters use smallStyle (built
						// with the base font). Each switch between them sets aspect, which starts
						// a new brick.
						if (charStyle.FontVariant == FontVariant.SmallCaps)
						{
							smallStyle = new Style(charStyle.Font, charStyle.Brush);
							smallStyle.CharSpacing = charStyle.CharSpacing;
							smallStyle.WordSpacing = charStyle.WordSpacing;

							largeStyle = new Style(charStyle.GetFont(), charStyle.Brush);
							largeStyle.CharSpacing = charStyle.CharSpacing;
							largeStyle.WordSpacing = charStyle.WordSpacing;

							charStyle = smallStyle;
						}

						int charCount = chars.Length;

						for (int charIndex = 0; charIndex < charCount; ++charIndex)
						{
							char ch = chars[charIndex];

							// Tests the atom's own style, because charStyle is swapped for a
							// derived style in small caps.
							if (style.FontVariant == FontVariant.AllCaps)
							{
								ch = char.ToUpper(ch);
							}
							else if (style.FontVariant == FontVariant.SmallCaps)
							{
								if (char.IsLower(ch))
								{
									ch = char.ToUpper(ch);

									if (original)
									{
										charStyle = largeStyle;
										aspect = true;

										original = false;
									}
								}
								else
								{
									if (!original)
									{
										charStyle = smallStyle;
										aspect = true;

										original = true;
									}
								}

								if (aspect)
								{
									graphics.Font = charStyle.Font;
									graphics.CharSpacing = charStyle.CharSpacing;

									FontMetrics metrics = graphics.FontMetrics;
									ascent = metrics.Ascent;
									descent = metrics.Descent;
									height = metrics.Height;
								}
							}

							float width = graphics.GetCharWidth(ch);

							Infragistics.Documents.Reports.Report.Text.Blocks.Separator separator = null;

							switch (ch)
							{
								case ' ':
								{
									separator = new Infragistics.Documents.Reports.Report.Text.Blocks.SpaceSeparator(charStyle, charHyperlink);

									// A nonzero WordSpacing replaces the measured space width.
									if (charStyle.WordSpacing != 0f)
									{
										separator.Width = charStyle.WordSpacing;
									}
									else
									{
										separator.Width = width;
									}

									break;
								}
								case '\t':
								{
									// A tab is created without a width; ComposeBody sets it from
									// the tab stops.
									separator = new Infragistics.Documents.Reports.Report.Text.Blocks.TabSeparator(charStyle, charHyperlink);
									break;
								}
								case '\n':
								case '\r':
								{
									separator = new Infragistics.Documents.Reports.Report.Text.Blocks.EOLSeparator(charStyle, charHyperlink);
									separator.Width = 10f;
									break;
								}
							}

							if (separator != null)
							{
								separator.Height = height;
								separator.Ascent = ascent;
								units.Add(separator);

								word = null;
							}
							else
							{
								// A new word starts when none is open; a style or hyperlink change
								// inside a word adds a new brick instead.
								if (word == null || aspect || hyperlinked)
								{
									if (word == null)
									{
										word = new Word(charStyle, charHyperlink);

										units.Add(word);
									}
									else
									{
										// The first change inside a plain Word converts it into a
										// MixedWord whose first brick holds the text collected so
										// far.
										if (word.Type == UnitType.Word)
										{
											mixedWord = new MixedWord(word.Style, word.Hyperlink, word.Text);

											mixedWord.Width = word.Width;
											mixedWord.Height = word.Height;
											mixedWord.Ascent = word.Ascent;

											mixedBrick = new MixedWord.Brick(word.Style, word.Hyperlink, word.Text.Clone());

											mixedBrick.Width = word.Width;
											mixedBrick.Height = word.Height;
											mixedBrick.Ascent = word.Ascent;

											mixedWord.Bricks.Add(mixedBrick);

											units.RemoveAt(units.Count - 1);
											units.Add(mixedWord);
										}
										else
										{
											mixedWord = (MixedWord)word;
										}

										mixedBrick = new MixedWord.Brick(charStyle, charHyperlink);
										mixedBrick.Height = height;
										mixedBrick.Ascent = ascent;
										mixedWord.Bricks.Add(mixedBrick);

										word = mixedWord;
									}

									if (word.Ascent < ascent)
									{
										word.Ascent = ascent;
									}

									if (word.Height < height)
									{
										word.Height = height;
									}
								}

								word.Width += width;
								word.Text.Add(ch);

								if (word.Type == UnitType.MixedWord)
								{
									mixedBrick.Width += width;
									mixedBrick.Text.Add(ch);
								}
							}

							// Only the first character after a change opens a brick; the following
							// characters join it.
							aspect = false;
							hyperlinked = false;
						}
					}

					chars = null;
				}

				first = false;
			}

			return units;
		}

		/// <summary>
		/// Widest left frame whose span [Y, Y + Height) contains y. Example: frames at Y 0 with
		/// heights 50 and 20 and widths 80 and 100 give 80 for y 30, because the second frame ends
		/// at 20.
		/// </summary>
		private static float GetLeftIndent(FrameCollection frames, float y)
		{
			float indent = 0f;

			foreach (Frame frame in frames)
			{
				if (frame.Alignment == FrameAlignment.Left && y >= frame.Y && y < frame.Y + frame.Height)
				{
					if (indent < frame.Width)
					{
						indent = frame.Width;
					}
				}
			}

			return indent;
		}

		/// <summary>
		/// Same as GetLeftIndent, but for right-aligned frames.
		/// </summary>
		private static float GetRightIndent(FrameCollection frames, float y)
		{
			float indent = 0f;

			foreach (Frame frame in frames)
			{
				if (frame.Alignment == FrameAlignment.Right && y >= frame.Y && y < frame.Y + frame.Height)
				{
					if (indent < frame.Width)
					{
						indent = frame.Width;
					}
				}
			}

			return indent;
		}

		/// <summary>
		/// Sum of the widest left and the widest right frame covering y; ComposeBody uses it as the
		/// width already taken on a new line.
		/// </summary>
		private static float GetTotalIndent(FrameCollection frames, float y)
		{
			float leftIndent = 0f;
			float rightIndent = 0f;

			foreach (Frame frame in frames)
			{
				if (y >= frame.Y && y < frame.Y + frame.Height)
				{
					if (frame.Alignment == FrameAlignment.Left)
					{
						if (leftIndent < frame.Width)
						{
							leftIndent = frame.Width;
						}
					}
					else
					{
						if (rightIndent < frame.Width)
						{
							rightIndent = frame.Width;
						}
					}
				}
			}

			return leftIndent + rightIndent;
		}

		/// <summary>
		/// Greedy split by character width. Characters go to wordStart while the running width
		/// stays within width, or unconditionally for the first one when first is set. After the
		/// first character that overflows, all remaining characters go to wordEnd. Example: width
		/// 25 and characters 10, 10, 10 give a head of 20 and a tail of 10.
		/// </summary>
		private static void SplitWord(IGraphics graphics, Word word, Word wordStart, Word wordEnd, float width, bool first)
		{
			graphics.Font = word.Style.GetFont();
			graphics.CharSpacing = word.Style.CharSpacing;
			
			bool original = true;

			float extra = 0f;

			foreach (char ch in word.Text)
			{
				float charWidth = graphics.GetCharWidth(ch);

				if (original)
				{
					extra += charWidth;

					if (extra <= width || first)
					{
						wordStart.Text.Add(ch);
						wordStart.Width = extra;
						first = false;
					}
					else
					{
						original = false;
					}
				}

				if (!original)
				{
					wordEnd.Text.Add(ch);
					wordEnd.Width += charWidth;
				}
			}
		}

		/// <summary>
		/// Whole bricks go to wordStart while they fit. The first brick that does not fit is split
		/// character by character into a new brick on each side. Every later brick goes to wordEnd
		/// unchanged. The whole-brick test ignores first, so an oversized first brick reaches the
		/// character loop, where first keeps at least one character.
		/// </summary>
		private static void SplitWord(IGraphics graphics, MixedWord word, MixedWord wordStart, MixedWord wordEnd, float width, bool first)
		{
			bool original = true;

			float extra = 0f;

			foreach (MixedWord.Brick brick in word.Bricks)
			{
				if (original)
				{
					if (extra + brick.Width <= width)
					{
						extra += brick.Width;

						wordStart.Bricks.Add(brick);

						wordStart.Text.Add(brick.Text);
						wordStart.Width = extra;

						if (wordStart.Height < brick.Height)
						{
							wordStart.Height = brick.Height;
						}

						if (wordStart.Ascent < brick.Ascent)
						{
							wordStart.Ascent = brick.Ascent;
						}

						first = false;
					}
					else
					{
						graphics.Font = brick.Style.GetFont();
						graphics.CharSpacing = brick.Style.CharSpacing;

						MixedWord.Brick wordStartBrick = new MixedWord.Brick(brick.Style, brick.Hyperlink);
						wordStartBrick.Height = brick.Height;
						wordStartBrick.Ascent = brick.Ascent;
						wordStart.Bricks.Add(wordStartBrick);

						MixedWord.Brick wordEndBrick = new MixedWord.Brick(brick.Style, brick.Hyperlink);
						wordEndBrick.Height = brick.Height;
						wordEndBrick.Ascent = brick.Ascent;
						wordEnd.Bricks.Add(wordEndBrick);

						foreach (char ch in brick.Text)
						{
							float charWidth = graphics.GetCharWidth(ch);

							if (original)
							{
								extra += charWidth;

								if (extra <= width || first)
								{
									wordStart.Text.Add(ch);
									wordStartBrick.Text.Add(ch);

									wordStart.Width = extra;
									wordStartBrick.Width += charWidth;

									first = false;
								}
								else
								{
									original = false;
								}
							}

							if (!original)
							{
								wordEnd.Text.Add(ch);
								wordEndBrick.Text.Add(ch);

								wordEnd.Width += charWidth;
								wordEndBrick.Width += charWidth;
							}
						}

						if (wordStart.Height < wordStartBrick.Height)
						{
							wordStart.Height = wordStartBrick.Height;
						}

						if (wordStart.Ascent < wordStartBrick.Ascent)
						{
							wordStart.Ascent = wordStartBrick.Ascent;
						}

						if (wordEnd.Height < wordEndBrick.Height)
						{
							wordEnd.Height = wordEndBrick.Height;
						}

						if (wordEnd.Ascent < wordEndBrick.Ascent)
						{
							wordEnd.Ascent = wordEndBrick.Ascent;
						}

						original = false;
					}
				}
				else
				{
					wordEnd.Bricks.Add(brick);
					
					wordEnd.Text.Add(brick.Text);
					wordEnd.Width += brick.Width;

					if (wordEnd.Ascent < brick.Ascent)
					{
						wordEnd.Ascent = brick.Ascent;
					}

					if (wordEnd.Height < brick.Height)
					{
						wordEnd.Height = brick.Height;
					}
				}
			}
		}

		#endregion // Utils

		#endregion // Implementation
	}
}
