using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Graphics
{

  #region Brush

    /// <summary>
    /// Contains information about how to fill or paint a shape, such as a rectangle, ellipse, or path.
    /// </summary>
    /// <see cref="SolidColorBrush"/>
    /// <see cref="LinearGradientBrush"/>
    /// <see cref="RadialGradientBrush"/>
    /// <see cref="TextureBrush"/>
    /// <see cref="HatchBrush"/>        
    public abstract class Brush : SealableBase
    {
        /// <summary>
        /// Held weakly so a cached native brush can be collected while the Brush lives; readers
        /// must expect a null target and build it again.
        /// </summary>
        private WeakReference _nativeBrush;

        /// <summary>
        /// Gets the type of brush.
        /// </summary>
        /// <value>One of the <see cref="BrushType"/> values.</value>
        public abstract BrushType Type { get; }

        /// <summary>
        /// Creates a clone of this Brush.
        /// </summary>
        /// <returns>A new mutable <see cref="Brush"/> with the same settings as the original.</returns>
        public abstract Brush Clone();

        internal INativeBrush CachedNativeBrush
        {
          get
          {
            return (INativeBrush)Utilities.GetWeakReferenceTarget(this._nativeBrush);
          }
          set
          {
            // Setting null drops the reference instead of wrapping null.
            this._nativeBrush = value == null ? null : new WeakReference((object)value);
          }
        }
    }

    /// <summary>
    /// Represents the result of the brush client settings applied against Bounds or Color.
    /// </summary>
    public abstract class DirectBrush : Brush
    {
    }

  #endregion // Brush

  #region IndirectBrush

    /// <summary>
    /// Represents a brush which defers part of its settings until the target range is known.
    /// </summary>
    public abstract class IndirectBrush : Brush
    {

      /// <summary>
      /// Applies a target range and returns a direct brush
      /// </summary>
      /// <param name="x">The x-coordinate of the upper-left corner of the rectangular bounds.</param>
      /// <param name="y">The y-coordinate of the upper-left corner of the rectangular bounds.</param>
      /// <param name="width">The width of the indirect brush in device-independent units.</param>
      /// <param name="height">The height of the indirect brush in device-independent units.</param>
      /// <returns>A <see cref="DirectBrush"/> with the specified range and inherits all other settings.</returns>
      public abstract DirectBrush SetBounds(float x, float y, float width, float height);
    }

  #endregion // IndirectBrush

  #region ColorBlend*

    #region ColorBlendEntry

    /// <summary>
    /// Encapsulates an <see cref="Color"/> (color) and a float value (position) that specifies the percentage of distance along a gradient line (gradient width).
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// <see cref="LinearGradientBrush.ColorBlend"/> uses a <see cref="ColorBlendEntry"/> to specify how to transition between multiple colors on a LinearGradientBrush.
    /// </para>
    /// <para class="body">
    /// If the three colors and two adjacent blends are used (for example, from red to blue to green):
    /// <code>
    /// {
    ///     Color red = Color.FromArgb(1.0f,0,0);
    ///     Color blue = Color.FromArgb(0,0,1.0f);
    ///     Color green = Color.FromArgb(0,1.0f,0);
    ///     Point origin = new Point(0, 0);
    ///     Point extent = new Point(100, 50);
    ///     LinearGradientBrush gradientBrush = new LinearGradientBrush(origin, extent, red, green);
    ///     gradientBrush.ColorBlend.Add(blue, 0.2f);
    /// }
    /// </code>
    /// </para>
    /// </remarks>
    public class ColorBlendEntry : SealableBase
    {
        /// <summary>
        /// Never null; both the constructor and the setter reject null.
        /// </summary>
        private Color _color;
        private float _position;

        /// <summary>
        /// Initializes a new instance of the ColorBlendEntry class.
        /// </summary>
        /// <param name="color">An instance of the <see cref="Color"/> using to initialize a ColorBlendEntry.</param>
        /// <param name="position">A float value value that specifies the percentage of distance along a gradient line to place the color.</param>
        public ColorBlendEntry(Color color, float position)
        {
            if (color == null)
            {
                throw new System.ArgumentNullException("color");
            }

            this._color = color;
            this._position = position;
        }

        /// <summary>
        /// Gets or sets the <see cref="Color"/> of the ColorBlendEntry.
        /// </summary>
        public Color Color
        {
            get { return this._color; }
            set
            {
                // The sealed check runs before the null check, so a sealed entry throws its sealed
                // error even when the value is null.
                VerifyNotSealed(this);
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                this._color = value;
            }
        }

        /// <summary>
        /// Gets or sets the position (stop value) of the color blend.
        /// </summary>
        public float Position
        {
            get { return this._position; }
            set
            {
                // Position is not range-checked here; values outside 0 to 1 are stored as given.
                VerifyNotSealed(this);
                this._position = value;
            }
        }

        /// <summary>
        /// Creates and returns a copy of this ColorBlendEntry.
        /// </summary>
        /// <returns>New instance of a ColorBlendEntry.</returns>
        public ColorBlendEntry Clone()
        {
            // The copy is a new entry and is never sealed, even when this one is.
            return new ColorBlendEntry(this._color, this._position);
        }

        /// <summary>
        /// Compares this ColorBlendEntry object to the specified <see cref="ColorBlendEntry"/>.
        /// </summary>
        /// <param name="entry">An instance of the ColorBlendEntry that will be compared to this ColorBlendEntry.</param>
        /// <returns>true if the specified <see cref="ColorBlendEntry"/> objects are equal, otherwise - false.</returns>
        public bool Equals(Infragistics.Documents.Reports.Graphics.ColorBlendEntry entry)
        {
            if (entry == null)
            {
                return false;
            }

            // Same reference is equal without comparing fields.
            if ((object)entry == (object)this)
            {
                return true;
            }

            // Positions compare by exact float equality, so 0.2 and 0.2000001 differ.
            if (this._color.Equals(entry.Color) && this._position == entry.Position)
            {
                return true;
            }

            return false;
        }
    }
    #endregion // ColorBlendEntry
    #region ColorBlend
    /// <summary>
    /// Encapsulates a <see cref="System.Collections.Generic.List`1"/> object that consists of ColorBlendEntry elements. 
    /// </summary>
    /// <remarks>
    /// <para class="body">Uses a <see cref="System.Collections.Generic.List`1"/> object of ColorBlendEntrys to define multicolor blends.</para>
    /// </remarks>
    public class ColorBlend : System.Collections.Generic.List<Infragistics.Documents.Reports.Graphics.ColorBlendEntry>, ISealable
    {
        /// <summary>
        /// Set only by Seal and never cleared; the list has no way back to unsealed.
        /// </summary>
        private bool _sealed;

        /// <summary>
        /// Initializes a new ColorBlend.
        /// </summary>
        public ColorBlend() : base() { }

        /// <summary>
        /// Initializes a new ColorBlend with an existing GDI+ color blend..
        /// </summary>
        /// <remarks>
        /// <para class="body">The new ColorBlend will contain the same colors and positions as the <see cref="System.Drawing.Drawing2D.ColorBlend"/>, but be mutable.</para>
        /// </remarks>
        public ColorBlend(System.Drawing.Drawing2D.ColorBlend blend) : base()
        {

            if (blend == null)
            {
                throw new ArgumentNullException("blend");
            }

            #region Convert gdi+ Colors into Graphics.Colors

            // Assumes Positions is at least as long as Colors; a shorter Positions array throws on
            // indexing.
            int colorCount = blend.Colors.Length;
            for (int i = 0; i < colorCount; i++)
            {
                Infragistics.Documents.Reports.Graphics.Color color = new Infragistics.Documents.Reports.Graphics.Color(blend.Colors[i]);
                float position = blend.Positions[i];
                Add(color, position);
            }

            #endregion
        }

        /// <summary>
        /// Adds a ColorBlendEntry with the specified color and position to the end of the collection.
        /// </summary>
        /// <param name="color">An instance of the <see cref="Color"/> to be added to the collection.</param>
        /// <param name="position">A float value value that specifies the percentage of distance along a gradient line to place the color.</param>
        /// <remarks>
        /// <para class="body">Each object that passes to the Add(Color, float) method along with a value that specifies the position.
        /// The value of position specifies the percentage of distance along a gradient line and must be in the range 0.0 to 1.0, inclusive.
        /// New colors are placed where the position value of the object is a higher percentage of distance from the line's starting point than the position values of the existing objects.
        /// </para>
        /// </remarks>
        public void Add(Color color, float position)
        {
            // The sealed check applies only to these added overloads; the inherited List methods
            // such as Add(entry), Remove and Clear are still reachable and bypass it.
            SealableBase.VerifyNotSealed(this);
            base.Add(new ColorBlendEntry(color, position));
        }

        /// <summary>
        /// Copies this ColorBlend.
        /// </summary>
        public ColorBlend Clone()
        {
            // The copy starts unsealed and holds unsealed entry copies, so changing it never
            // touches this blend.
            ColorBlend blend = new ColorBlend();
            foreach (ColorBlendEntry entry in this)
            {
                blend.Add(entry.Clone());
            }

            return blend;
        }

        /// <summary>
        /// Complete will add to Colors and Positions arrays a new ColorBlendEntry 
        /// (with color equals to the first color of the exists ColorBlendEntry and position = 0F), 
        /// if the position of the frist color of the exists ColorBlendEntry is not 0F. Also complete
        /// will add to Colors and Positions arrays a new ColorBlendEntry (with color equals to the 
        /// last color of the exists ColorBlendEntry and position = 1), if the position of the last 
        /// color of the exists ColorBlendEntry is not 1F.
        /// </summary>
        public Infragistics.Documents.Reports.Graphics.ColorBlend Complete()
        {
            // Needs at least one entry; an empty blend throws on this[0]. The original is never
            // changed; a new unsealed blend is returned.
            Infragistics.Documents.Reports.Graphics.ColorBlend newBlend = new Infragistics.Documents.Reports.Graphics.ColorBlend();
            // Checking the first color positions
            if (this[0].Position != 0F)
            {
                // Repeats the first color at 0, so with entries (red, 0.2), (blue, 0.8) the result
                // is (red, 0), (red, 0.2), (blue, 0.8), (blue, 1).
                newBlend.Add(this[0].Color, 0F);
            }

            foreach (ColorBlendEntry entry in this)
            {
                // Entries are cloned so the result shares no entry objects with this blend.
                newBlend.Add(entry.Clone());
            }

            // Checking the last color positions
            if (this[this.Count - 1].Position != 1F)
            {
                // A single entry at 0.5 gives three entries: that color at 0, at 0.5 and at 1.
                newBlend.Add(this[this.Count - 1].Color, 1F);
            }

            return newBlend;
        }

        /// <summary>
        /// Inserts a new entry at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which the entry is inserted.</param>
        /// <param name="color">An instance of the <see cref="Color"/> to be added to the collection.</param>
        /// <param name="position">A float value value that specifies the percentage of distance along a gradient line to place the color.</param>
        public void Insert(int index, Color color, float position)
        {
            SealableBase.VerifyNotSealed(this);
            base.Insert(index, new ColorBlendEntry(color, position));
        }

        /// <summary>
        /// Compares this ColorBlend object to the specified <see cref="ColorBlend"/>.
        /// </summary>
        /// <param name="blend">An instance of the ColorBlend that will be compared to this ColorBlend.</param>
        /// <returns>true if the specified <see cref="ColorBlend"/> objects are equal, otherwise - false.</returns>
        public bool Equals(Infragistics.Documents.Reports.Graphics.ColorBlend blend)
        {
            if (blend == null)
            {
                return false;
            }

            if ((object)blend == (object)this)
            {
                return true;
            }

            // Equal blends need the same count and entries equal in the same order; the same
            // entries in a different order do not match.
            if (blend.Count != this.Count)
            {
                return false;
            }

            int index = 0;
            foreach (ColorBlendEntry entry in this)
            {
                if (!entry.Equals(blend[index]))
                {
                    return false;
                }
                index++;
            }

            return true;
        }

        /// <summary>
        /// Seals this ColorBlend instance.
        /// </summary>
        public void Seal()
        {
            // The entries are sealed too, so neither the list nor the color or position of any
            // entry can still change through these checked members. Entries added later through
            // the inherited List methods are not sealed.
            this._sealed = true;
            // Seal the color blend entries
            foreach (ColorBlendEntry colorBlendEntry in this)
            {
                colorBlendEntry.Seal();
            }
        }

        /// <summary>
        /// True if this ColorBlend is sealed.
        /// </summary>
        public bool IsSealed
        {
            get
            {
                return _sealed;
            }
        }

    }
    #endregion // ColorBlend
  #endregion
}
