using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Class that represents margins around the paper.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( PageMargins.PageMarginsTypeConverter ) )]
	public class PageMargins
	{
		#region PageMarginsTypeConverter Class

		/// <summary>
		/// Design-time conversion between PageMargins and text, covering the four named presets.
		/// </summary>
		private class PageMarginsTypeConverter : TypeConverter
		{
			public override Boolean GetStandardValuesSupported( ITypeDescriptorContext context )
			{
				// Standard values are only offered when a context is available.
				return context != null;
			}

			public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
			{
				List< PageMargins > values = new List< PageMargins >();
				values.Add( PageMargins.Normal );
				values.Add( PageMargins.Narrow );
				values.Add( PageMargins.Moderate );
				values.Add( PageMargins.Wide );

				return new StandardValuesCollection( values );
			}

			public override Boolean CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
			{
				if ( sourceType == typeof( String ) )
					return true;

				return base.CanConvertFrom( context, sourceType );
			}

			public override Boolean CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				if ( destinationType == typeof( String ) )
					return true;

				if ( destinationType == typeof( InstanceDescriptor ) )
					return true;

				return base.CanConvertTo( context, destinationType );
			}

			[System.Security.SecuritySafeCritical]
			public override Object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType )
			{
				PageMargins pageMargins = value as PageMargins;
				if ( destinationType == typeof( String ) && pageMargins != null )
				{
					// Named presets become their name. Other margins become a list in the
					// culture's list separator, e.g. "72; 72; 72; 72" where that separator is ';'.
					if ( pageMargins.Name != null && pageMargins.Name.Length > 0 )
						return pageMargins.Name;

					if ( culture == null )
						culture = CultureInfo.CurrentCulture;

					String separator = culture.TextInfo.ListSeparator;
					return String.Format( "{0}{4} {1}{4} {2}{4} {3}", pageMargins.Left, pageMargins.Top, pageMargins.Right, pageMargins.Bottom, separator );
				}

				if ( destinationType == typeof( InstanceDescriptor ) && pageMargins != null )
				{
					// Gives designer serialization the four-float constructor, so generated code
					// rebuilds the margins by value.
					ConstructorInfo constructor = typeof( PageMargins ).GetConstructor( new Type[] { typeof( Single ), typeof( Single ), typeof( Single ), typeof( Single ) } );

					if ( constructor != null )
						return new InstanceDescriptor( constructor, new Object[] { pageMargins.Left, pageMargins.Top, pageMargins.Right, pageMargins.Bottom }, true );
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}

			/// <summary>
			/// Accepts an empty string (giving Normal), a preset name, or four integers in Left,
			/// Top, Right, Bottom order.
			/// </summary>
			public override Object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, Object value )
			{
				if ( value is String )
				{
					if ( culture == null )
						culture = CultureInfo.CurrentCulture;

					String separator = culture.TextInfo.ListSeparator;

					String text = ((String)value).Trim();
					if ( text.Length == 0 )
						return PageMargins.Normal;

					PageMargins pageMargins = PageMargins.GetPageMargins( text );
					if ( pageMargins != null )
						return pageMargins;

					// Only the first character of the list separator is used to split.
					String[] parts = text.Split( separator[ 0 ] );
					if ( parts.Length != 4 )
						throw new ArgumentException( String.Format( "Unable to parse text '{0}' into a PageMargins. Expected format is 'Width, Height'", text ) );
					else
					{
						// Each part goes through the int converter, so fractional values fail to
						// parse.
						TypeConverter converter = TypeDescriptor.GetConverter( typeof( int ) );
						int[] values = new int[ 4 ];
						for ( int i = 0; i < values.Length; i++ )
						{
							values[ i ] = (Int32)converter.ConvertFromString( parts[ i ] );
						}
						return new PageMargins( values[ 0 ], values[ 1 ], values[ 2 ], values[ 3 ] );
					}
				}

				return base.ConvertFrom( context, culture, value );
			}
		}

		#endregion PageMarginsTypeConverter Class

		#region Static Members

		/// <summary>
		/// Name-to-preset and text-to-name lookups. The text key is ToString of the margins, so any
		/// equal margins map back to a preset name.
		/// </summary>
		private static Dictionary< String, PageMargins > _pageMargins = new Dictionary< String, PageMargins >( 4 );
		private static Dictionary< String, String > _names = new Dictionary< String, String >( 4 );

		/// <summary>
		/// Values are points at 72 per inch: Normal is 1in, Narrow 0.5in, Moderate 0.75in by 1in,
		/// Wide 2in by 1in.
		/// </summary>
		private static PageMargins _pageMarginsNormal = new PageMargins( 72, 72, 72, 72 );
		private static PageMargins _pageMarginsNarrow = new PageMargins( 36, 36, 36, 36 );
		private static PageMargins _pageMarginsModerate = new PageMargins( 54.0f, 72, 54.0f, 72 );
		private static PageMargins _pageMarginsWide = new PageMargins( 144, 72, 144, 72 );

		/// <summary>
		/// The presets must already exist when these lookups are filled, which field initializer
		/// order ensures.
		/// </summary>
		static PageMargins()
		{
			_pageMargins.Add( "Normal", PageMargins.Normal );
			_pageMargins.Add( "Narrow", PageMargins.Narrow );
			_pageMargins.Add( "Moderate", PageMargins.Moderate );
			_pageMargins.Add( "Wide", PageMargins.Wide );

			_names.Add( PageMargins.Normal.ToString(), "Normal" );
			_names.Add( PageMargins.Narrow.ToString(), "Narrow" );
			_names.Add( PageMargins.Moderate.ToString(), "Moderate" );
			_names.Add( PageMargins.Wide.ToString(), "Wide" );
		}

		#endregion Static Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PageMargins"/> class with the specified margins.
		/// </summary>
		/// <param name="left">The left margin around the paper in points.</param>
		/// <param name="top">The top margin around the paper in points.</param>
		/// <param name="right">The right margin around the paper in points.</param>
		/// <param name="bottom">The bottom margin around the paper in points.</param>
		public PageMargins( Single left, Single top, Single right, Single bottom )
		{
			// Negative margins are rejected; zero is allowed.
			if ( left < 0 )
				throw new ArgumentOutOfRangeException( "width", "[0.0, ...]" );

			if ( top < 0 )
				throw new ArgumentOutOfRangeException( "height", "[0.0, ...]" );

			if ( right < 0 )
				throw new ArgumentOutOfRangeException( "height", "[0.0, ...]" );

			if ( bottom < 0 )
				throw new ArgumentOutOfRangeException( "height", "[0.0, ...]" );

			_left = left;
			_top = top;
			_right = right;
			_bottom = bottom;
		}

		#endregion Constructors

		#region Margins

		/// <summary>
		/// Gets the left margin around the paper in points.
		/// </summary>
		public Single Left
		{
			get { return _left; }
		}
		private Single _left;

		/// <summary>
		/// Gets the top margin around the paper in points.
		/// </summary>
		public Single Top
		{
			get { return _top; }
		}
		private Single _top;

		/// <summary>
		/// Gets the right margin around the paper in points.
		/// </summary>
		public Single Right
		{
			get { return _right; }
		}
		private Single _right;

		/// <summary>
		/// Gets the bottom margin around the paper in points.
		/// </summary>
		public Single Bottom
		{
			get { return _bottom; }
		}
		private Single _bottom;

		/// <summary>
		/// Gets the name of the PageMargins or <c>null</c> if the PageMargins does not have a name.
		/// </summary>
		public String Name
		{
			get { return GetName( this ); }
		}

		#endregion Margins

		#region PageMargins Properties

		/// <summary>
		/// Gets a PageMargins with 1in (72) on all sides.
		/// </summary>
		public static PageMargins Normal
		{
			get { return _pageMarginsNormal; }
		}

		/// <summary>
		/// Gets a PageMargins with 0.5in (36) on all sides.
		/// </summary>
		public static PageMargins Narrow
		{
			get { return _pageMarginsNarrow; }
		}

		/// <summary>
		/// Gets a PageMargins with 0.75in (54) on the left and right and 1in (72) on the top and bottom.
		/// </summary>
		public static PageMargins Moderate
		{
			get { return _pageMarginsModerate; }
		}

		/// <summary>
		/// Gets a PageMargins with 2in (144) on the left and right and 1in (72) on the top and bottom.
		/// </summary>
		public static PageMargins Wide
		{
			get { return _pageMarginsWide; }
		}

		#endregion PageMargins Properties

		#region PageMargins Methods

		/// <summary>
		/// Gets the name for the specified <paramref name="pageMargins"/> or <c>null</c> if the PageMargins does not have a name.
		/// </summary>
		/// <param name="pageMargins">The PageMargins.</param>
		/// <returns>The name of the specified <paramref name="pageMargins"/> or <c>null</c> if the PageMargins does not have a name.</returns>
		public static String GetName( PageMargins pageMargins )
		{
			// A name is found by comparing the invariant text form, so a preset name is returned
			// even for a separate instance with the same values.
			if ( pageMargins == null )
				return null;

			String text = pageMargins.ToString();
			if ( _names.ContainsKey( text ) )
				return _names[ text ];

			return null;
		}

		/// <summary>
		/// Gets the PageMargins for the specified <paramref name="name"/> or <c>null</c> if a PageMargins with the specified name does not exist.
		/// </summary>
		/// <param name="name">The name of the PageMargins.</param>
		/// <returns>The PageMargins for the specified <paramref name="name"/> or <c>null</c> if a PageMargins with the specified name does not exist.</returns>
		public static PageMargins GetPageMargins( String name )
		{
			if ( name == null )
				return null;

			// Lookup is case-sensitive.
			if ( _pageMargins.ContainsKey( name ) )
				return _pageMargins[ name ];

			return null;
		}

		#endregion PageMargins Methods

		/// <summary>
		/// Returns the string form of the PageMargins.
		/// </summary>
		public override String ToString()
		{
			// Uses a fixed number format so the keys in the names lookup do not depend on the
			// current culture.
			return _left.ToString( Converter.NumberFormatInfo ) + ", " + _top.ToString( Converter.NumberFormatInfo ) + ", " + _right.ToString( Converter.NumberFormatInfo ) + ", " + _bottom.ToString( Converter.NumberFormatInfo );
		}
	}
}
