/*
 * Represents a quick-table cell that shows one image scaled to the cell's width and placed whole
 * in a single ImageArea. Measure first works out the drawn size from the column width, margins,
 * paddings, border pens and the image's aspect ratio. It then steps a state machine kept in
 * _state: check the space left, create the area, add it to the parent composition, finish. Align
 * later moves the area down for middle or bottom alignment, using the same aspect-ratio formula.
 */
using System;

using graphics = Infragistics.Documents.Reports.Graphics;
using document = Infragistics.Documents.Reports.Report;
using projection = Infragistics.Documents.Reports.Report.Projection.Image;
using utils = Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    /// <summary>
    /// <c>IImageCell</c> implementation.
    /// </summary>
    internal class ImageCell : QuickTableCell, IImageCell
    {
        #region Member variables

        /// <summary>
        /// Stored as passed to the constructor; its pixel Width and Height supply the aspect ratio
        /// used by Measure and Align.
        /// </summary>
        private graphics::Image _image;
        private graphics::Color _transparentColor;
        /// <summary>
        /// Opacity handed to the ImageArea; starts at 1.0 and is kept within [0, 1] by the Alpha
        /// setter.
        /// </summary>
        private float _alpha;
        private IQuickTableRow parent;
        #endregion // Member variables

        #region Construction

        public ImageCell ( Report report, graphics::Image image )
            : base( report )
		{
            _image = image;
            _alpha = 1.0f;
		}

        #endregion // Construction

		#region IImageCell Members

		/// <summary>
		/// Alpha property gets or sets the value of an alpha channel (transparency) of a image cell.
		/// </summary>
		public float Alpha
		{
			get
			{
				return _alpha;
			}
			set
			{
				// Both ends are allowed, so 0.0 and 1.0 pass, while for example 1.5 or -0.1 throw
				// with the range text as the message and no parameter name.
				if ( value < 0.0f || value > 1.0f )
				{
					throw new ArgumentOutOfRangeException( null, "[0.0, 1.0]" );
				}
                
                _alpha = value;
			}
		}

        /// <summary>
		/// Image property gets a image element of a cell.
		/// </summary>
		public graphics::Image Image
        {
            get
            {
                return _image;
            }
        }
		/// <summary>
        /// Gets a parent IQuickTableRow.
		/// </summary>
		public IQuickTableRow Parent
		{
			get
			{
                return this.parent;
			}
		}

		/// <summary>
		/// TransparentColorproperty gets or sets a color that should be deemed as completely transparent color.
		/// </summary>
        public graphics::Color TransparentColor
        {
            get
            {
                return _transparentColor;
            }
            set
            {
                _transparentColor = value;
            }
        }

		/// <summary>
		/// InitializeParent method initializes the link to the parent of current instance.
		/// </summary>
		/// <param name="parent">Parent</param>
		/// <seealso cref="Parent"/>
		public void InitializeParent( IQuickTableRow parent )
		{
			if ( parent == null )
			{
				throw new ArgumentNullException( "parent" );
			}

			this.parent = parent;
		}

        /// <summary>
        /// SetTransparentColor method specifies a color in a string form as a transparent color for a image
        /// whose alpha channel is not explicitly specified. If the string is "Auto" the top-left pixel color
        /// of a current image is assigned as transparent color.
        /// </summary>
        /// <param name="value">Color value.</param>
        public void SetTransparentColor( string value )
        {
            if ( value == null )
            {
                throw new ArgumentNullException( "value" );
            }

            // The comparison is exact and case-sensitive, so "auto" is not the keyword and goes to
            // Color.Parse instead.
            if ( value == "Auto" )
            {
                // Samples the top-left pixel once, at the time of this call; Measure passes on the
                // stored color and does not read the pixel again.
                _transparentColor = _image.GetPixel( 0, 0 );
            }
            else
            {
                _transparentColor = graphics::Color.Parse( value );
            }
        }

        #endregion

        #region QuickTableCell members

        /// <summary>
        /// Align#Area method aligns (only by the vertical direction) the contents of a cell's projection.
        /// </summary>
        /// <param name="area">Area containing the projection of a inner element.</param>
        public override void Align( document::Projection.Area area )
        {
            // Only ImageArea projections of a non-empty image are moved. The size check keeps the
            // Height/Width division from dividing by zero. Top, or any other vertical value,
            // leaves OffsetY unchanged.
            if ( area is projection::ImageArea && _image.Width > 0 && _image.Height > 0 )
            {
                switch ( AlignmentResolved.Vertical )
                {
                    // The drawn height is Height/Width times the scene width, and half of the
                    // leftover scene height becomes the offset. Example: a 300x200 image in a
                    // scene 150 wide and 120 high is drawn 100 high, so OffsetY is 10.
                    case document::Alignment.Middle:
                    {
                        ((projection::ImageArea)area ).OffsetY = ( area.Scene.Height - (float)_image.Height / (float)_image.Width *
                                                                   area.Scene.Width ) / 2;
                        break;
                    }
                    // Uses the whole leftover height as the offset; with the same image and scene,
                    // OffsetY is 20.
                    case document::Alignment.Bottom:
                    {
                        ((projection::ImageArea)area ).OffsetY = area.Scene.Height - (float)_image.Height / (float)_image.Width *
                                                                 area.Scene.Width;
                        break;
                    }
                }
            }
        }

        /// <summary>ImageCell measuring method.</summary>
        /// <param name="composition">Composition for content represantation.</param>
        /// <param name="graphics">Graphics</param>
        /// <param name="mode">Measuring mode.</param>
        /// <returns>MeasureResult of the method's work.</returns>
        public override MeasureResult Measure( document::Projection.Composition composition , graphics::IGraphics graphics , MeasureMode mode )
        {
            projection::ImageArea result = null;

            // The column width less the side margins, clamped at zero, so margins wider than the
            // column give an empty width rather than a negative one.
            float width = ( _activeWidth - MarginsResolved.Left - MarginsResolved.Right );
            
            if ( width < 0.0f )
            {
                width = 0.0f;
            }
            
            float height = 0.0f;
            
            // With a known pixel width, the height follows the aspect ratio. A zero width leaves
            // the ratio undefined, so the pixel height is converted to points instead.
            if ( _image.Width != 0 )
            {
                // The width the picture itself fills: the content width less the horizontal
                // paddings and half of each side border pen.
                float res = width;
                
                if ( _paddings != null )
                {
                    res -= ( _paddings.Left + _paddings.Right );
                }
                
                if ( BordersResolved.HasLeft && BordersResolved.Left.Pen != null )
                {
                    res -= ( BordersResolved.Left.Pen.Width / 2.0f );
                }
                
                if ( BordersResolved.HasRight && BordersResolved.Right.Pen != null )
                {
                    res -= ( BordersResolved.Right.Pen.Width / 2.0f );
                }

                // Example: column 200 with margins 5 and 5 gives width 190, and paddings 2 and 2
                // leave 186. A 400x200 image then yields 93, and the vertical paddings below raise
                // the height to 97.
                height = ( (float)_image.Height / (float)_image.Width ) * res;
                
                if ( _paddings != null )
                {
                    height += ( _paddings.Top + _paddings.Bottom );
                }
                
                if ( BordersResolved.HasTop && BordersResolved.Top.Pen != null )
                {
                    height += ( BordersResolved.Top.Pen.Width / 2.0f );
                }
                
                if ( BordersResolved.HasBottom && BordersResolved.Bottom.Pen != null )
                {
                    height += ( BordersResolved.Bottom.Pen.Width / 2.0f );
                }
            }
            else
            {
                height = utils::Converter.PixelsToPoints( _image.Height );
            }
            
            if ( height < 0.0f )
            {
                height = 0.0f;
            }
                
            while ( true )
            {
                switch ( _state )
                {
                    // Normal mode checks the space first. Flush and MasterFlush skip that check
                    // and place the image however little room is left.
                    case MeasureState.Start :
                    {
                        _freshBreak = false;
                        
                        switch ( mode )
                        {
                            case MeasureMode.Normal :
                            {
                                _state = MeasureState.CheckOffset;
                                break;
                            }
                            case MeasureMode.Flush :
                            case MeasureMode.MasterFlush :
                            {
                                _state = MeasureState.Create;
                                break;
                            }
                        }
                        break;
                    }
                    // Reached on the call after a BreakBefore. It records the fresh break and
                    // makes the same mode choice as Start.
                    case MeasureState.FreshBreak :
                    {
                        _freshBreak = true;
                        
                        switch ( mode )
                        {
                            case MeasureMode.Normal :
                            {
                                _state = MeasureState.CheckOffset;
                                break;
                            }
                            case MeasureMode.Flush :
                            case MeasureMode.MasterFlush :
                            {
                                _state = MeasureState.Create;
                                break;
                            }
                        }
                        break;
                    }
                    case MeasureState.CheckOffset :
                    {
                        // The full image height counts here because the image is never split. If
                        // it and the vertical margins exceed the scene, the cell asks to be placed
                        // after a break.
                        float offset = height + MarginsResolved.Top + MarginsResolved.Bottom;
                        if ( composition.Scene.Height < offset )
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        
                        _state = MeasureState.Create;
                        break;
                    }
                    case MeasureState.Create :
                    {
                        // The area gets the computed width and height rather than the remaining
                        // scene height.
                        result = new projection::ImageArea( _image , _transparentColor , _alpha , true );
                        result.Parent = composition;
                        result.Left = composition.Scene.Left + MarginsResolved.Left;
                        result.Top = composition.Scene.Top + MarginsResolved.Top;
                        result.Width = width;
                        result.Height = height;
                        // Assigns the cell's own borders field, not BordersResolved, so this is
                        // null when Borders was never read or set.
                        result.Borders = _borders;
                        result.Margins = this.MarginsResolved;
                        result.Paddings = this._paddings;
                        result.Background = this._background;
                        result.ResetScene();

                        // Every mode goes on to Layout; no flush step is needed because the single
                        // area is complete.
                        _state = MeasureState.Layout;
                        break;
                    }
                    case MeasureState.Layout :
                    {
                        // Adds the one area to the parent composition. Later calls add nothing
                        // while _state stays End, since End just returns Ok.
                        composition.Content.Add( result );

                        _state = MeasureState.End;
                        break;
                    }
                    case MeasureState.End :
                    {
                        return MeasureResult.Ok;
                    }
                }
            }
        }

        /// <summary>Visitor support.</summary>
        public override void Process( Visitor visitor )
        {
            // An image cell has no child elements, so the visitor only enters and leaves it.
            visitor.Process( this );
            visitor.Exit( this );
        }

        /// <summary>
        /// Returns element type.
        /// </summary>
        public override ElementType Type
        {
            get
            {
                return ElementType.QuickTableImageCell;
            }
        }

        #endregion // document.Report.QuickTable.QuickTableCell members
    }
}
