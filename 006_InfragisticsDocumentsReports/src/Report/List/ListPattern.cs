/*
 * Holds a reusable set of list settings: bullets, start number, interval, borders, margins,
 * paddings and background. Apply writes all of them onto any IList through its setters, and
 * List.ApplyPattern calls Apply and records the pattern. A new pattern has a fresh Bullets, start
 * number 1 and interval 5, the same as a new List, and its borders are created up front.
 * Background, paddings and margins stay null until their getters first create them.
 */
namespace Infragistics
{
    namespace Documents
    {
        namespace Reports
        {
            namespace Report
            {
                namespace List
                {


                    public class ListPattern
                    {

                        #region Private Members

                        private Bullets _bullets;
                        private int _startNumber;
                        private float _interval;
                        /// <summary>
                        /// Always non-null: created in the constructor, and the setter rejects
                        /// null.
                        /// </summary>
                        private Borders _borders;
                        /// <summary>
                        /// Margins, paddings and background stay null until their getter is read or
                        /// a value is set, so Apply can pass null for them.
                        /// </summary>
                        private Margins _margins;
                        private Paddings _paddings;
                        private Background _background;

                        #endregion // Private Members


                        #region Constructor

                        /// <summary>
                        /// Initializes an instance of ListPattern.
                        /// </summary>
                        public ListPattern ()
                        {
                            // Same function defaults as a new List: a fresh Bullets, numbering
                            // from 1 and a 5-unit gap. Borders are created here too.
                            _bullets = new Bullets ();
                            _startNumber = 1;
                            _interval = 5.0f;
                            _borders = new Borders ();
                        }

                        #endregion // Constructor


                        #region Background

                        /// <summary>
                        /// Gets or sets the background.
                        /// </summary>
                        public Background Background
                        {
                            get
                            {
                                // A default Background is created on first read. The setter
                                // rejects null, so once the background has been read or set it is
                                // never null again.
                                if ( _background == null )
                                {
                                    _background = new Background ();
                                }

                                return _background;
                            }
                            set
                            {
                                if ( value == null )
                                {
                                    throw new System.ArgumentNullException ();
                                }

                                _background = value;
                            }
                        }

                        #endregion // Background


                        #region Borders

                        /// <summary>
                        /// Gets or sets the borders.
                        /// </summary>
                        public Borders Borders
                        {
                            get
                            {
                                return _borders;
                            }
                            set
                            {
                                if ( value == null )
                                {
                                    throw new System.ArgumentNullException ();
                                }

                                _borders = value;
                            }
                        }

                        #endregion // Borders


                        #region Bullets

                        /// <summary>
                        /// Gets or sets the bullets.
                        /// </summary>
                        public Bullets Bullets
                        {
                            get
                            {
                                return _bullets;
                            }
                            set
                            {
                                // Null is rejected, which keeps Apply from passing a null Bullets
                                // to a list whose own setter would throw on it.
                                if ( value == null )
                                {
                                    throw new System.ArgumentNullException ();
                                }

                                _bullets = value;
                            }
                        }

                        #endregion // Bullets


                        #region Interval

                        /// <summary>
                        /// Gets or sets the interval.
                        /// </summary>
                        public float Interval
                        {
                            get
                            {
                                return _interval;
                            }
                            set
                            {
                                // Any value is stored as it is and copied unchanged by Apply.
                                _interval = value;
                            }
                        }

                        #endregion // Interval


                        #region Paddings

                        /// <summary>
                        /// Gets or sets the paddings.
                        /// </summary>
                        public Paddings Paddings
                        {
                            get
                            {
                                // A default Paddings is created on first read. Unlike Background,
                                // the setter accepts null, and the next read replaces that null
                                // with a new Paddings.
                                if ( _paddings == null )
                                {
                                    _paddings = new Paddings ();
                                }

                                return _paddings;
                            }
                            set
                            {
                                _paddings = value;
                            }
                        }

                        #endregion // Paddings


                        #region Margins

                        /// <summary>
                        /// Gets or sets the margins.
                        /// </summary>
                        public Margins Margins
                        {
                            get
                            {
                                // Works like Paddings: a default Margins is created on first read,
                                // and a null set is replaced on the next read.
                                if ( _margins == null )
                                {
                                    _margins = new Margins ();
                                }

                                return _margins;
                            }
                            set
                            {
                                _margins = value;
                            }
                        }

                        #endregion // Margins


                        #region StartNumber

                        /// <summary>
                        /// Gets or sets the start number.
                        /// </summary>
                        public int StartNumber
                        {
                            get
                            {
                                return _startNumber;
                            }
                            set
                            {
                                _startNumber = value;
                            }
                        }

                        #endregion // StartNumber


                        #region Apply

                        /// <summary>
                        /// Applies the pattern to the specified list.
                        /// </summary>
                        /// <param name="list">List.</param>
                        public void Apply ( IList list )
                        {
                            // A null list throws before anything is written, so a failed call
                            // leaves the list unchanged.
                            if ( list == null )
                            {
                                throw new System.ArgumentNullException ( "list" );
                            }

                            // Function.
                            list.Bullets = _bullets;
                            // Bullets, start number and interval overwrite the list's values.
                            // _bullets is never null here, so List's own null check on Bullets
                            // cannot fire.
                            list.StartNumber = _startNumber;
                            list.Interval = _interval;

                            // Effects.
                            list.Borders = _borders;
                            // The effects are written from the fields, not through the lazy
                            // getters. Any of margins, paddings or background that were never read
                            // or set reach the list as null, and List's layout code treats null
                            // margins and paddings as zero.
                            list.Margins = _margins;
                            list.Paddings = _paddings;
                            list.Background = _background;
                        }

                        #endregion // Apply

                    }
                }
            }
        }
    }
}
