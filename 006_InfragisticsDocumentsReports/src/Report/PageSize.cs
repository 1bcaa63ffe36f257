using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Immutable width and height pair; both must be zero or more, so a size cannot be negative.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(PageSizeTypeConverter))]
	public class PageSize
	{
		#region Construction

		public PageSize(float width, float height)
		{
			// Zero is allowed for either dimension; only negatives are rejected.
			if (width < 0.0f) {
				throw new ArgumentOutOfRangeException("width", "[0.0, ...]");
			}
			if (height < 0.0f) {
				throw new ArgumentOutOfRangeException("height", "[0.0, ...]");
			}
			_width = width;
			_height = height;
		}
		
		#endregion Construction
		#region Properties

		public float Height
		{ 
			get {
				return _height;
			}
		}
		
		/// <summary>
		/// The name is looked up on each read; it is empty or null for a size that matches no
		/// standard entry.
		/// </summary>
		public string Name
		{
			get {
				return PageSizes.GetName(this);
			}
		} 

		public float Width
		{
			get {
				return _width;
			}
		}
		#endregion Properties

		public override string ToString()
		{
			// Uses the shared number format instead of the current culture, so the text does not
			// depend on the machine's locale.
			return _width.ToString(Converter.NumberFormatInfo) + ", " +
				_height.ToString(Converter.NumberFormatInfo);
		}

		#region Implementation

		private float _width;
		private float _height;
		
		#endregion Implementation

		#region PageSizeTypeConverter
		/// <summary>
		/// Provides a type converter to convert PageSize objects to and from various other representations.
		/// </summary>
		private class PageSizeTypeConverter : TypeConverter
		{
			public PageSizeTypeConverter()
			{ }

			/// <summary>
			/// Gets a value indicating whether this converter supports a standard set of values that can be picked from a list.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <returns></returns>
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				// Standard values are offered only when a designer context is present.
				return (context != null);
			}

			/// <summary>
			/// Gets a collection of standard values for the data type for which validation logic is supported.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <returns>A StandardValuesCollection that holds a standard set of valid values, or null if the data type does not support a standard set of values.</returns>
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The standard list is built anew on each call; its order is the order shown in
				// the picker.
				List<PageSize> standardValues = new List<PageSize>();
				standardValues.Add(PageSizes.A3);
				standardValues.Add(PageSizes.A4);
				standardValues.Add(PageSizes.A5);
				standardValues.Add(PageSizes.Executive);
				standardValues.Add(PageSizes.Folio);
				standardValues.Add(PageSizes.Ledger);
				standardValues.Add(PageSizes.Legal);
				standardValues.Add(PageSizes.Letter);
				standardValues.Add(PageSizes.Quarto);
				standardValues.Add(PageSizes.Statement);
				standardValues.Add(PageSizes.Tabloid);
				return new StandardValuesCollection(standardValues);
			}

			/// <summary>
			/// Determines if this converter can convert an object in the given source 
			/// type to the native type of the converter.
			/// </summary>
			/// <param name="context">A formatter context.</param>
			/// <param name="sourceType">The Type being queried for support.</param>
			/// <returns>True if the type converter can convert the provided type, 
			/// otherwise false.</returns>
			public override bool CanConvertFrom(ITypeDescriptorContext context,
				Type sourceType)
			{
				if (sourceType == typeof(string))
					return true;
				return base.CanConvertFrom(context, sourceType);
			}
	
			/// <summary>
			/// Determines if this converter can convert an object to the given destination type.
			/// </summary>
			/// <param name="context">A formatter context.</param>
			/// <param name="destinationType">The type that this converter is being asked to support conversions to.</param>
			/// <returns>True if the type converter can convert to the provided type, otherwise false.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(string))
					return true;
				if (destinationType == typeof(InstanceDescriptor))
					return true;
				return base.CanConvertTo(context, destinationType);
			}
	
			/// <summary>
			/// Converts from the given type to the converters native data type.
			/// </summary>
			/// <param name="context">A type descriptor through which additional context can be provided.</param>
			/// <param name="culture">The CultureInfo to use as the current culture.</param>
			/// <param name="value">The Object to convert.</param>
			/// <returns>An Object that represents the converted value.</returns>
			/// <exception cref="ArgumentException">value is not a valid value for the converter.</exception>
			/// <exception cref="FormatException">value is a String that contains a value that can not be converted to the Single in the culture.</exception>
			/// <exception cref="OverflowException">value represents a number greater than MaxValue or less than MinValue.</exception>
			/// <exception cref="Exception">The conversion cannot be performed.</exception>
			[System.Security.SecuritySafeCritical]
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if (value is string) 
				{
					// A null culture falls back to the current culture, so the separator can
					// differ between machines.
					if (culture == null)
						culture = CultureInfo.CurrentCulture;

					string sep = culture.TextInfo.ListSeparator;
					string txt = ((string)value).Trim();
                    // Blank or whitespace-only text yields Letter rather than throwing.
                    if (txt.Length == 0)
                        return PageSizes.Letter;

                    // A known size name is looked up first, so only text that names no standard
                    // size goes on to be split into numbers.
                    PageSize ps = PageSizes.GetPageSize(txt);
					if (ps != null)
						return ps;

					// Only the first character of the culture's list separator is used to split,
					// so a multi-character separator is cut to its first character.
					string[] parts = txt.Split(sep[0]);
					// Exactly two parts are required; "8" or "8, 11, 2" fails here rather than in
					// the number parse.
					if (parts.Length != 2) {
						throw new ArgumentException(
							string.Format("Unable to parse text '{0}' into a PageSize. Expected format is 'Width, Height'",
								txt));
					}

					TypeConverter floatConv = TypeDescriptor.GetConverter(typeof(float));
                    float[] dims = new float[2];
					for (int i = 0; i < dims.Length; i++) {
						// Each part is parsed as a float to match the constructor, so text such
						// as "8.5, 11" is accepted here.
						dims[i] = (float)floatConv.ConvertFromString(parts[i]);
					}
					return new PageSize(dims[0], dims[1]);
				}
				return base.ConvertFrom(context, culture, value);
			}
	
			/// <summary>
			/// Converts the given value object to the specified type, using the specified context and culture information.
			/// </summary>
			/// <param name="context">A type descriptor through which additional context can be provided.</param>
			/// <param name="culture">The CultureInfo to use as the current culture.</param>
			/// <param name="value">The Object to convert.</param>
			/// <param name="destinationType">The Type to convert the value parameter to.</param>
			/// <returns>An Object that represents the converted value.</returns>
			/// <exception cref="ArgumentNullException">The destinationType parameter is null.</exception>
			/// <exception cref="Exception">The conversion cannot be performed.</exception>
			[System.Security.SecuritySafeCritical]
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				PageSize ps = (value as PageSize);

				if (typeof(string) == destinationType && ps != null) {
					// A size that matches a named standard size is written as its name, which
					// ConvertFrom reads back through the name lookup.
					if (ps.Name != null && ps.Name.Length > 0) {
						return ps.Name;
					}
					if (culture == null)
						culture = CultureInfo.CurrentCulture; 

					string listSeparator = culture.TextInfo.ListSeparator;
					// The output uses ps.Width and ps.Height formatted with the current thread
					// culture, not with the culture argument, while only the separator comes from
					// the argument.
					return string.Format(
						"{0}{2} {1}",
						ps.Width,
						ps.Height,
						listSeparator);
				}

				if (typeof(InstanceDescriptor) == destinationType && ps != null) {
					// The descriptor points at the (float, float) constructor, so the designer
					// serializer emits a constructor call with the two dimensions.
					ConstructorInfo ctor = typeof(PageSize).GetConstructor(new Type[] { typeof(float), typeof(float) });
					if (ctor != null) {
						return new InstanceDescriptor(ctor, new object [] { ps.Width, ps.Height }, true);
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion // PageSizeTypeConverter
	}
}
