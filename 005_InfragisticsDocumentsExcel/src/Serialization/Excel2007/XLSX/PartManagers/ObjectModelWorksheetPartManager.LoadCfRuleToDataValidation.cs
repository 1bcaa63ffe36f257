/*
 * Reads conditional formatting, form controls, custom sheet views and data validation from a
 * worksheet XML part, with one static handler per element that receives the shared part manager
 * and casts it to ObjectModelWorksheetPartManager. The conditional-formatting handlers share
 * _conditionalFormatInfo and its CurrentRule: the cfRule start handler creates a rule and makes it
 * current, child handlers (cfvo, f, formula, color, iconSet, dataBar, id, dxf) fill it in, and the
 * end handler clears it. Handlers for dxf, control, custom sheet view and data validation push
 * objects onto the part manager's ContextStack, where other handlers find them with Get<T>. Style
 * elements nested in a dxf are forwarded unchanged to ObjectModelStylesPartManager.
 */
using System;
using System.Globalization;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
    /// <summary>
    /// Manager for working with an Excel 2007 XLSX worksheet part of a document.
    /// </summary>
    internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager { 

    	#region LoadCfRuleElement

    	/// <summary>
    	/// Starts a conditional-formatting rule. The rule goes into info.Rules in document order
    	/// and also becomes CurrentRule, which is how every child-element handler below finds the
    	/// rule to fill in. When ConditionalFormatInfo.Assert rejects the format info, the element
    	/// is skipped and no rule is created.
    	/// </summary>
    	private static void LoadCfRuleElement( XmlPartManagerBase partManager )
    	{
    	    // Each handler in this class receives the base part manager and casts it, so these
    	    // handlers only work when registered on an ObjectModelWorksheetPartManager; any other
    	    // manager type makes the cast throw InvalidCastException.
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    ConditionalFormatInfo info = thisManager._conditionalFormatInfo;

    	    if ( !ConditionalFormatInfo.Assert( info ) )
    		return;

    	    CfRuleInfo rule = CfRuleInfo.FromElement(partManager, info, false, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule");
    	    info.Rules.Add( rule );
    	    info.CurrentRule = rule;
        }
    	#endregion //LoadCfRuleElement

    	#region LoadCfRuleEndElement

    	/// <summary>
    	/// Closes the current rule. Nothing is validated here, because the rule was fully built by
    	/// the child handlers between the start and end elements.
    	/// </summary>
    	private static void LoadCfRuleEndElement( XmlPartManagerBase partManager )
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    ConditionalFormatInfo info = thisManager._conditionalFormatInfo;

    	    if ( !ConditionalFormatInfo.Assert( info ) )
    		return;

    	    // ExtLstId is only set by LoadIdElement2009, when an id child was read for this rule.
    	    // Such rules are recorded in ExtLstPending under that id, and rules without an id are
    	    // never recorded there.
    	    if ( !string.IsNullOrEmpty(info.CurrentRule.ExtLstId) )
    			info.ExtLstPending.Add(
    				info.CurrentRule.ExtLstId,
    				info.CurrentRule
    			);

    	    // With CurrentRule null, the handlers that check for a null rule (LoadColorElement,
    	    // LoadFElement2006, LoadIdElement2009) do nothing until the next cfRule starts.
    	    info.CurrentRule = null;
        }
    	#endregion //LoadCfRuleEndElement

    	#region LoadCfvoElement2009

    	/// <summary>
    	/// Raises IsParsingCfvoX14 before the cfvo is read, so an f element nested in this cfvo is
    	/// routed by LoadFElement2006 into the new cfvo's Value instead of the rule's Formulas. The
    	/// cfvo is still read when no rule is found, and LoadCfvoElementHelper's own checks then
    	/// decide whether anything is added.
    	/// </summary>
    	private static void LoadCfvoElement2009( XmlPartManagerBase partManager )
    	{
    	    CfRuleInfo currentRule = null;
    		GetConditionalFormatInfo(partManager, out currentRule);

    	    if (currentRule != null)
    			currentRule.IsParsingCfvoX14 = true;

    	    LoadCfvoElementHelper( partManager, true );
        }
    	#endregion //LoadCfvoElement2009

    	#region LoadCfvoEndElement2009

    	/// <summary>
    	/// Lowers the flag at the end of the 2009 cfvo, so an f element read later for the same
    	/// rule goes back into Formulas.
    	/// </summary>
    	private static void LoadCfvoEndElement2009( XmlPartManagerBase partManager )
    	{
    	    CfRuleInfo currentRule = null;
    		GetConditionalFormatInfo(partManager, out currentRule);

    	    if (currentRule != null)
    			currentRule.IsParsingCfvoX14 = false;
        }
    	#endregion //LoadCfvoEndElement2009

    	#region LoadCfvoElement

    	/// <summary>
    	/// Reads a cfvo in the base spreadsheetML namespace and leaves IsParsingCfvoX14 untouched.
    	/// </summary>
    	private static void LoadCfvoElement( XmlPartManagerBase partManager )
    	{
    	    LoadCfvoElementHelper( partManager, false );
        }
        #endregion //LoadCfvoElement

        #region LoadCfvoElementHelper

    	/// <summary>
    	/// Appends one CfvoWrapper per cfvo element to the current rule's Values, in document
    	/// order. That order matters: LoadFElement2006 always writes into the last entry, so it
    	/// relies on the latest cfvo being at the end. isX14 only selects which namespace reader
    	/// parses the attributes; both readers fill the same type, value and greater-or-equal
    	/// outputs.
    	/// </summary>
    	private static void LoadCfvoElementHelper( XmlPartManagerBase partManager, bool isX14 )
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    ConditionalFormatInfo info = thisManager._conditionalFormatInfo;

    	    if (!ConditionalFormatInfo.Assert(info))
    		return;

    	    CfRuleInfo currentRule = info.CurrentRule;

    		if (!CfRuleInfo.Assert(currentRule))
    			return;

    		ST_CfvoType type;
    		string val;
    		bool greaterOrEqual;

    	    if ( isX14 )
                NamespaceDefinitions.SpreadsheetML2009Main.ReadCfvoElement( partManager, out type, out val, out greaterOrEqual );
            else
                NamespaceDefinitions.SpreadsheetMLMain.ReadCfvoElement( partManager, out type, out val, out greaterOrEqual );
    	    
    	    CfvoWrapper valueInfo = new CfvoWrapper
    	    {
                Type = type,
                Value = val,
                GreaterOrEqual = greaterOrEqual,
    	    };

    	    currentRule.Values.Add( valueInfo );
    	}
        #endregion //LoadCfvoElementHelper

    	#region LoadColorScaleElement

    	/// <summary>
    	/// The colorScale element itself stores nothing on the rule; the rule gets its data from
    	/// the cfvo and color child handlers.
    	/// </summary>
    	private static void LoadColorScaleElement( XmlPartManagerBase partManager )
    	{
        }
        #endregion //LoadColorScaleElement

        #region LoadColorElement

    	/// <summary>
    	/// Routes a color element to one of three targets. When a ColorInfo is already on the
    	/// context stack, that color is initialized from the values read and nothing else happens.
    	/// Otherwise, inside a rule with an open dxf, the color becomes the dxf's font color. If
    	/// there is no open dxf, it is appended to rule.Colors. A missing format info or rule makes
    	/// the color get read and then dropped.
    	/// </summary>
    	internal static void LoadColorElement( XmlPartManagerBase partManager )
    	{
            ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    ColorInfo info = LoadConditionalFormattingColorElementHelper(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/color");
    	    // The context-stack check comes before the rule checks, so a ColorInfo on the stack
    	    // takes the color even while a cfRule is current.
    	    ColorInfo parentColor = partManager.ContextStack.Get<ColorInfo>();

    		if ( parentColor != null )
    		{
    		    parentColor.InitializeFrom(info, thisManager._worksheet.Workbook);
                return;
            }

    	    ConditionalFormatInfo confInfo = thisManager._conditionalFormatInfo;

    	    if (confInfo == null)
    			return;

    		CfRuleInfo rule = confInfo.CurrentRule;

    		if (rule == null)
    			return;

    	    // CurrentDxf is set between LoadDxfElement2009 and LoadDxfEndElement2009, so this test
    	    // means the color element is nested in a dxf.
    	    if (rule.CurrentDxf != null)
    		{
    			DxfInfo dxf = partManager.ContextStack.Get<DxfInfo>();
    			dxf.FontColorInfo = info;
    		}
    		else
    		{
    			// Outside a dxf, colors pile up in rule.Colors in document order. For example, a
    			// colorScale with three cfvo entries and three colors leaves three ColorInfo
    			// entries here, positioned like the Values entries.
    			rule.Colors.Add( info );
    		}
        }
    	/// <summary>
    	/// Parses a CT_Color element only when elementName is one of the listed base or 2009 color
    	/// names, and returns null for any other name. Each accepted name is read with the
    	/// base-namespace CT_Color reader and given the same name, and the result is wrapped in a
    	/// new ColorInfo.
    	/// </summary>
    	private static ColorInfo LoadConditionalFormattingColorElementHelper( XmlPartManagerBase partManager, string elementName )
    	{
    	    bool? auto = null;
    	    uint? indexed = null;
            ST_UnsignedIntHex? rgb = null;
    	    uint? theme = null;
    	    // Tint starts at zero. The reader then assigns it through its out parameter, along
    	    // with the nullable auto, indexed, rgb and theme values.
    	    double tint = 0d;

    	    bool parseColor = false;
    	    switch ( elementName )
    	    {
    	        case "http://purl.oclc.org/ooxml/spreadsheetml/main/color":
    	        case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/color":
    	        case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/axisColor":
    	        case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/fillColor":
    	        case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/borderColor":
    	        case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeBorderColor":
    	        case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeFillColor":
    	            parseColor = true;
    	            break;

    	        default:
    	            break;
    	    }

    	    if (!parseColor)
    	        return null;

    	    NamespaceDefinitions.SpreadsheetMLMain.ReadCT_ColorElement(partManager, elementName, out auto, out indexed, out rgb, out theme, out tint);
    	    
    	    ColorInfo ci = new ColorInfo
    	    {
                Auto = auto,
                Indexed = indexed,
                RGB = rgb,
                Theme = theme,
                Tint = tint
    	    };
    	    return ci;
        }
        #endregion //LoadColorElement

        #region LoadFElement2006

    	/// <summary>
    	/// Handles the f element, which carries a formula as element text. Outside a 2009 cfvo, the
    	/// text is appended to the rule's Formulas. Inside one, it is set as the Value of the last
    	/// cfvo read, replacing the val attribute text captured by LoadCfvoElementHelper. A null
    	/// text is ignored, and so is an f element inside a cfvo when Values is still empty.
    	/// </summary>
    	private static void LoadFElement2006( XmlPartManagerBase partManager )
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    ConditionalFormatInfo info = thisManager._conditionalFormatInfo;

    	    if (info == null)
    			return;

    		CfRuleInfo rule = info.CurrentRule;

    		if (rule == null)
    			return;

    	    string value;
    	    NamespaceDefinitions.Excel2006Main.ReadFElement( partManager, out value );

    		if (value != null)
    		{
    			if (!rule.IsParsingCfvoX14)
    				rule.Formulas.Add( value );
    			else if (rule.Values.Count >= 1)
    			{
    				// Count - 1 picks the most recent cfvo; with Values holding two entries, index
    				// 1 receives the formula.
    				CfvoWrapper cfvo = rule.Values[rule.Values.Count - 1];
    				cfvo.Value = value;
    			}
    		}
    	}
        #endregion //LoadFElement2006

        #region LoadIconSetElement2009

    	/// <summary>
    	/// Reads an iconSet in the 2009 extension namespace, where the custom flag is kept.
    	/// </summary>
    	internal static void LoadIconSetElement2009( XmlPartManagerBase partManager )
    	{
    	    LoadIconSetElementHelper( partManager, true );
        }
    	#endregion //LoadIconSetElement2009

        #region LoadIconSetElement

    	/// <summary>
    	/// Reads an iconSet in the base namespace; LoadIconSetElementHelper clears the custom flag
    	/// for this path.
    	/// </summary>
    	internal static void LoadIconSetElement( XmlPartManagerBase partManager )
    	{
    	    LoadIconSetElementHelper( partManager, false );
        }

    	/// <summary>
    	/// Copies the iconSet attributes (icon set type, percent, reverse, show-value) onto the
    	/// current rule's IconSet. The element is skipped when either Assert check fails.
    	/// </summary>
    	private static void LoadIconSetElementHelper( XmlPartManagerBase partManager, bool isX14 )
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    ConditionalFormatInfo info = thisManager._conditionalFormatInfo;

    	    if (!ConditionalFormatInfo.Assert(info))
    		return;

    	    CfRuleInfo currentRule = info.CurrentRule;

    		if (!CfRuleInfo.Assert(currentRule))
    			return;

    		ST_IconSetType iconSet = ST_IconSetType._3TrafficLights1;
    		bool percent = true, reverse = false;
    		bool? showValue = null;
    		bool custom = false;
    		
    		if (isX14)
    			NamespaceDefinitions.SpreadsheetMLMain.ReadIconSetElement(partManager, out iconSet, out percent, out reverse, out showValue, out custom);
    		else
    			NamespaceDefinitions.SpreadsheetMLMain.ReadIconSetElement(partManager, out iconSet, out percent, out reverse, out showValue, out custom);

    		currentRule.IconSet.Type = iconSet;
    		currentRule.IconSet.Percentile = percent;
    		currentRule.IconSet.Reverse = reverse;
    		currentRule.IconSet.ShowValue = showValue;
    		// The custom flag is only kept for the 2009 element. A base-namespace iconSet always
    		// leaves Custom false, whatever the reader returned.
    		currentRule.IconSet.Custom = isX14 ? custom : false;
    	}
        #endregion //LoadIconSetElement

        #region LoadCfIconElement2009

    	/// <summary>
    	/// Adds one icon criterion per cfIcon element to the current rule's IconSet.Criteria, in
    	/// document order.
    	/// </summary>
    	private static void LoadCfIconElement2009( XmlPartManagerBase partManager )
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    CfRuleInfo rule;
    	    ConditionalFormatInfo info = GetConditionalFormatInfo(partManager, out rule);

            if (info == null)
    		return;

    	    ST_IconSetType iconSet;
    	    uint id;
    	    NamespaceDefinitions.SpreadsheetML2009Main.ReadCfIconElement(partManager, out iconSet, out id);
    	    
    	    // The uint id is cast to int, so in an unchecked context an id above int.MaxValue
    	    // becomes negative.
    	    IconCriterionWrapper criterion = new IconCriterionWrapper
    	    {
                IconSet = iconSet,
                Id = (int)id,
    	    };

    	    rule.IconSet.Criteria.Add( criterion );
    	}
        #endregion //LoadCfIconElement2009

        #region LoadColorScaleElement2009

    	/// <summary>
    	/// The 2009 colorScale element itself stores nothing on the rule.
    	/// </summary>
    	private static void LoadColorScaleElement2009( XmlPartManagerBase partManager )
    	{
        }
        #endregion //LoadColorScaleElement2009

        #region LoadDatabarElement

    	/// <summary>
    	/// Fills the base-namespace dataBar attributes: the minimum length, maximum length and
    	/// show-value flag. The other DataBar properties keep whatever they already held.
    	/// </summary>
    	internal static void LoadDatabarElement( XmlPartManagerBase partManager )
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    ConditionalFormatInfo info = thisManager._conditionalFormatInfo;

    	    if (!ConditionalFormatInfo.Assert(info))
    		return;
    	    
    	    CfRuleInfo currentRule = info.CurrentRule;

            if (!CfRuleInfo.Assert(currentRule))
    		return;

    	    uint? maxLength;
    	    uint? minLength;
    	    bool? showValue;

    	    NamespaceDefinitions.SpreadsheetMLMain.ReadDatabarElement( partManager, out maxLength, out minLength, out showValue );
    	    
    	    currentRule.DataBar.MinLength = minLength;
    	    currentRule.DataBar.MaxLength = maxLength;
    	    currentRule.DataBar.ShowValue = showValue;
    	}
        #endregion //LoadDatabarElement

        #region LoadDatabarElement2009

    	/// <summary>
    	/// Fills every DataBar property available in the 2009 extension. The nullable outputs are
    	/// copied as they are, so an attribute the reader leaves null stays null on the rule.
    	/// </summary>
    	internal static void LoadDatabarElement2009( XmlPartManagerBase partManager )
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    ConditionalFormatInfo info = thisManager._conditionalFormatInfo;

    	    if (!ConditionalFormatInfo.Assert(info))
    		return;

    	    CfRuleInfo currentRule = info.CurrentRule;

            if (!CfRuleInfo.Assert(currentRule))
    		return;

    	    uint? maxLength;
    	    uint? minLength;
    	    bool? showValue;
    	    bool? hasGradient;
    	    bool? hasBorder;
    	    ST_DataBarDirection? direction;
    	    bool? negativeBarColorSameAsPositive;
    	    bool? negativeBarBorderColorSameAsPositive;
    	    ST_DataBarAxisPosition? axisPosition;

    	    // The reader's out order puts hasBorder before hasGradient; the assignments below
    	    // match by name, not by position.
    	    NamespaceDefinitions.SpreadsheetML2009Main.ReadDatabarElement(partManager, out maxLength, out minLength, out showValue, out hasBorder, out hasGradient, out direction, out negativeBarColorSameAsPositive, out negativeBarBorderColorSameAsPositive, out axisPosition);
    	    
    	    currentRule.DataBar.MaxLength = maxLength;
    	    currentRule.DataBar.MinLength = minLength;
    	    currentRule.DataBar.ShowValue = showValue;
    	    currentRule.DataBar.HasBorder = hasBorder;
    	    currentRule.DataBar.HasGradient = hasGradient;
    	    currentRule.DataBar.Direction = direction;
    	    currentRule.DataBar.NegativeBarColorSameAsPositive = negativeBarColorSameAsPositive;
    	    currentRule.DataBar.NegativeBarBorderColorSameAsPositive = negativeBarBorderColorSameAsPositive;
    	    currentRule.DataBar.AxisPosition = axisPosition;
    	}
    	#endregion //LoadDatabarElement2009

    	#region LoadFillColorElement2009

    	/// <summary>
    	/// Each handler from here to LoadColorElement2009 reads one named 2009 color element into a
    	/// fixed slot of the current rule, and this one fills the data bar's fill color. The name
    	/// passed is in the helper's accepted list, so a ColorInfo is always produced.
    	/// </summary>
    	internal static void LoadFillColorElement2009(XmlPartManagerBase partManager)
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    CfRuleInfo rule;
    	    ConditionalFormatInfo info = GetConditionalFormatInfo(partManager, out rule);

            ColorInfo colorInfo = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/fillColor");
    	    
            rule.DataBar.FillColor = colorInfo;
        }
    	#endregion //LoadFillColorElement2009

    	#region LoadBorderColorElement2009

    	/// <summary>
    	/// Fills the data bar's border color from the 2009 borderColor element.
    	/// </summary>
    	internal static void LoadBorderColorElement2009(XmlPartManagerBase partManager)
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    CfRuleInfo rule;
    	    ConditionalFormatInfo info = GetConditionalFormatInfo(partManager, out rule);

            ColorInfo colorInfo = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/borderColor");
    	    
            rule.DataBar.BorderColor = colorInfo;
        }
    	#endregion //LoadBorderColorElement2009

    	#region LoadAxisColorElement2009

    	/// <summary>
    	/// Fills the data bar's axis color from the 2009 axisColor element.
    	/// </summary>
    	internal static void LoadAxisColorElement2009(XmlPartManagerBase partManager)
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    CfRuleInfo rule;
    	    ConditionalFormatInfo info = GetConditionalFormatInfo(partManager, out rule);

            ColorInfo colorInfo = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/axisColor");
    	    
            rule.DataBar.AxisColor = colorInfo;
        }
    	#endregion //LoadAxisColorElement2009

    	#region LoadNegativeFillColorElement2009

    	/// <summary>
    	/// Fills the data bar's negative-value fill color.
    	/// </summary>
    	internal static void LoadNegativeFillColorElement2009(XmlPartManagerBase partManager)
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    CfRuleInfo rule;
    	    ConditionalFormatInfo info = GetConditionalFormatInfo(partManager, out rule);

            ColorInfo colorInfo = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeFillColor");
    	    
            rule.DataBar.NegativeFillColor = colorInfo;
        }
    	#endregion //LoadNegativeFillColorElement2009

    	#region LoadNegativeBorderColorElement2009

    	/// <summary>
    	/// Fills the data bar's negative-value border color.
    	/// </summary>
    	internal static void LoadNegativeBorderColorElement2009(XmlPartManagerBase partManager)
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    CfRuleInfo rule;
    	    ConditionalFormatInfo info = GetConditionalFormatInfo(partManager, out rule);

            ColorInfo colorInfo = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeBorderColor");
    	    
            rule.DataBar.NegativeBorderColor = colorInfo;
        }
    	#endregion //LoadNegativeBorderColorElement2009

    	#region LoadColorElement2009

    	/// <summary>
    	/// A 2009 color element is appended to rule.Colors in document order, as LoadColorElement
    	/// does outside a dxf.
    	/// </summary>
    	internal static void LoadColorElement2009(XmlPartManagerBase partManager)
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    	    CfRuleInfo rule;
    	    ConditionalFormatInfo info = GetConditionalFormatInfo(partManager, out rule);

            ColorInfo colorInfo = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/color");
    	    
            rule.Colors.Add(colorInfo);
        }
    	#endregion //LoadColorElement2009

        #region LoadIdElement2009

        /// <summary>
        /// Stores the id read from the 2009 id element as the rule's ExtLstId. LoadCfRuleEndElement
        /// later uses it as the key when recording the rule in ExtLstPending. Without a format info
        /// or current rule, the id is not read.
        /// </summary>
        internal static void LoadIdElement2009(XmlPartManagerBase partManager)
    	{
    		ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

    		ConditionalFormatInfo confInfo = thisManager._conditionalFormatInfo;

    		if (confInfo == null)
    			return;

    		CfRuleInfo rule = confInfo.CurrentRule;

    		if (rule == null)
    			return;

    		string id;
    		NamespaceDefinitions.SpreadsheetML2009Main.ReadIdElement(partManager, out id);
    		rule.ExtLstId = id;
    	}
        #endregion //LoadIdElement2009

        #region LoadDxfElement2009

        /// <summary>
        /// Opens a differential format. The DxfInfo is pushed first, so it is on the context stack
        /// even when no rule is current. Setting CurrentDxf is what makes LoadColorElement send
        /// nested colors to the dxf's font color.
        /// </summary>
        private static void LoadDxfElement2009(XmlPartManagerBase partManager)
        {
    		DxfInfo cf = new DxfInfo();
    		partManager.ContextStack.Push( cf );

            CfRuleInfo rule;
            GetConditionalFormatInfo(partManager, out rule);

    		if ( rule != null )
    			rule.CurrentDxf = cf;
        }
    	#endregion //LoadDxfElement2009

    	#region LoadDxfEndElement2009

    	/// <summary>
    	/// Closes a dxf by converting it to a cell format and appending it to the load manager's
    	/// Dxfs, then links the current rule to it by index. The DxfInfo is read with Get, not
    	/// popped, here.
    	/// </summary>
    	private static void LoadDxfEndElement2009( XmlPartManagerBase partManager )
    	{
    	    DxfInfo info = partManager.ContextStack.Get<DxfInfo>();

    		if (info == null)
    			return;

    		ObjectModelExcelDocumentManager manager = GetExcelDocumentManager(partManager);
    		// The index is taken before Add, so it is the position the new format will occupy. For
    		// example, with 4 formats already loaded, index is 4 and the new format lands at
    		// position 4.
    		uint index = (uint)manager.LoadManager.Dxfs.Count;
    		// The format is added before the rule check, so Dxfs grows even when
    		// ConditionalFormatInfo.Assert fails and no rule receives the index.
    		manager.LoadManager.Dxfs.Add( info.ToCellFormat(manager.LoadManager) );

    	    CfRuleInfo rule;
    	    ConditionalFormatInfo confInfo = GetConditionalFormatInfo(partManager, out rule);

    	    if ( !ConditionalFormatInfo.Assert(confInfo) )
    	        return;

    	    rule.DxfId = index;
    	    // Clearing CurrentDxf sends later color elements of the same rule back to rule.Colors.
    	    rule.CurrentDxf = null;
    	}
        #endregion //LoadDxfEndElement2009

        #region LoadAlignmentElement

        /// <summary>
        /// The style elements from here to LoadFontElement are read by
        /// ObjectModelStylesPartManager's handlers, given this part manager so they work on its
        /// reader and context stack.
        /// </summary>
        private static void LoadAlignmentElement(XmlPartManagerBase partManager)
    	{
            ObjectModelStylesPartManager.LoadAlignmentElement(partManager);
        }
        #endregion //LoadAlignmentElement

        #region LoadBorderElement

        private static void LoadBorderElement(XmlPartManagerBase partManager)
    	{
            ObjectModelStylesPartManager.LoadBorderElement(partManager);
        }
        #endregion LoadBorderElement

        #region LoadBorderSideElement 

        /// <summary>
        /// Passes the side-specific reader delegate, the selector that picks a side's style out of
        /// a BorderInfo, and the optional conformance class through unchanged.
        /// </summary>
        private static void LoadBorderSideElement(XmlPartManagerBase partManager,
            ObjectModelStylesPartManager.ReadCT_BorderElement readElement,
            Func<BorderInfo, BorderStyleInfo> getBorderStyleInfo,
            ST_ConformanceClass? expectedConformance = null)
    	{
            ObjectModelStylesPartManager.LoadBorderSideElement(partManager, readElement, getBorderStyleInfo, expectedConformance);
        }
        #endregion //LoadBorderSideElement

        #region LoadFillElement

        private static void LoadFillElement(XmlPartManagerBase partManager)
    	{
            ObjectModelStylesPartManager.LoadFillElement(partManager);
        }
        #endregion //LoadFillElement

        #region LoadPatternFillElement
        
        private static void LoadPatternFillElement(XmlPartManagerBase partManager)
    	{
            ObjectModelStylesPartManager.LoadPatternFillElement(partManager);
        }
        #endregion //LoadPatternFillElement

        #region LoadGradientFillElement

        private static void LoadGradientFillElement(XmlPartManagerBase partManager)
    	{
            ObjectModelStylesPartManager.LoadGradientFillElement(partManager);
        }
        #endregion //LoadGradientFillElement

        #region LoadBgColorElement

        private static void LoadBgColorElement(XmlPartManagerBase partManager)
    	{
            ObjectModelStylesPartManager.LoadBgColorElement(partManager);
        }
        #endregion //LoadBgColorElement

        #region LoadFgColorElement

        private static void LoadFgColorElement(XmlPartManagerBase partManager)
    	{
            ObjectModelStylesPartManager.LoadFgColorElement(partManager);
        }
        #endregion //LoadFgColorElement

        #region LoadNumFmtElement

        private static void LoadNumFmtElement(XmlPartManagerBase partManager)
    	{
            ObjectModelStylesPartManager.LoadNumFmtElement(partManager);
        }
        #endregion //LoadNumFmtElement

        #region LoadProtectionElement

        private static void LoadProtectionElement(XmlPartManagerBase partManager)
    	{
            ObjectModelStylesPartManager.LoadProtectionElement(partManager);
        }
        #endregion //LoadProtectionElement

        #region LoadFontElement

        private static void LoadFontElement(XmlPartManagerBase partManager)
    	{
            ObjectModelStylesPartManager.LoadFontElement(partManager);
        }
        #endregion //LoadFontElement

        #region LoadFormulaElement

    	/// <summary>
    	/// Appends the text of a formula element to the current rule's Formulas in document order.
    	/// Unlike LoadFElement2006, it adds whatever the reader returns, including null, and
    	/// ignores IsParsingCfvoX14.
    	/// </summary>
    	private static void LoadFormulaElement( XmlPartManagerBase partManager )
    	{
    	    ObjectModelWorksheetPartManager thisManager = (ObjectModelWorksheetPartManager)partManager;

            ConditionalFormatInfo info = thisManager._conditionalFormatInfo;

    	    if (!ConditionalFormatInfo.Assert(info))
    		return;

    	    CfRuleInfo rule = info.CurrentRule;

    		if (!CfRuleInfo.Assert(rule))
    			return;

    	    string formula = null;
    	    NamespaceDefinitions.SpreadsheetMLMain.ReadFormulaElement(partManager, out formula);

    	    rule.Formulas.Add( formula );
    	}
    	#endregion //LoadFormulaElement

        #region LoadControlElement
        /// <summary>
        /// Links a form control to a legacy shape. The control's relationship id looks up
        /// round-trip data on the active part. Data already marked consumed ends the handler, so
        /// one relationship's data is attached to at most one control. The shape is looked up by
        /// shapeId and created if missing, so a control and a legacy shape loaded under the same id
        /// share one UnknownShape. That shape is pushed for the child handlers.
        /// </summary>
        private static void LoadControlElement(XmlPartManagerBase partManager)
        {
            uint shapeId;
            string namespaceId, name;
            NamespaceDefinitions.SpreadsheetMLMain.ReadControlElement(partManager, out shapeId, out namespaceId, out name);
            ObjectModelExcelDocumentManager manager = GetExcelDocumentManager(partManager);
            // The as cast yields null when the relationship data is missing or of another type. In
            // that case no consumed check happens, and ControlData2007 is set to null.
            RoundTripControlData data = manager.GetRelationshipDataFromActivePart(namespaceId) as RoundTripControlData;

            if ( null != data )
            {
                if (data.HasBeenConsumed)
                    return;

                data.HasBeenConsumed = true;
            }

            UnknownShape loadedLegacyShape;
            if ( !manager.LoadManager.LoadedLegacyShapesByShapeId.TryGetValue(shapeId, out loadedLegacyShape) )
            {
                loadedLegacyShape = new UnknownShape();
                loadedLegacyShape.ShapeId = shapeId;
                manager.LoadManager.LoadedLegacyShapesByShapeId.Add(shapeId, loadedLegacyShape);
            }
            loadedLegacyShape.ControlData2007 = data;
            partManager.ContextStack.Push(loadedLegacyShape);
        }
        #endregion //LoadControlElement

        #region LoadControlPrElement
        private static void LoadControlPrElement(XmlPartManagerBase partManager)
        {
            bool locked, 
                defaultSize, 
                print, 
                disabled, 
                recalcAlways,
                uiObject,
                autoFill,
                autoLine,
                autoPict;
            string macro,
                   altText,
                   linkedCell,
                   listFillRange,
                   cf,
                   id;
            NamespaceDefinitions.SpreadsheetMLMain.ReadControlPrElement(
                partManager, out locked, out defaultSize, out print, out disabled, out recalcAlways,
                out uiObject, out autoFill, out autoLine, out autoPict, out macro,
                out altText, out linkedCell, out listFillRange,
                out cf, out id);
        }
        #endregion //LoadControlPrElement

        #region LoadControlsElement
        private static void LoadControlsElement(XmlPartManagerBase partManager)
        {
        }
        #endregion //LoadControlsElement

        #region LoadCT_FormulaElement
        /// <summary>
        /// Parses a formula string and hands the result, with the origin cell's address, to the
        /// setFormula callback. The caller decides where the formula is stored.
        /// </summary>
        private static void LoadCT_FormulaElement(XmlPartManagerBase partManager, WorksheetCell originCell, string value, 
            FormulaType formulaType, Action<SingleTargetFormula, string> setFormula)
        {
            ObjectModelExcelDocumentManager manager = GetExcelDocumentManager(partManager);
            Workbook workbook = manager.Workbook;

            // Excel-generated files serialize integers as "#.0", such as "1.0"
            // in the formula to add. The formula parser will pick up on the ".0"
            // and assume the integer to be a decimal. Strip away ".0" from those
            // integer numbers to prevent this behavior.
            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref value);

            // The text is parsed in A1 mode with the invariant culture and the workbook's current
            // format. OrderedExternalReferences is passed so external-workbook references in the
            // text can be matched to the workbook's loaded external references. The result is cast
            // to SingleTargetFormula, which throws if the parser returns another formula type. The
            // second argument is the origin cell's address written in the worksheet's own
            // reference mode.
            setFormula((SingleTargetFormula)Formula.Parse(
                 value,
                 CellReferenceMode.A1,
                 formulaType,
                 workbook.CurrentFormat,
                 System.Globalization.CultureInfo.InvariantCulture,
                 manager.LoadManager.OrderedExternalReferences),
                 originCell.ToString(originCell.Worksheet.CellReferenceMode));
        }
        #endregion //LoadCT_FormulaElement

        #region LoadCustomSheetViewElement
    	/// <summary>
    	/// Forwards to the instance overload, which uses this part manager's reader, context stack
    	/// and worksheet.
    	/// </summary>
    	private static void LoadCustomSheetViewElement(XmlPartManagerBase partManager)
    	{
    	    ((ObjectModelWorksheetPartManager)partManager).LoadCustomSheetViewElement();
    	}

    	/// <summary>
    	/// Applies a customSheetView to the workbook's custom view with the same GUID. It pushes
    	/// that view, its print options when present, and its display options, so later handlers
    	/// find them with Get&lt;T&gt;. An unknown GUID ends the handler before anything is pushed,
    	/// so handlers that look for these objects do not find them.
    	/// </summary>
    	private void LoadCustomSheetViewElement()
    	{
    		ST_Guid guidId;
    		uint colorId, scale;
	    	bool showFormulas, showGridLines, showRowCol, showOutline, showZeros, fitToPage, printArea, filter, 
				showPageBreaks, hiddenRows, hiddenColumns, showAutoFilter;
    		ST_SheetState state;
    		bool filterUnique;
    		ST_SheetViewType view;
    		bool showRuler;
    		string topLeftCell;

    	    NamespaceDefinitions.SpreadsheetMLMain.ReadCustomSheetViewElement(
				this, out guidId, out scale, out colorId, out showPageBreaks, out showFormulas,
				out showGridLines, out showRowCol, out showOutline, out showZeros, out fitToPage,
				out printArea, out filter, out showAutoFilter, out hiddenRows, out hiddenColumns,
				out state, out filterUnique, out view, out showRuler, out topLeftCell);

    		ObjectModelExcelDocumentManager manager = this.ExcelDocumentManager;
    		Workbook workbook = manager.Workbook;
    		CustomViewCollection cvs = workbook.CustomViews;

    		CustomView cv = cvs[guidId];
    		if ( null == cv )
    			return;

    		this.ContextStack.Push(cv);

    		PrintOptions po = cv.GetPrintOptions(_worksheet, true);
    		if (null != po)
    			this.ContextStack.Push(po);

    		CustomViewDisplayOptions cvo = cv.GetDisplayOptions(_worksheet, true);
    		if ( null == cvo )
    			return;

    		this.ContextStack.Push(cvo);

    		cvo.MagnificationInCurrentView = (int)scale;
    		// Only a colorId other than 64 turns off the automatic gridline color; 64 leaves that
    		// flag as it was. The index is stored either way, so colorId 10 gives
    		// UseAutomaticGridlineColor false and GridlineColorIndex 10.
    		if (colorId != 64)
    			cvo.UseAutomaticGridlineColor = false;
    		cvo.ShowAutoFilter = showAutoFilter;
    		cvo.GridlineColorIndex = (int) colorId;
			cvo.ShowFormulasInCells = showFormulas;
			cvo.ShowGridlines = showGridLines;
			cvo.ShowRowAndColumnHeaders = showRowCol;
			cvo.ShowOutlineSymbols = showOutline;
			cvo.ShowZeroValues = showZeros;
			cvo.Visibility = XlsxUtilities.ToWorksheetVisibility(state);
			cvo.View = XlsxUtilities.ToWorksheetView(view);

			cvo.ShowRulerInPageLayoutView = showRuler;
    		// The top-left cell is parsed as an Excel 2007 A1 address with the invariant culture.
    		// An unparsable address ends the handler, leaving the unfrozen pane settings as they
    		// were, while the display options set above stay applied.
    		if (null != topLeftCell)
    		{
    			short column;
    			int rowIndex;
    			bool success = Utilities.ParseA1CellAddress(topLeftCell, WorkbookFormat.Excel2007, CultureInfo.InvariantCulture, out column, out rowIndex);

    			if (false == success)
    				return;

    			var settings = cvo.UnfrozenPaneSettings;
    			settings.FirstRowInTopPane = rowIndex;
    			settings.FirstColumnInLeftPane = column;
    		}
    	}
        #endregion //LoadCustomSheetViewElement

        #region LoadCustomSheetViewsElement
        private static void LoadCustomSheetViewsElement(XmlPartManagerBase partManager)
        {
        }
        #endregion //LoadCustomSheetViewsElement

        #region LoadDataValidationElement
        private static void LoadDataValidationElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadDataValidationElement();
        }

        /// <summary>
        /// Builds a DataValidationRule from a base or 2009 dataValidation element and pushes it on
        /// the context stack inside a DVInfo. The validation type picks the rule class, and for
        /// comparison types the operator picks a one- or two-constraint rule. An unmapped type or
        /// operator ends the handler, and no DVInfo is pushed for that element.
        /// </summary>
        private void LoadDataValidationElement()
        {
    		var info = new DVInfo();
    		ST_DataValidationType type;
    		ST_DataValidationErrorStyle errorStyle;
    		ST_DataValidationImeMode imeMode;
    		ST_DataValidationOperator op;
    		bool allowBlank, showDropDown, showInput, showError;
    		string errorTitle, errorText, promptTitle, prompt;

    		// The element name is compared in its strict qualified form, which tells the 2009
    		// element from the base one.
    		if (base.XmlReadManager.CurrentElementName.GetStrictQualifiedName(base.DocumentManager) == "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/dataValidation")
    		{
    			// The 2009 reader has no sqref output, so info.Sqref is not set by this element.
    			NamespaceDefinitions.SpreadsheetML2009Main.ReadDataValidationElement(this, out type, out errorStyle, out imeMode, out op, out allowBlank, out showDropDown,
    				out showInput, out showError, out errorTitle, out errorText, out promptTitle, out prompt);
    		}
    		else
    		{
				NamespaceDefinitions.SpreadsheetMLMain.ReadDataValidationElement(this, out info.Sqref, out type, out errorStyle, out imeMode, out op, out allowBlank, out showDropDown,
    				out showInput, out showError, out errorTitle, out errorText, out promptTitle, out prompt);
    		}

    		DataValidationRule rule;
    		switch ( type )
    		{
    			case ST_DataValidationType.none:
    				rule = new AnyValueDataValidationRule();
    				break;
    			case ST_DataValidationType.list:
    				ListDataValidationRule listRule = new ListDataValidationRule();
    				// ShowDropdown is set to the negation of the showDropDown attribute: an
    				// attribute read as true gives ShowDropdown false.
    				listRule.ShowDropdown = !showDropDown;
    				rule = listRule;
    				break;
    			case ST_DataValidationType.custom:
    				rule = new CustomDataValidationRule();
    				break;
    			case ST_DataValidationType.time:
    			case ST_DataValidationType.date:
    			case ST_DataValidationType.whole:
    			case ST_DataValidationType._decimal:
    			case ST_DataValidationType.textLength:
    				// between and notBetween take two constraints, and the six comparisons take
    				// one. The operator and the type are converted by XlsxUtilities and cast to
    				// the rule's own enum types.
    				switch ( op )
    				{
    					case ST_DataValidationOperator.between:
    					case ST_DataValidationOperator.notBetween:
    						rule = new TwoConstraintDataValidationRule((TwoConstraintDataValidationOperator)XlsxUtilities.ToDataValidationOperatorType(op), (DataValidationCriteria)XlsxUtilities.ToDataValidationType(type));
    						break;
    					case ST_DataValidationOperator.equal:
    					case ST_DataValidationOperator.notEqual:
    					case ST_DataValidationOperator.lessThan:
    					case ST_DataValidationOperator.lessThanOrEqual:
    					case ST_DataValidationOperator.greaterThan:
    					case ST_DataValidationOperator.greaterThanOrEqual:
    						rule = new OneConstraintDataValidationRule((OneConstraintDataValidationOperator)XlsxUtilities.ToDataValidationOperatorType(op), (DataValidationCriteria)XlsxUtilities.ToDataValidationType(type));
    						break;
    					default:
    						return;
    				}
    				break;
    			default:
    				return;
    		}

    		// Only the error text and prompt text are unescaped; the two titles are assigned as
    		// read.
    		errorText = DataValidationUnescapeDescription(errorText);
    		prompt = DataValidationUnescapeDescription(prompt);

			// The blank-cell flag goes to AllowNullInternal; the remaining properties map
			// one-to-one from the attributes, with the enums converted by XlsxUtilities.
			rule.AllowNullInternal = allowBlank;
    		rule.ErrorStyle = XlsxUtilities.ToDataValidationErrorStyle(errorStyle);
    		rule.ImeMode = XlsxUtilities.ToDataValidationImeMode(imeMode);
    		rule.ShowInputMessage = showInput;
    		rule.ShowErrorMessageForInvalidValue = showError;
    		rule.InputMessageTitle = promptTitle;
    		rule.InputMessageDescription = prompt;
    		rule.ErrorMessageTitle = errorTitle;
    		rule.ErrorMessageDescription = errorText;

    		info.Rule = rule;
    		// The DVInfo carries the rule and, for the base element, its sqref to later handlers
    		// through the context stack.
    		this.ContextStack.Push(info);
    	}

    	/// <summary>
    	/// Forwards the dataValidation end element to the instance method, which works on this part
    	/// manager's state.
    	/// </summary>
    	private static void LoadDataValidationEndElement(XmlPartManagerBase partManager)
    	{
    	    ((ObjectModelWorksheetPartManager)partManager).LoadDataValidationEndElement();
    	}
    	#endregion //LoadDataValidationElement
    } 
}
