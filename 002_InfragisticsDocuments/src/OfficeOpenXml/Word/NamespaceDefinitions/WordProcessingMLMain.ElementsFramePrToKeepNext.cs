using System;
using System.Diagnostics;
using System.IO.Packaging;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Globalization;
using Infragistics.Documents;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Word;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
 #region WordProcessingMLMain
	/// <summary>
	/// A class that contains 'read' and 'write' methods for all of the XML elements within the 'http://purl.oclc.org/ooxml/wordprocessingml/main' XML namespace.
	/// </summary>
	internal sealed partial class WordProcessingMLMain : XmlNamespaceDefinitionBase
	{
#region Methods (F to K)

		#region WriteFramePrElement
		/// <summary>
		/// Writes out a 'framePr' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteFramePrElement( XmlPartManagerBase partManager, Nullable<ST_DropCap> dropCapValue, Nullable<ST_DecimalNumber> linesValue, Nullable<ST_TwipsMeasure> wValue, Nullable<ST_TwipsMeasure> hValue, Nullable<ST_TwipsMeasure> vSpaceValue, Nullable<ST_TwipsMeasure> hSpaceValue, Nullable<ST_Wrap> wrapValue, Nullable<ST_HAnchor> hAnchorValue, Nullable<ST_VAnchor> vAnchorValue, Nullable<ST_SignedTwipsMeasure> xValue, Nullable<ST_XAlign> xAlignValue, Nullable<ST_SignedTwipsMeasure> yValue, Nullable<ST_YAlign> yAlignValue, Nullable<ST_HeightRule> hRuleValue, Nullable<bool> anchorLockValue )
		{
			// Attributes are written in parameter order, each one only when its nullable argument
			// has a value, so a null argument leaves that attribute out of the file. This method
			// writes the start tag and its attributes and emits no end tag.
			partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.framePr, "w" );

				string textValue;
				if ( dropCapValue.HasValue )
				{
					// Once HasValue has been checked, GetValueOrDefault returns the same value as
					// Value without repeating the has-value test.
					textValue = XmlNamespaceDefinitionBase.GetEnumAttributeString( dropCapValue.GetValueOrDefault() );
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.dropCap, textValue );
				}
				if ( linesValue.HasValue )
				{
					// Nullable<T>.ToString returns the underlying value's ToString when HasValue
					// is true, which the guard above ensures. The text is the same as calling
					// ToString on the value itself.
					textValue = linesValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.lines, textValue );
				}
				if ( wValue.HasValue )
				{
					textValue = wValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.w, textValue );
				}
				if ( hValue.HasValue )
				{
					textValue = hValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.h, textValue );
				}
				if ( vSpaceValue.HasValue )
				{
					textValue = vSpaceValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.vSpace, textValue );
				}
				if ( hSpaceValue.HasValue )
				{
					textValue = hSpaceValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.hSpace, textValue );
				}
				if ( wrapValue.HasValue )
				{
					textValue = XmlNamespaceDefinitionBase.GetEnumAttributeString( wrapValue.GetValueOrDefault() );
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.wrap, textValue );
				}
				if ( hAnchorValue.HasValue )
				{
					textValue = XmlNamespaceDefinitionBase.GetEnumAttributeString( hAnchorValue.GetValueOrDefault() );
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.hAnchor, textValue );
				}
				if ( vAnchorValue.HasValue )
				{
					textValue = XmlNamespaceDefinitionBase.GetEnumAttributeString( vAnchorValue.GetValueOrDefault() );
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.vAnchor, textValue );
				}
				if ( xValue.HasValue )
				{
					textValue = xValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.x, textValue );
				}
				if ( xAlignValue.HasValue )
				{
					textValue = XmlNamespaceDefinitionBase.GetEnumAttributeString( xAlignValue.GetValueOrDefault() );
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.xAlign, textValue );
				}
				if ( yValue.HasValue )
				{
					textValue = yValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.y, textValue );
				}
				if ( yAlignValue.HasValue )
				{
					textValue = XmlNamespaceDefinitionBase.GetEnumAttributeString( yAlignValue.GetValueOrDefault() );
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.yAlign, textValue );
				}
				if ( hRuleValue.HasValue )
				{
					textValue = XmlNamespaceDefinitionBase.GetEnumAttributeString( hRuleValue.GetValueOrDefault() );
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.hRule, textValue );
				}
				if ( anchorLockValue.HasValue )
				{
					// The boolean is converted with ST_OnOff.ToString, the same helper used for
					// history in WriteHyperlinkElement. The attribute is addressed by its full
					// namespace-qualified name as a literal rather than through a constant field.
					textValue = ST_OnOff.ToString( anchorLockValue.Value );
					partManager.XmlWriteManager.WriteAttribute( "http://purl.oclc.org/ooxml/wordprocessingml/main/anchorLock", textValue );
				}
		}
		#endregion //WriteFramePrElement

		#region ReadGridAfterElement
		/// <summary>
		/// Reads a 'gridAfter' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadGridAfterElement( XmlPartManagerBase partManager, out ST_DecimalNumber valValue )
		{
			// gridAfter, gridBefore, gridSpan and ilvl all use the shared CT_DecimalNumber
			// helpers, which take the element name and the val value.
			WordProcessingMLMain.ReadCT_DecimalNumberElement( partManager, WordProcessingMLMain.gridAfter, out valValue );
		}
		#endregion //ReadGridAfterElement

		#region WriteGridAfterElement
		/// <summary>
		/// Writes out a 'gridAfter' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteGridAfterElement( XmlPartManagerBase partManager, ST_DecimalNumber valValue )
		{
			WordProcessingMLMain.WriteCT_DecimalNumberElement( partManager, WordProcessingMLMain.gridAfter, valValue );
		}
		#endregion //WriteGridAfterElement

		#region ReadGridBeforeElement
		/// <summary>
		/// Reads a 'gridBefore' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadGridBeforeElement( XmlPartManagerBase partManager, out ST_DecimalNumber valValue )
		{
			WordProcessingMLMain.ReadCT_DecimalNumberElement( partManager, WordProcessingMLMain.gridBefore, out valValue );
		}
		#endregion //ReadGridBeforeElement

		#region WriteGridBeforeElement
		/// <summary>
		/// Writes out a 'gridBefore' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteGridBeforeElement( XmlPartManagerBase partManager, ST_DecimalNumber valValue )
		{
			WordProcessingMLMain.WriteCT_DecimalNumberElement( partManager, WordProcessingMLMain.gridBefore, valValue );
		}
		#endregion //WriteGridBeforeElement

		#region ReadGridColElement
		/// <summary>
		/// Reads a 'gridCol' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadGridColElement( XmlPartManagerBase partManager, out ST_TwipsMeasure wValue )
		{
			// A gridCol without w yields default(ST_TwipsMeasure) rather than an error. The early
			// return keeps Parse from being called with null.
			string wValueText = partManager.GetOnlyAttributeValue( WordProcessingMLMain.w );
			if ( wValueText == null )
			{
				wValue = default( ST_TwipsMeasure );
				return;
			}

			wValue = ST_TwipsMeasure.Parse( wValueText );
		}
		#endregion //ReadGridColElement

		#region WriteGridColElement
		/// <summary>
		/// Writes out a 'gridCol' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteGridColElement( XmlPartManagerBase partManager, ST_TwipsMeasure wValue )
		{
			// w is always written for gridCol, even when wValue is the default produced on read
			// for a missing attribute.
			partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.gridCol, "w" );

			string wValueText = wValue.ToString();
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.w, wValueText );
		}
		#endregion //WriteGridColElement

		#region ReadGridSpanElement
		/// <summary>
		/// Reads a 'gridSpan' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadGridSpanElement( XmlPartManagerBase partManager, out ST_DecimalNumber valValue )
		{
			WordProcessingMLMain.ReadCT_DecimalNumberElement( partManager, WordProcessingMLMain.gridSpan, out valValue );
		}
		#endregion //ReadGridSpanElement

		#region WriteGridSpanElement
		/// <summary>
		/// Writes out a 'gridSpan' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteGridSpanElement( XmlPartManagerBase partManager, ST_DecimalNumber valValue )
		{
			WordProcessingMLMain.WriteCT_DecimalNumberElement( partManager, WordProcessingMLMain.gridSpan, valValue );
		}
		#endregion //WriteGridSpanElement

		#region ReadHeaderElement
		/// <summary>
		/// Reads a 'header' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadHeaderElement( XmlPartManagerBase partManager, out string valValue )
		{
			// header is read as a CT_String, giving its val as text.
			WordProcessingMLMain.ReadCT_StringElement( partManager, WordProcessingMLMain.header, out valValue );
		}
		#endregion //ReadHeaderElement

		#region WriteHeaderElement
		/// <summary>
		/// Writes out a 'header' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteHeaderElement( XmlPartManagerBase partManager, string valValue )
		{
			WordProcessingMLMain.WriteCT_StringElement( partManager, WordProcessingMLMain.header, valValue );
		}
		#endregion //WriteHeaderElement

		#region ReadHeadersElement
		/// <summary>
		/// Reads a 'headers' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadHeadersElement( XmlPartManagerBase partManager )
		{
			// The method carries Conditional("DEBUG"), so the compiler removes every call to it
			// from builds without the DEBUG symbol. In those builds reading a headers element does
			// nothing at all; in DEBUG builds this assertion always fails.
			Debug.Assert( false, "Element 'headers' is not within the Excel 2007 spec and so is currently not support!" );
		}
		#endregion //ReadHeadersElement

		#region WriteHeadersElement
		/// <summary>
		/// Writes out a 'headers' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteHeadersElement( XmlPartManagerBase partManager )
		{
			// Unlike the reader, this method is not conditional. In builds without DEBUG the
			// assertion is compiled out and the start element is still written. In DEBUG builds
			// the start element is written once the failed assertion returns.
			Debug.Assert( false, "Element 'headers' is not within the Excel 2007 spec and so is currently not support!" );

				partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.headers, "w" );
		}
		#endregion //WriteHeadersElement

		#region ReadHiddenElement
		/// <summary>
		/// Reads a 'hidden' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadHiddenElement( XmlPartManagerBase partManager, out bool valValue )
		{
			// The on/off elements (hidden, hideMark, iCs, i, imprint, isLgl, keepLines, keepNext)
			// all go through the shared CT_OnOff reader, which yields a single bool.
			WordProcessingMLMain.ReadCT_OnOffElement( partManager, WordProcessingMLMain.hidden, out valValue );
		}
		#endregion //ReadHiddenElement

		#region WriteHiddenElement
		/// <summary>
		/// Writes out a 'hidden' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteHiddenElement( XmlPartManagerBase partManager, bool valValue )
		{
			// The shared CT_OnOff writer turns the bool into the element. Read and write use the
			// same element-name constant, so the two stay paired.
			WordProcessingMLMain.WriteCT_OnOffElement( partManager, WordProcessingMLMain.hidden, valValue );
		}
		#endregion //WriteHiddenElement

		#region ReadHideMarkElement
		/// <summary>
		/// Reads a 'hideMark' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadHideMarkElement( XmlPartManagerBase partManager, out bool valValue )
		{
			WordProcessingMLMain.ReadCT_OnOffElement( partManager, WordProcessingMLMain.hideMark, out valValue );
		}
		#endregion //ReadHideMarkElement

		#region WriteHideMarkElement
		/// <summary>
		/// Writes out a 'hideMark' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteHideMarkElement( XmlPartManagerBase partManager, bool valValue )
		{
			WordProcessingMLMain.WriteCT_OnOffElement( partManager, WordProcessingMLMain.hideMark, valValue );
		}
		#endregion //WriteHideMarkElement

		#region ReadHighlightElement
		/// <summary>
		/// Reads a 'highlight' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadHighlightElement( XmlPartManagerBase partManager, out ST_HighlightColor valValue )
		{
			// When the val attribute is absent the result stays none. The same none is passed to
			// ParseAttributeEnumValue as its default argument.
			valValue = ST_HighlightColor.none;
			string valValueText = partManager.GetOnlyAttributeValue( WordProcessingMLMain.val );
			if ( valValueText != null )
			{
				valValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue( valValueText, valValue );
			}
		}
		#endregion //ReadHighlightElement

		#region WriteHighlightElement
		/// <summary>
		/// Writes out a 'highlight' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteHighlightElement( XmlPartManagerBase partManager, ST_HighlightColor valValue )
		{
			partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.highlight, "w" );

			string valValueText = XmlNamespaceDefinitionBase.GetEnumAttributeString( valValue );
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valValueText );
			}
		#endregion //WriteHighlightElement

		#region ReadHyperlinkElement
		/// <summary>
		/// Reads a 'hyperlink' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadHyperlinkElement( XmlPartManagerBase partManager, out string tgtFrameValue, out string tooltipValue, out string docLocationValue, out bool historyValue, out string anchorValue, out string idValue )
		{
			// Every output is set before the loop, so an attribute missing from the element leaves
			// its output null, or false for history. Attributes not named in the switch are
			// ignored.
			tgtFrameValue = null;
			tooltipValue = null;
			docLocationValue = null;
			historyValue = false;
			anchorValue = null;
			idValue = null;
			foreach ( AttributeValue attribValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				// Matching is on the strict qualified name, namespace URI plus local name. anchor
				// and the relationship id therefore appear below as full literal strings, and they
				// come from two different namespaces.
				switch ( attribValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case WordProcessingMLMain.tgtFrame:
						tgtFrameValue = attribValue.Value;
						break;

					case WordProcessingMLMain.tooltip:
						tooltipValue = attribValue.Value;
						break;

					case WordProcessingMLMain.docLocation:
						docLocationValue = attribValue.Value;
						break;

					case WordProcessingMLMain.history:
						historyValue = ST_OnOff.ParseBool( attribValue.Value );
						break;

					case "http://purl.oclc.org/ooxml/wordprocessingml/main/anchor":
						anchorValue = attribValue.Value;
						break;

					// This id lives in the officeDocument relationships namespace, not the
					// wordprocessingml one. It names the relationship entry that holds the
					// hyperlink's target.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = attribValue.Value;
						break;
				}
			}
		}
		#endregion //ReadHyperlinkElement

		#region WriteHyperlinkElement
		/// <summary>
		/// Writes out a 'hyperlink' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteHyperlinkElement( 
			XmlPartManagerBase partManager, 
			string tgtFrameValue, 
			string tooltipValue, 
			string docLocationValue, 
			bool historyValue, 
			string anchorValue, 
			string idValue
		)
		{
					// The string attributes below are passed to WriteAttribute whatever their
					// value, including null. Only history is guarded.
					partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.hyperlink, "w" ); 

			string valueText = tgtFrameValue;
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.tgtFrame, valueText );
		
			valueText = tooltipValue;
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.tooltip, valueText );
		
			valueText = docLocationValue;
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.docLocation, valueText );
		
			// history is written only when true, so false is represented by the attribute being
			// absent. ReadHyperlinkElement defaults history to false, so both states survive a
			// round trip.
			if ( historyValue )
			{
				valueText = ST_OnOff.ToString( historyValue );
				partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.history, valueText );
			}

			valueText = anchorValue;
			partManager.XmlWriteManager.WriteAttribute( "http://purl.oclc.org/ooxml/wordprocessingml/main/anchor", valueText );

			valueText = idValue;
			partManager.XmlWriteManager.WriteAttribute( "http://purl.oclc.org/ooxml/officeDocument/relationships/id", valueText );



		}
		#endregion //WriteHyperlinkElement

		#region ReadICsElement
		/// <summary>
		/// Reads a 'iCs' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadICsElement( XmlPartManagerBase partManager, out bool valValue )
		{
			WordProcessingMLMain.ReadCT_OnOffElement( partManager, WordProcessingMLMain.iCs, out valValue );
		}
		#endregion //ReadICsElement

		#region WriteICsElement
		/// <summary>
		/// Writes out a 'iCs' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteICsElement( XmlPartManagerBase partManager, bool valValue )
		{
			WordProcessingMLMain.WriteCT_OnOffElement( partManager, WordProcessingMLMain.iCs, valValue );
		}
		#endregion //WriteICsElement

		#region ReadIElement
		/// <summary>
		/// Reads a 'i' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadIElement( XmlPartManagerBase partManager, out bool valValue )
		{
			WordProcessingMLMain.ReadCT_OnOffElement( partManager, WordProcessingMLMain.i, out valValue );
		}
		#endregion //ReadIElement

		#region WriteIElement
		/// <summary>
		/// Writes out a 'i' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteIElement( XmlPartManagerBase partManager, bool valValue )
		{
			WordProcessingMLMain.WriteCT_OnOffElement( partManager, WordProcessingMLMain.i, valValue );
		}
		#endregion //WriteIElement

		#region ReadIlvlElement
		/// <summary>
		/// Reads a 'ilvl' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadIlvlElement( XmlPartManagerBase partManager, out ST_DecimalNumber valValue )
		{
			WordProcessingMLMain.ReadCT_DecimalNumberElement( partManager, WordProcessingMLMain.ilvl, out valValue );
		}
		#endregion //ReadIlvlElement

		#region WriteIlvlElement
		/// <summary>
		/// Writes out a 'ilvl' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteIlvlElement( XmlPartManagerBase partManager, ST_DecimalNumber valValue )
		{
			WordProcessingMLMain.WriteCT_DecimalNumberElement( partManager, WordProcessingMLMain.ilvl, valValue );
		}
		#endregion //WriteIlvlElement

		#region ReadImprintElement
		/// <summary>
		/// Reads a 'imprint' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadImprintElement( XmlPartManagerBase partManager, out bool valValue )
		{
			WordProcessingMLMain.ReadCT_OnOffElement( partManager, WordProcessingMLMain.imprint, out valValue );
		}
		#endregion //ReadImprintElement

		#region WriteImprintElement
		/// <summary>
		/// Writes out a 'imprint' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteImprintElement( XmlPartManagerBase partManager, bool valValue )
		{
			WordProcessingMLMain.WriteCT_OnOffElement( partManager, WordProcessingMLMain.imprint, valValue );
		}
		#endregion //WriteImprintElement

		#region ReadIndElement
		/// <summary>
		/// Reads a 'ind' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadIndElement( XmlPartManagerBase partManager, 
															out Nullable<ST_SignedTwipsMeasure> startValue, 
															out Nullable<ST_DecimalNumber> startCharsValue, 
															out Nullable<ST_SignedTwipsMeasure> endValue, 
															out Nullable<ST_DecimalNumber> endCharsValue, 
															out Nullable<ST_TwipsMeasure> hangingValue, 
															out Nullable<ST_DecimalNumber> hangingCharsValue, 
															out Nullable<ST_TwipsMeasure> firstLineValue, 
															out Nullable<ST_DecimalNumber> firstLineCharsValue
															)
		{
			// All eight outputs start as null, so an indent setting missing from the element stays
			// null and WriteIndElement leaves it out again.
			startValue = null;
			startCharsValue = null;
			endValue = null;
			endCharsValue = null;
			hangingValue = null;
			hangingCharsValue = null;
			firstLineValue = null;
			firstLineCharsValue = null;
			foreach ( AttributeValue attribValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					// The legacy names left and leftChars are accepted as aliases for start and
					// startChars, and right and rightChars for end and endChars. WriteIndElement
					// only ever emits start, startChars, end and endChars, so an element read with
					// left="720" is written back as start="720". If an element carries both an
					// alias and its newer name, whichever attribute is enumerated later overwrites
					// the other.
					case WordProcessingMLMain.left:
					case WordProcessingMLMain.start:
						startValue = ST_SignedTwipsMeasure.Parse( attribValue.Value );
						break;

					case WordProcessingMLMain.leftChars:
					case WordProcessingMLMain.startChars:
						startCharsValue = ST_DecimalNumber.Parse( attribValue.Value );
						break;

					case WordProcessingMLMain.right:
					case WordProcessingMLMain.end:
						endValue = ST_SignedTwipsMeasure.Parse( attribValue.Value );
						break;

					case WordProcessingMLMain.rightChars:
					case WordProcessingMLMain.endChars:
						endCharsValue = ST_DecimalNumber.Parse( attribValue.Value );
						break;

					case WordProcessingMLMain.hanging:
						hangingValue = ST_TwipsMeasure.Parse( attribValue.Value );
						break;

					case WordProcessingMLMain.hangingChars:
						hangingCharsValue = ST_DecimalNumber.Parse( attribValue.Value );
						break;

					case WordProcessingMLMain.firstLine:
						firstLineValue = ST_TwipsMeasure.Parse( attribValue.Value );
						break;

					case WordProcessingMLMain.firstLineChars:
						firstLineCharsValue = ST_DecimalNumber.Parse( attribValue.Value );
						break;
				}
			}
		}
		#endregion //ReadIndElement

		#region WriteIndElement
		/// <summary>
		/// Writes out a 'ind' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteIndElement( 
			XmlPartManagerBase partManager, 
			Nullable<ST_SignedTwipsMeasure> startValue, 
			Nullable<ST_DecimalNumber> startCharsValue, 
			Nullable<ST_SignedTwipsMeasure> endValue, 
			Nullable<ST_DecimalNumber> endCharsValue, 
			Nullable<ST_TwipsMeasure> hangingValue, 
			Nullable<ST_DecimalNumber> hangingCharsValue, 
			Nullable<ST_TwipsMeasure> firstLineValue, 
			Nullable<ST_DecimalNumber> firstLineCharsValue
		)
		{
					// Each attribute is written only when its nullable argument has a value, so a
					// null here matches an absent attribute in ReadIndElement. This method never
					// produces the left, right, leftChars or rightChars names. It writes the start
					// tag and attributes only and emits no end tag.
					partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.ind, "w" ); 

				string valueText;
				if ( startValue.HasValue )
				{
					valueText = startValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.start, valueText );
				}
			
				if ( startCharsValue.HasValue )
				{
					valueText = startCharsValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.startChars, valueText );
				}
			
				if ( endValue.HasValue )
				{
					valueText = endValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.end, valueText );
				}
			
				if ( endCharsValue.HasValue )
				{
					valueText = endCharsValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.endChars, valueText );
				}
			
				if ( hangingValue.HasValue )
				{
					valueText = hangingValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.hanging, valueText );
				}
			
				if ( hangingCharsValue.HasValue )
				{
					valueText = hangingCharsValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.hangingChars, valueText );
				}
			
				if ( firstLineValue.HasValue )
				{
					valueText = firstLineValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.firstLine, valueText );
				}
			
				if ( firstLineCharsValue.HasValue )
				{
					valueText = firstLineCharsValue.ToString();
					partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.firstLineChars, valueText );
				}



		}
		#endregion //WriteIndElement

		#region ReadInsElement
		/// <summary>
		/// Reads a 'ins' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadInsElement( XmlPartManagerBase partManager, out string authorValue, out Nullable<DateTime> dateValue, out string idValue )
		{
			// Outputs start as null, so a missing author, date or id stays null. A null date is
			// then omitted by WriteInsElement.
			authorValue = null;
			dateValue = null;
			idValue = null;
			foreach ( AttributeValue attribValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case WordProcessingMLMain.author:
						authorValue = attribValue.Value;
						break;

					case WordProcessingMLMain.date:
						// Parsing uses the invariant culture, so the result does not depend on the
						// machine's regional settings. No DateTimeStyles are passed, so text with
						// a zone designator such as a trailing Z is converted to local time.
						// Malformed text makes DateTime.Parse throw FormatException, and nothing
						// here catches it.
						dateValue = DateTime.Parse( attribValue.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;

					case WordProcessingMLMain.id:
						idValue = attribValue.Value;
						break;
				}
			}
		}
		#endregion //ReadInsElement

		#region WriteInsElement
		/// <summary>
		/// Writes out a 'ins' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteInsElement( 
			XmlPartManagerBase partManager, 
			string authorValue, 
			Nullable<DateTime> dateValue, 
			string idValue
		)
		{
					partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.ins, "w" ); 

			// author and id are passed to WriteAttribute even when null; only date is guarded.
			string valueText = authorValue;
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.author, valueText );
		
			if ( dateValue.HasValue )
			{
				// The "s" format gives the sortable pattern yyyy-MM-ddTHH:mm:ss with invariant
				// digits. It has no fractional seconds and no zone designator, so milliseconds and
				// the value's DateTimeKind are not written out.
				valueText = dateValue.Value.ToString( "s", System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.date, valueText );
			}

			valueText = idValue;
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.id, valueText );



		}
		#endregion //WriteInsElement

		#region ReadInsideHElement
		/// <summary>
		/// Reads a 'insideH' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadInsideHElement(
			XmlPartManagerBase partManager, 
			out ST_Border valValue, 
			out Nullable<ST_HexColor> colorValue, 
			out Nullable<ST_ThemeColor> themeColorValue, 
			out Nullable<ST_UcharHexNumber> themeTintValue, 
			out Nullable<ST_UcharHexNumber> themeShadeValue, 
			out Nullable<ST_EighthPointMeasure> szValue, 
			out Nullable<ST_PointMeasure> spaceValue, 
			out Nullable<bool> shadowValue, 
			out Nullable<bool> frameValue
		)
		{
			// insideH and insideV share the CT_Border reader and differ only in the element name.
			// The reader takes a trailing true that the matching writer call does not take.
			WordProcessingMLMain.ReadCT_BorderElement(partManager, 
                                                WordProcessingMLMain.insideH, 
                                                out valValue, 
                                                out colorValue, 
                                                out themeColorValue, 
                                                out themeTintValue, 
                                                out themeShadeValue, 
                                                out szValue, 
                                                out spaceValue, 
                                                out shadowValue, 
                                                out frameValue,
                                                true);
		}
		#endregion //ReadInsideHElement

		#region WriteInsideHElement
		/// <summary>
		/// Writes out a 'insideH' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteInsideHElement( 
			XmlPartManagerBase partManager, 
			ST_Border valValue, 
			Nullable<ST_HexColor> colorValue, 
			Nullable<ST_ThemeColor> themeColorValue, 
			Nullable<ST_UcharHexNumber> themeTintValue, 
			Nullable<ST_UcharHexNumber> themeShadeValue, 
			Nullable<ST_EighthPointMeasure> szValue, 
			Nullable<ST_PointMeasure> spaceValue, 
			Nullable<bool> shadowValue, 
			Nullable<bool> frameValue
		)
		{
			// The argument order matches the CT_Border reader apart from its trailing flag. Keep
			// the two in step when adding a border attribute.
			WordProcessingMLMain.WriteCT_BorderElement(partManager, 
                                                WordProcessingMLMain.insideH, 
                                                valValue, 
                                                colorValue, 
                                                themeColorValue, 
                                                themeTintValue, 
                                                themeShadeValue, 
                                                szValue, 
                                                spaceValue, 
                                                shadowValue, 
                                                frameValue);
		}
		#endregion //WriteInsideHElement

		#region ReadInsideVElement
		/// <summary>
		/// Reads a 'insideV' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadInsideVElement(
			XmlPartManagerBase partManager, 
			out ST_Border valValue, 
			out Nullable<ST_HexColor> colorValue, 
			out Nullable<ST_ThemeColor> themeColorValue, 
			out Nullable<ST_UcharHexNumber> themeTintValue, 
			out Nullable<ST_UcharHexNumber> themeShadeValue, 
			out Nullable<ST_EighthPointMeasure> szValue, 
			out Nullable<ST_PointMeasure> spaceValue, 
			out Nullable<bool> shadowValue, 
			out Nullable<bool> frameValue
		)
		{
			// Same shared reader as insideH; only the element name changes.
			WordProcessingMLMain.ReadCT_BorderElement(partManager, 
                                                WordProcessingMLMain.insideV, 
                                                out valValue, 
                                                out colorValue, 
                                                out themeColorValue, 
                                                out themeTintValue, 
                                                out themeShadeValue, 
                                                out szValue, 
                                                out spaceValue, 
                                                out shadowValue, 
                                                out frameValue,
                                                true);
		}
		#endregion //ReadInsideVElement

		#region WriteInsideVElement
		/// <summary>
		/// Writes out a 'insideV' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteInsideVElement( 
			XmlPartManagerBase partManager, 
			ST_Border valValue, 
			Nullable<ST_HexColor> colorValue, 
			Nullable<ST_ThemeColor> themeColorValue, 
			Nullable<ST_UcharHexNumber> themeTintValue, 
			Nullable<ST_UcharHexNumber> themeShadeValue, 
			Nullable<ST_EighthPointMeasure> szValue, 
			Nullable<ST_PointMeasure> spaceValue, 
			Nullable<bool> shadowValue, 
			Nullable<bool> frameValue
		)
		{
			WordProcessingMLMain.WriteCT_BorderElement(partManager, 
                                                WordProcessingMLMain.insideV, 
                                                valValue, 
                                                colorValue, 
                                                themeColorValue, 
                                                themeTintValue, 
                                                themeShadeValue, 
                                                szValue, 
                                                spaceValue, 
                                                shadowValue, 
                                                frameValue);
		}
		#endregion //WriteInsideVElement

		#region ReadInstrTextElement
		/// <summary>
		/// Reads a 'instrText' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadInstrTextElement( XmlPartManagerBase partManager, out string value )
		{
			WordProcessingMLMain.ReadCT_TextElement( partManager, WordProcessingMLMain.instrText, out value );
		}
		#endregion //ReadInstrTextElement

		#region WriteInstrTextElement
		/// <summary>
		/// Writes out a 'instrText' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteInstrTextElement( XmlPartManagerBase partManager, string value, Action beforeWriteValueCallback = null )
		{
			// The optional callback is forwarded unchanged to WriteCT_TextElement. With the
			// default of null, no callback is passed on.
			WordProcessingMLMain.WriteCT_TextElement( partManager, WordProcessingMLMain.instrText, value, beforeWriteValueCallback );
		}
		#endregion //WriteInstrTextElement

		#region ReadIsLglElement
		/// <summary>
		/// Reads a 'isLgl' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadIsLglElement( XmlPartManagerBase partManager, out bool valValue )
		{
			WordProcessingMLMain.ReadCT_OnOffElement( partManager, WordProcessingMLMain.isLgl, out valValue );
		}
		#endregion //ReadIsLglElement

		#region WriteIsLglElement
		/// <summary>
		/// Writes out a 'isLgl' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteIsLglElement( XmlPartManagerBase partManager, bool valValue )
		{
			WordProcessingMLMain.WriteCT_OnOffElement( partManager, WordProcessingMLMain.isLgl, valValue );
		}
		#endregion //WriteIsLglElement

		#region ReadJcElement
		/// <summary>
		/// Reads a 'jc' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadJcElement( XmlPartManagerBase partManager, out ST_Jc valValue )
		{
			// A jc element without val yields start for paragraph justification.
			valValue = ST_Jc.start;
			string valValueText = partManager.GetOnlyAttributeValue( WordProcessingMLMain.val );
			if ( valValueText != null )
			{
				// Unlike ReadHighlightElement, parsing goes through an ST_Jc-specific helper that
				// also receives the part manager.
				valValue = WordProcessingMLMain.ParseST_JcText( valValueText, valValue, partManager );
			}
		}
		#endregion //ReadJcElement

		#region WriteJcElement
		/// <summary>
		/// Writes out a 'jc' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteJcElement( XmlPartManagerBase partManager, ST_Jc valValue )
		{
			partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.jc, "w" );

			// The text comes from GetST_JcText with the part manager, pairing with ParseST_JcText
			// on the read side. Both jc writers use the same element name and differ only in the
			// enumeration they accept.
			string valValueText = WordProcessingMLMain.GetST_JcText( partManager, valValue );
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valValueText );
			}
		#endregion //WriteJcElement

		#region ReadJcElement
		/// <summary>
		/// Reads a 'jc' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadJcElement( XmlPartManagerBase partManager, out ST_JcTable valValue )
		{
			// This overload differs from the ST_Jc one above only in the type of its out
			// parameter, which C# permits, so the caller's variable type picks table justification
			// or paragraph justification. Without val the result is center, not start as in the
			// ST_Jc overload.
			valValue = ST_JcTable.center;
			string valValueText = partManager.GetOnlyAttributeValue( WordProcessingMLMain.val );
			if ( valValueText != null )
			{
				valValue = WordProcessingMLMain.ParseST_JcTableText( valValueText, valValue, partManager );
			}
		}
		#endregion //ReadJcElement

		#region WriteJcElement
		/// <summary>
		/// Writes out a 'jc' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteJcElement( XmlPartManagerBase partManager, ST_JcTable valValue )
		{
			partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.jc, "w" );

			string valValueText = WordProcessingMLMain.GetST_JcTableText( partManager, valValue );
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valValueText );
			}
		#endregion //WriteJcElement

		#region ReadKeepLinesElement
		/// <summary>
		/// Reads a 'keepLines' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadKeepLinesElement( XmlPartManagerBase partManager, out bool valValue )
		{
			WordProcessingMLMain.ReadCT_OnOffElement( partManager, WordProcessingMLMain.keepLines, out valValue );
		}
		#endregion //ReadKeepLinesElement

		#region WriteKeepLinesElement
		/// <summary>
		/// Writes out a 'keepLines' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteKeepLinesElement( XmlPartManagerBase partManager, bool valValue )
		{
			WordProcessingMLMain.WriteCT_OnOffElement( partManager, WordProcessingMLMain.keepLines, valValue );
		}
		#endregion //WriteKeepLinesElement

		#region ReadKeepNextElement
		/// <summary>
		/// Reads a 'keepNext' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void ReadKeepNextElement( XmlPartManagerBase partManager, out bool valValue )
		{
			WordProcessingMLMain.ReadCT_OnOffElement( partManager, WordProcessingMLMain.keepNext, out valValue );
		}
		#endregion //ReadKeepNextElement

		#region WriteKeepNextElement
		/// <summary>
		/// Writes out a 'keepNext' element from the 'http://purl.oclc.org/ooxml/wordprocessingml/main' namespace.
		/// </summary>
		public static void WriteKeepNextElement( XmlPartManagerBase partManager, bool valValue )
		{
			WordProcessingMLMain.WriteCT_OnOffElement( partManager, WordProcessingMLMain.keepNext, valValue );
		}
		#endregion //WriteKeepNextElement

#endregion Methods (F to K)

	}
 #endregion //WordProcessingMLMain
}
