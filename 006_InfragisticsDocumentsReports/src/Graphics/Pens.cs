using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Defines a pen object that is used to draw a line or the outline of a figure.
	/// </summary>
	public static class Pens
	{
		/// <summary>
		/// This table maps a colour name to the same Pen instance that the matching property
		/// returns. A lookup by name and a property read therefore give back one shared object.
		/// </summary>
		private static Dictionary<string, Pen>	_pens;

		/// <summary>
		/// One field holds one pen per named colour. Each field is assigned once in the static
		/// constructor and is never reassigned afterwards.
		/// </summary>
		private static Pen	_penAliceBlue;
		private static Pen	_penAntiqueWhite;
		private static Pen	_penAquamarine;
		private static Pen	_penAzure;
		private static Pen	_penBeige;
		private static Pen	_penBisque;
		private static Pen	_penBlack;
		private static Pen	_penBlanchedAlmond;
		private static Pen	_penBlue;
		private static Pen	_penBlueViolet;
		private static Pen	_penBrown;
		private static Pen	_penBurlyWood;
		private static Pen	_penCadetBlue;
		private static Pen	_penChartreuse;
		private static Pen	_penChocolate;
		private static Pen	_penCoral;
		private static Pen	_penCornflowerBlue;
		private static Pen	_penCornsilk;
		private static Pen	_penCrimson;
		private static Pen	_penCyan;
		private static Pen	_penDarkBlue;
		private static Pen	_penDarkCyan;
		private static Pen	_penDarkGoldenrod;
		private static Pen	_penDarkGray;
		private static Pen	_penDarkGreen;
		private static Pen	_penDarkKhaki;
		private static Pen	_penDarkMagenta;
		private static Pen	_penDarkOliveGreen;
		private static Pen	_penDarkOrange;
		private static Pen	_penDarkOrchid;
		private static Pen	_penDarkRed;
		private static Pen	_penDarkSalmon;
		private static Pen	_penDarkSeaGreen;
		private static Pen	_penDarkSlateBlue;
		private static Pen	_penDarkSlateGray;
		private static Pen	_penDarkTurquoise;
		private static Pen	_penDarkViolet;
		private static Pen	_penDeepPink;
		private static Pen	_penDeepSkyBlue;
		private static Pen	_penDimGray;
		private static Pen	_penDodgerBlue;
		private static Pen	_penFirebrick;
		private static Pen	_penFloralWhite;
		private static Pen	_penForestGreen;
		private static Pen	_penGainsboro;
		private static Pen	_penGhostWhite;
		private static Pen	_penGold;
		private static Pen	_penGoldenrod;
		private static Pen	_penGray;
		private static Pen	_penGreen;
		private static Pen	_penGreenYellow;
		private static Pen	_penHoneydew;
		private static Pen	_penHotPink;
		private static Pen	_penIndianRed;
		private static Pen	_penIndigo;
		private static Pen	_penIvory;
		private static Pen	_penKhaki;
		private static Pen	_penLavender;
		private static Pen	_penLavenderBlush;
		private static Pen	_penLawnGreen;
		private static Pen	_penLemonChiffon;
		private static Pen	_penLightBlue;
		private static Pen	_penLightCoral;
		private static Pen	_penLightCyan;
		private static Pen	_penLightGoldenrodYellow;
		private static Pen	_penLightGray;
		private static Pen	_penLightGreen;
		private static Pen	_penLightPink;
		private static Pen	_penLightSalmon;
		private static Pen	_penLightSeaGreen;
		private static Pen	_penLightSkyBlue;
		private static Pen	_penLightSlateGray;
		private static Pen	_penLightSteelBlue;
		private static Pen	_penLightYellow;
		private static Pen	_penLime;
		private static Pen	_penLimeGreen;
		private static Pen	_penLinen;
		private static Pen	_penMagenta;
		private static Pen	_penMaroon;
		private static Pen	_penMediumAquamarine;
		private static Pen	_penMediumBlue;
		private static Pen	_penMediumOrchid;
		private static Pen	_penMediumPurple;
		private static Pen	_penMediumSeaGreen;
		private static Pen	_penMediumSlateBlue;
		private static Pen	_penMediumSpringGreen;
		private static Pen	_penMediumTurquoise;
		private static Pen	_penMediumVioletRed;
		private static Pen	_penMidnightBlue;
		private static Pen	_penMintCream;
		private static Pen	_penMistyRose;
		private static Pen	_penMoccasin;
		private static Pen	_penNavajoWhite;
		private static Pen	_penNavy;
		private static Pen	_penOldLace;
		private static Pen	_penOlive;
		private static Pen	_penOliveDrab;
		private static Pen	_penOrange;
		private static Pen	_penOrangeRed;
		private static Pen	_penOrchid;
		private static Pen	_penPaleGoldenrod;
		private static Pen	_penPaleGreen;
		private static Pen	_penPaleTurquoise;
		private static Pen	_penPaleVioletRed;
		private static Pen	_penPapayaWhip;
		private static Pen	_penPeachPuff;
		private static Pen	_penPeru;
		private static Pen	_penPink;
		private static Pen	_penPlum;
		private static Pen	_penPowderBlue;
		private static Pen	_penPurple;
		private static Pen	_penRed;
		private static Pen	_penRosyBrown;
		private static Pen	_penRoyalBlue;
		private static Pen	_penSaddleBrown;
		private static Pen	_penSalmon;
		private static Pen	_penSandyBrown;
		private static Pen	_penSeaGreen;
		private static Pen	_penSeaShell;
		private static Pen	_penSienna;
		private static Pen	_penSilver;
		private static Pen	_penSkyBlue;
		private static Pen	_penSlateBlue;
		private static Pen	_penSlateGray;
		private static Pen	_penSnow;
		private static Pen	_penSpringGreen;
		private static Pen	_penSteelBlue;
		private static Pen	_penTan;
		private static Pen	_penTeal;
		private static Pen	_penThistle;
		private static Pen	_penTomato;
		private static Pen	_penTurquoise;
		private static Pen	_penViolet;
		private static Pen	_penWheat;
		private static Pen	_penWhite;
		private static Pen	_penWhiteSmoke;
		private static Pen	_penYellow;
		private static Pen	_penYellowGreen;

		/// <summary>
		/// Creates a new Pen (Pens) object
		/// </summary>
		static Pens()
		{
			// The capacity of 250 is only an initial size. It is larger than the number of entries
			// added below, so filling the table never has to resize it.
			_pens = new Dictionary<string, Pen>( 250 );


			// Every field must be assigned before the matching Add below. Otherwise the dictionary
			// would store null for that name, and the sealing loop would then throw on it.
			_penAliceBlue = new Pen( Colors.AliceBlue );
			_penAntiqueWhite = new Pen( Colors.AntiqueWhite );
			_penAquamarine = new Pen( Colors.Aquamarine );
			_penAzure = new Pen( Colors.Azure );
			_penBeige = new Pen( Colors.Beige );
			_penBisque = new Pen( Colors.Bisque );
			_penBlack = new Pen( Colors.Black );
			_penBlanchedAlmond = new Pen( Colors.BlanchedAlmond );
			_penBlue = new Pen( Colors.Blue );
			_penBlueViolet = new Pen( Colors.BlueViolet );
			_penBrown = new Pen( Colors.Brown );
			_penBurlyWood = new Pen( Colors.BurlyWood );
			_penCadetBlue = new Pen( Colors.CadetBlue );
			_penChartreuse = new Pen( Colors.Chartreuse );
			_penChocolate = new Pen( Colors.Chocolate );
			_penCoral = new Pen( Colors.Coral );
			_penCornflowerBlue = new Pen( Colors.CornflowerBlue );
			_penCornsilk = new Pen( Colors.Cornsilk );
			_penCrimson = new Pen( Colors.Crimson );
			_penCyan = new Pen( Colors.Cyan );
			_penDarkBlue = new Pen( Colors.DarkBlue );
			_penDarkCyan = new Pen( Colors.DarkCyan );
			_penDarkGoldenrod = new Pen( Colors.DarkGoldenrod );
			_penDarkGray = new Pen( Colors.DarkGray );
			_penDarkGreen = new Pen( Colors.DarkGreen );
			_penDarkKhaki = new Pen( Colors.DarkKhaki );
			_penDarkMagenta = new Pen( Colors.DarkMagenta );
			_penDarkOliveGreen = new Pen( Colors.DarkOliveGreen );
			_penDarkOrange = new Pen( Colors.DarkOrange );
			_penDarkOrchid = new Pen( Colors.DarkOrchid );
			_penDarkRed = new Pen( Colors.DarkRed );
			_penDarkSalmon = new Pen( Colors.DarkSalmon );
			_penDarkSeaGreen = new Pen( Colors.DarkSeaGreen );
			_penDarkSlateBlue = new Pen( Colors.DarkSlateBlue );
			_penDarkSlateGray = new Pen( Colors.DarkSlateGray );
			_penDarkTurquoise = new Pen( Colors.DarkTurquoise );
			_penDarkViolet = new Pen( Colors.DarkViolet );
			_penDeepPink = new Pen( Colors.DeepPink );
			_penDeepSkyBlue = new Pen( Colors.DeepSkyBlue );
			_penDimGray = new Pen( Colors.DimGray );
			_penDodgerBlue = new Pen( Colors.DodgerBlue );
			_penFirebrick = new Pen( Colors.Firebrick );
			_penFloralWhite = new Pen( Colors.FloralWhite );
			_penForestGreen = new Pen( Colors.ForestGreen );
			_penGainsboro = new Pen( Colors.Gainsboro );
			_penGhostWhite = new Pen( Colors.GhostWhite );
			_penGold = new Pen( Colors.Gold );
			_penGoldenrod = new Pen( Colors.Goldenrod );
			_penGray = new Pen( Colors.Gray );
			_penGreen = new Pen( Colors.Green );
			_penGreenYellow = new Pen( Colors.GreenYellow );
			_penHoneydew = new Pen( Colors.Honeydew );
			_penHotPink = new Pen( Colors.HotPink );
			_penIndianRed = new Pen( Colors.IndianRed );
			_penIndigo = new Pen( Colors.Indigo );
			_penIvory = new Pen( Colors.Ivory );
			_penKhaki = new Pen( Colors.Khaki );
			_penLavender = new Pen( Colors.Lavender );
			_penLavenderBlush = new Pen( Colors.LavenderBlush );
			_penLawnGreen = new Pen( Colors.LawnGreen );
			_penLemonChiffon = new Pen( Colors.LemonChiffon );
			_penLightBlue = new Pen( Colors.LightBlue );
			_penLightCoral = new Pen( Colors.LightCoral );
			_penLightCyan = new Pen( Colors.LightCyan );
			_penLightGoldenrodYellow = new Pen( Colors.LightGoldenrodYellow );
			_penLightGray = new Pen( Colors.LightGray );
			_penLightGreen = new Pen( Colors.LightGreen );
			_penLightPink = new Pen( Colors.LightPink );
			_penLightSalmon = new Pen( Colors.LightSalmon );
			_penLightSeaGreen = new Pen( Colors.LightSeaGreen );
			_penLightSkyBlue = new Pen( Colors.LightSkyBlue );
			_penLightSlateGray = new Pen( Colors.LightSlateGray );
			_penLightSteelBlue = new Pen( Colors.LightSteelBlue );
			_penLightYellow = new Pen( Colors.LightYellow );
			_penLime = new Pen( Colors.Lime );
			_penLimeGreen = new Pen( Colors.LimeGreen );
			_penLinen = new Pen( Colors.Linen );
			_penMagenta = new Pen( Colors.Magenta );
			_penMaroon = new Pen( Colors.Maroon );
			_penMediumAquamarine = new Pen( Colors.MediumAquamarine );
			_penMediumBlue = new Pen( Colors.MediumBlue );
			_penMediumOrchid = new Pen( Colors.MediumOrchid );
			_penMediumPurple = new Pen( Colors.MediumPurple );
			_penMediumSeaGreen = new Pen( Colors.MediumSeaGreen );
			_penMediumSlateBlue = new Pen( Colors.MediumSlateBlue );
			_penMediumSpringGreen = new Pen( Colors.MediumSpringGreen );
			_penMediumTurquoise = new Pen( Colors.MediumTurquoise );
			_penMediumVioletRed = new Pen( Colors.MediumVioletRed );
			_penMidnightBlue = new Pen( Colors.MidnightBlue );
			_penMintCream = new Pen( Colors.MintCream );
			_penMistyRose = new Pen( Colors.MistyRose );
			_penMoccasin = new Pen( Colors.Moccasin );
			_penNavajoWhite = new Pen( Colors.NavajoWhite );
			_penNavy = new Pen( Colors.Navy );
			_penOldLace = new Pen( Colors.OldLace );
			_penOlive = new Pen( Colors.Olive );
			_penOliveDrab = new Pen( Colors.OliveDrab );
			_penOrange = new Pen( Colors.Orange );
			_penOrangeRed = new Pen( Colors.OrangeRed );
			_penOrchid = new Pen( Colors.Orchid );
			_penPaleGoldenrod = new Pen( Colors.PaleGoldenrod );
			_penPaleGreen = new Pen( Colors.PaleGreen );
			_penPaleTurquoise = new Pen( Colors.PaleTurquoise );
			_penPaleVioletRed = new Pen( Colors.PaleVioletRed );
			_penPapayaWhip = new Pen( Colors.PapayaWhip );
			_penPeachPuff = new Pen( Colors.PeachPuff );
			_penPeru = new Pen( Colors.Peru );
			_penPink = new Pen( Colors.Pink );
			_penPlum = new Pen( Colors.Plum );
			_penPowderBlue = new Pen( Colors.PowderBlue );
			_penPurple = new Pen( Colors.Purple );
			_penRed = new Pen( Colors.Red );
			_penRosyBrown = new Pen( Colors.RosyBrown );
			_penRoyalBlue = new Pen( Colors.RoyalBlue );
			_penSaddleBrown = new Pen( Colors.SaddleBrown );
			_penSalmon = new Pen( Colors.Salmon );
			_penSandyBrown = new Pen( Colors.SandyBrown );
			_penSeaGreen = new Pen( Colors.SeaGreen );
			_penSeaShell = new Pen( Colors.SeaShell );
			_penSienna = new Pen( Colors.Sienna );
			_penSilver = new Pen( Colors.Silver );
			_penSkyBlue = new Pen( Colors.SkyBlue );
			_penSlateBlue = new Pen( Colors.SlateBlue );
			_penSlateGray = new Pen( Colors.SlateGray );
			_penSnow = new Pen( Colors.Snow );
			_penSpringGreen = new Pen( Colors.SpringGreen );
			_penSteelBlue = new Pen( Colors.SteelBlue );
			_penTan = new Pen( Colors.Tan );
			_penTeal = new Pen( Colors.Teal );
			_penThistle = new Pen( Colors.Thistle );
			_penTomato = new Pen( Colors.Tomato );
			_penTurquoise = new Pen( Colors.Turquoise );
			_penViolet = new Pen( Colors.Violet );
			_penWheat = new Pen( Colors.Wheat );
			_penWhite = new Pen( Colors.White );
			_penWhiteSmoke = new Pen( Colors.WhiteSmoke );
			_penYellow = new Pen( Colors.Yellow );
			_penYellowGreen = new Pen( Colors.YellowGreen );

			
			// Each name is stored exactly as written, and the lookup in GetPen uses the
			// dictionary's default comparer, which is ordinal and case-sensitive. "Red" finds a
			// pen, but "red" and "RED" do not. Dictionary.Add throws on a duplicate key, so adding
			// the same name twice would make the static constructor fail and leave the whole class
			// unusable.
			_pens.Add( "AliceBlue", _penAliceBlue );
			_pens.Add( "AntiqueWhite", _penAntiqueWhite );
			_pens.Add( "Aquamarine", _penAquamarine );
			_pens.Add( "Azure", _penAzure );
			_pens.Add( "Beige", _penBeige );
			_pens.Add( "Bisque", _penBisque );
			_pens.Add( "Black", _penBlack );
			_pens.Add( "BlanchedAlmond", _penBlanchedAlmond );
			_pens.Add( "Blue", _penBlue );
			_pens.Add( "BlueViolet", _penBlueViolet );
			_pens.Add( "Brown", _penBrown );
			_pens.Add( "BurlyWood", _penBurlyWood );
			_pens.Add( "CadetBlue", _penCadetBlue );
			_pens.Add( "Chartreuse", _penChartreuse );
			_pens.Add( "Chocolate", _penChocolate );
			_pens.Add( "Coral", _penCoral );
			_pens.Add( "CornflowerBlue", _penCornflowerBlue );
			_pens.Add( "Cornsilk", _penCornsilk );
			_pens.Add( "Crimson", _penCrimson );
			_pens.Add( "Cyan", _penCyan );
			_pens.Add( "DarkBlue", _penDarkBlue );
			_pens.Add( "DarkCyan", _penDarkCyan );
			_pens.Add( "DarkGoldenrod", _penDarkGoldenrod );
			_pens.Add( "DarkGray", _penDarkGray );
			_pens.Add( "DarkGreen", _penDarkGreen );
			_pens.Add( "DarkKhaki", _penDarkKhaki );
			_pens.Add( "DarkMagenta", _penDarkMagenta );
			_pens.Add( "DarkOliveGreen", _penDarkOliveGreen );
			_pens.Add( "DarkOrange", _penDarkOrange );
			_pens.Add( "DarkOrchid", _penDarkOrchid );
			_pens.Add( "DarkRed", _penDarkRed );
			_pens.Add( "DarkSalmon", _penDarkSalmon );
			_pens.Add( "DarkSeaGreen", _penDarkSeaGreen );
			_pens.Add( "DarkSlateBlue", _penDarkSlateBlue );
			_pens.Add( "DarkSlateGray", _penDarkSlateGray );
			_pens.Add( "DarkTurquoise", _penDarkTurquoise );
			_pens.Add( "DarkViolet", _penDarkViolet );
			_pens.Add( "DeepPink", _penDeepPink );
			_pens.Add( "DeepSkyBlue", _penDeepSkyBlue );
			_pens.Add( "DimGray", _penDimGray );
			_pens.Add( "DodgerBlue", _penDodgerBlue );
			_pens.Add( "Firebrick", _penFirebrick );
			_pens.Add( "FloralWhite", _penFloralWhite );
			_pens.Add( "ForestGreen", _penForestGreen );
			_pens.Add( "Gainsboro", _penGainsboro );
			_pens.Add( "GhostWhite", _penGhostWhite );
			_pens.Add( "Gold", _penGold );
			_pens.Add( "Goldenrod", _penGoldenrod );
			_pens.Add( "Gray", _penGray );
			_pens.Add( "Green", _penGreen );
			_pens.Add( "GreenYellow", _penGreenYellow );
			_pens.Add( "Honeydew", _penHoneydew );
			_pens.Add( "HotPink", _penHotPink );
			_pens.Add( "IndianRed", _penIndianRed );
			_pens.Add( "Indigo", _penIndigo );
			_pens.Add( "Ivory", _penIvory );
			_pens.Add( "Khaki", _penKhaki );
			_pens.Add( "Lavender", _penLavender );
			_pens.Add( "LavenderBlush", _penLavenderBlush );
			_pens.Add( "LawnGreen", _penLawnGreen );
			_pens.Add( "LemonChiffon", _penLemonChiffon );
			_pens.Add( "LightBlue", _penLightBlue );
			_pens.Add( "LightCoral", _penLightCoral );
			_pens.Add( "LightCyan", _penLightCyan );
			_pens.Add( "LightGoldenrodYellow", _penLightGoldenrodYellow );
			_pens.Add( "LightGray", _penLightGray );
			_pens.Add( "LightGreen", _penLightGreen );
			_pens.Add( "LightPink", _penLightPink );
			_pens.Add( "LightSalmon", _penLightSalmon );
			_pens.Add( "LightSeaGreen", _penLightSeaGreen );
			_pens.Add( "LightSkyBlue", _penLightSkyBlue );
			_pens.Add( "LightSlateGray", _penLightSlateGray );
			_pens.Add( "LightSteelBlue", _penLightSteelBlue );
			_pens.Add( "LightYellow", _penLightYellow );
			_pens.Add( "Lime", _penLime );
			_pens.Add( "LimeGreen", _penLimeGreen );
			_pens.Add( "Linen", _penLinen );
			_pens.Add( "Magenta", _penMagenta );
			_pens.Add( "Maroon", _penMaroon );
			_pens.Add( "MediumAquamarine", _penMediumAquamarine );
			_pens.Add( "MediumBlue", _penMediumBlue );
			_pens.Add( "MediumOrchid", _penMediumOrchid );
			_pens.Add( "MediumPurple", _penMediumPurple );
			_pens.Add( "MediumSeaGreen", _penMediumSeaGreen );
			_pens.Add( "MediumSlateBlue", _penMediumSlateBlue );
			_pens.Add( "MediumSpringGreen", _penMediumSpringGreen );
			_pens.Add( "MediumTurquoise", _penMediumTurquoise );
			_pens.Add( "MediumVioletRed", _penMediumVioletRed );
			_pens.Add( "MidnightBlue", _penMidnightBlue );
			_pens.Add( "MintCream", _penMintCream );
			_pens.Add( "MistyRose", _penMistyRose );
			_pens.Add( "Moccasin", _penMoccasin );
			_pens.Add( "NavajoWhite", _penNavajoWhite );
			_pens.Add( "Navy", _penNavy );
			_pens.Add( "OldLace", _penOldLace );
			_pens.Add( "Olive", _penOlive );
			_pens.Add( "OliveDrab", _penOliveDrab );
			_pens.Add( "Orange", _penOrange );
			_pens.Add( "OrangeRed", _penOrangeRed );
			_pens.Add( "Orchid", _penOrchid );
			_pens.Add( "PaleGoldenrod", _penPaleGoldenrod );
			_pens.Add( "PaleGreen", _penPaleGreen );
			_pens.Add( "PaleTurquoise", _penPaleTurquoise );
			_pens.Add( "PaleVioletRed", _penPaleVioletRed );
			_pens.Add( "PapayaWhip", _penPapayaWhip );
			_pens.Add( "PeachPuff", _penPeachPuff );
			_pens.Add( "Peru", _penPeru );
			_pens.Add( "Pink", _penPink );
			_pens.Add( "Plum", _penPlum );
			_pens.Add( "PowderBlue", _penPowderBlue );
			_pens.Add( "Purple", _penPurple );
			_pens.Add( "Red", _penRed );
			_pens.Add( "RosyBrown", _penRosyBrown );
			_pens.Add( "RoyalBlue", _penRoyalBlue );
			_pens.Add( "SaddleBrown", _penSaddleBrown );
			_pens.Add( "Salmon", _penSalmon );
			_pens.Add( "SandyBrown", _penSandyBrown );
			_pens.Add( "SeaGreen", _penSeaGreen );
			_pens.Add( "SeaShell", _penSeaShell );
			_pens.Add( "Sienna", _penSienna );
			_pens.Add( "Silver", _penSilver );
			_pens.Add( "SkyBlue", _penSkyBlue );
			_pens.Add( "SlateBlue", _penSlateBlue );
			_pens.Add( "SlateGray", _penSlateGray );
			_pens.Add( "Snow", _penSnow );
			_pens.Add( "SpringGreen", _penSpringGreen );
			_pens.Add( "SteelBlue", _penSteelBlue );
			_pens.Add( "Tan", _penTan );
			_pens.Add( "Teal", _penTeal );
			_pens.Add( "Thistle", _penThistle );
			_pens.Add( "Tomato", _penTomato );
			_pens.Add( "Turquoise", _penTurquoise );
			_pens.Add( "Violet", _penViolet );
			_pens.Add( "Wheat", _penWheat );
			_pens.Add( "White", _penWhite );
			_pens.Add( "WhiteSmoke", _penWhiteSmoke );
			_pens.Add( "Yellow", _penYellow );
			_pens.Add( "YellowGreen", _penYellowGreen );


			// Every pen in the table is sealed once, after all of them have been added. The same
			// instances are returned to every caller, so a change made through one reference would
			// show up everywhere. The loop reaches exactly the pens that were added to the
			// dictionary, so a pen with a field but no dictionary entry would stay unsealed.
			foreach( string colorName in _pens.Keys )
				_pens[ colorName ].Seal();
		}

		/// <summary>
		/// Gets the <see cref="Infragistics.Documents.Reports.Graphics.Pen">Pen</see> object by the color pen name.
		/// </summary>
		/// <param name="name">The pen color name.</param>
		public static Pen GetPen( string name )
		{
			// A null name is checked first because the dictionary lookup would throw on a null
			// key. The method returns null in that case instead of raising an error.
			if ( name == null )
				return null;

			// An unknown name, including an empty string or a different letter case, falls through
			// to null. Callers must check the result before they use it.
			if ( _pens.ContainsKey( name ) )
				return _pens[ name ];
			else
				return null;
		}

		
		/// <summary>
		/// Gets the AliceBlue Pen object
		/// </summary>
		public static Pen AliceBlue
		{
			// This returns the shared, sealed instance that is created once for the whole program,
			// not a new pen on each call.
			get { return _penAliceBlue; }
		}

		/// <summary>
		/// Gets the AntiqueWhite Pen object
		/// </summary>
		public static Pen AntiqueWhite
		{
			get { return _penAntiqueWhite; }
		}

		/// <summary>
		/// Gets the Aquamarine Pen object
		/// </summary>
		public static Pen Aquamarine
		{
			get { return _penAquamarine; }
		}

		/// <summary>
		/// Gets the Azure Pen object
		/// </summary>
		public static Pen Azure
		{
			get { return _penAzure; }
		}

		/// <summary>
		/// Gets the Beige Pen object
		/// </summary>
		public static Pen Beige
		{
			get { return _penBeige; }
		}

		/// <summary>
		/// Gets the Bisque Pen object
		/// </summary>
		public static Pen Bisque
		{
			get { return _penBisque; }
		}

		/// <summary>
		/// Gets the Black Pen object
		/// </summary>
		public static Pen Black
		{
			get { return _penBlack; }
		}

		/// <summary>
		/// Gets the BlanchedAlmond Pen object
		/// </summary>
		public static Pen BlanchedAlmond
		{
			get { return _penBlanchedAlmond; }
		}

		/// <summary>
		/// Gets the Blue Pen object
		/// </summary>
		public static Pen Blue
		{
			get { return _penBlue; }
		}

		/// <summary>
		/// Gets the BlueViolet Pen object
		/// </summary>
		public static Pen BlueViolet
		{
			get { return _penBlueViolet; }
		}

		/// <summary>
		/// Gets the Brown Pen object
		/// </summary>
		public static Pen Brown
		{
			get { return _penBrown; }
		}

		/// <summary>
		/// Gets the BurlyWood Pen object
		/// </summary>
		public static Pen BurlyWood
		{
			get { return _penBurlyWood; }
		}

		/// <summary>
		/// Gets the CadetBlue Pen object
		/// </summary>
		public static Pen CadetBlue
		{
			get { return _penCadetBlue; }
		}

		/// <summary>
		/// Gets the Chartreuse Pen object
		/// </summary>
		public static Pen Chartreuse
		{
			get { return _penChartreuse; }
		}

		/// <summary>
		/// Gets the Chocolate Pen object
		/// </summary>
		public static Pen Chocolate
		{
			get { return _penChocolate; }
		}

		/// <summary>
		/// Gets the Coral Pen object
		/// </summary>
		public static Pen Coral
		{
			get { return _penCoral; }
		}

		/// <summary>
		/// Gets the CornflowerBlue Pen object
		/// </summary>
		public static Pen CornflowerBlue
		{
			get { return _penCornflowerBlue; }
		}

		/// <summary>
		/// Gets the Cornsilk Pen object
		/// </summary>
		public static Pen Cornsilk
		{
			get { return _penCornsilk; }
		}

		/// <summary>
		/// Gets the Crimson Pen object
		/// </summary>
		public static Pen Crimson
		{
			get { return _penCrimson; }
		}

		/// <summary>
		/// Gets the Cyan Pen object
		/// </summary>
		public static Pen Cyan
		{
			get { return _penCyan; }
		}

		/// <summary>
		/// Gets the DarkBlue Pen object
		/// </summary>
		public static Pen DarkBlue
		{
			get { return _penDarkBlue; }
		}

		/// <summary>
		/// Gets the DarkCyan Pen object
		/// </summary>
		public static Pen DarkCyan
		{
			get { return _penDarkCyan; }
		}

		/// <summary>
		/// Gets the DarkGoldenrod Pen object
		/// </summary>
		public static Pen DarkGoldenrod
		{
			get { return _penDarkGoldenrod; }
		}

		/// <summary>
		/// Gets the DarkGray Pen object
		/// </summary>
		public static Pen DarkGray
		{
			get { return _penDarkGray; }
		}

		/// <summary>
		/// Gets the DarkGreen Pen object
		/// </summary>
		public static Pen DarkGreen
		{
			get { return _penDarkGreen; }
		}

		/// <summary>
		/// Gets the DarkKhaki Pen object
		/// </summary>
		public static Pen DarkKhaki
		{
			get { return _penDarkKhaki; }
		}

		/// <summary>
		/// Gets the DarkMagenta Pen object
		/// </summary>
		public static Pen DarkMagenta
		{
			get { return _penDarkMagenta; }
		}

		/// <summary>
		/// Gets the DarkOliveGreen Pen object
		/// </summary>
		public static Pen DarkOliveGreen
		{
			get { return _penDarkOliveGreen; }
		}

		/// <summary>
		/// Gets the DarkOrange Pen object
		/// </summary>
		public static Pen DarkOrange
		{
			get { return _penDarkOrange; }
		}

		/// <summary>
		/// Gets the DarkOrchid Pen object
		/// </summary>
		public static Pen DarkOrchid
		{
			get { return _penDarkOrchid; }
		}

		/// <summary>
		/// Gets the DarkRed Pen object
		/// </summary>
		public static Pen DarkRed
		{
			get { return _penDarkRed; }
		}

		/// <summary>
		/// Gets the DarkSalmon Pen object
		/// </summary>
		public static Pen DarkSalmon
		{
			get { return _penDarkSalmon; }
		}

		/// <summary>
		/// Gets the DarkSeaGreen Pen object
		/// </summary>
		public static Pen DarkSeaGreen
		{
			get { return _penDarkSeaGreen; }
		}

		/// <summary>
		/// Gets the DarkSlateBlue Pen object
		/// </summary>
		public static Pen DarkSlateBlue
		{
			get { return _penDarkSlateBlue; }
		}

		/// <summary>
		/// Gets the DarkSlateGray Pen object
		/// </summary>
		public static Pen DarkSlateGray
		{
			get { return _penDarkSlateGray; }
		}

		/// <summary>
		/// Gets the DarkTurquoise Pen object
		/// </summary>
		public static Pen DarkTurquoise
		{
			get { return _penDarkTurquoise; }
		}

		/// <summary>
		/// Gets the DarkViolet Pen object
		/// </summary>
		public static Pen DarkViolet
		{
			get { return _penDarkViolet; }
		}

		/// <summary>
		/// Gets the DeepPink Pen object
		/// </summary>
		public static Pen DeepPink
		{
			get { return _penDeepPink; }
		}

		/// <summary>
		/// Gets the DeepSkyBlue Pen object
		/// </summary>
		public static Pen DeepSkyBlue
		{
			get { return _penDeepSkyBlue; }
		}

		/// <summary>
		/// Gets the DimGray Pen object
		/// </summary>
		public static Pen DimGray
		{
			get { return _penDimGray; }
		}

		/// <summary>
		/// Gets the DodgerBlue Pen object
		/// </summary>
		public static Pen DodgerBlue
		{
			get { return _penDodgerBlue; }
		}

		/// <summary>
		/// Gets the Firebrick Pen object
		/// </summary>
		public static Pen Firebrick
		{
			get { return _penFirebrick; }
		}

		/// <summary>
		/// Gets the FloralWhite Pen object
		/// </summary>
		public static Pen FloralWhite
		{
			get { return _penFloralWhite; }
		}

		/// <summary>
		/// Gets the ForestGreen Pen object
		/// </summary>
		public static Pen ForestGreen
		{
			get { return _penForestGreen; }
		}

		/// <summary>
		/// Gets the Gainsboro Pen object
		/// </summary>
		public static Pen Gainsboro
		{
			get { return _penGainsboro; }
		}

		/// <summary>
		/// Gets the GhostWhite Pen object
		/// </summary>
		public static Pen GhostWhite
		{
			get { return _penGhostWhite; }
		}

		/// <summary>
		/// Gets the Gold Pen object
		/// </summary>
		public static Pen Gold
		{
			get { return _penGold; }
		}

		/// <summary>
		/// Gets the Goldenrod Pen object
		/// </summary>
		public static Pen Goldenrod
		{
			get { return _penGoldenrod; }
		}

		/// <summary>
		/// Gets the Gray Pen object
		/// </summary>
		public static Pen Gray
		{
			get { return _penGray; }
		}

		/// <summary>
		/// Gets the Green Pen object
		/// </summary>
		public static Pen Green
		{
			get { return _penGreen; }
		}

		/// <summary>
		/// Gets the GreenYellow Pen object
		/// </summary>
		public static Pen GreenYellow
		{
			get { return _penGreenYellow; }
		}

		/// <summary>
		/// Gets the Honeydew Pen object
		/// </summary>
		public static Pen Honeydew
		{
			get { return _penHoneydew; }
		}

		/// <summary>
		/// Gets the HotPink Pen object
		/// </summary>
		public static Pen HotPink
		{
			get { return _penHotPink; }
		}

		/// <summary>
		/// Gets the IndianRed Pen object
		/// </summary>
		public static Pen IndianRed
		{
			get { return _penIndianRed; }
		}

		/// <summary>
		/// Gets the Indigo Pen object
		/// </summary>
		public static Pen Indigo
		{
			get { return _penIndigo; }
		}

		/// <summary>
		/// Gets the Ivory Pen object
		/// </summary>
		public static Pen Ivory
		{
			get { return _penIvory; }
		}

		/// <summary>
		/// Gets the Khaki Pen object
		/// </summary>
		public static Pen Khaki
		{
			get { return _penKhaki; }
		}

		/// <summary>
		/// Gets the Lavender Pen object
		/// </summary>
		public static Pen Lavender
		{
			get { return _penLavender; }
		}

		/// <summary>
		/// Gets the LavenderBlush Pen object
		/// </summary>
		public static Pen LavenderBlush
		{
			get { return _penLavenderBlush; }
		}

		/// <summary>
		/// Gets the LawnGreen Pen object
		/// </summary>
		public static Pen LawnGreen
		{
			get { return _penLawnGreen; }
		}

		/// <summary>
		/// Gets the LemonChiffon Pen object
		/// </summary>
		public static Pen LemonChiffon
		{
			get { return _penLemonChiffon; }
		}

		/// <summary>
		/// Gets the LightBlue Pen object
		/// </summary>
		public static Pen LightBlue
		{
			get { return _penLightBlue; }
		}

		/// <summary>
		/// Gets the LightCoral Pen object
		/// </summary>
		public static Pen LightCoral
		{
			get { return _penLightCoral; }
		}

		/// <summary>
		/// Gets the LightCyan Pen object
		/// </summary>
		public static Pen LightCyan
		{
			get { return _penLightCyan; }
		}

		/// <summary>
		/// Gets the LightGoldenrodYellow Pen object
		/// </summary>
		public static Pen LightGoldenrodYellow
		{
			get { return _penLightGoldenrodYellow; }
		}

		/// <summary>
		/// Gets the LightGray Pen object
		/// </summary>
		public static Pen LightGray
		{
			get { return _penLightGray; }
		}

		/// <summary>
		/// Gets the LightGreen Pen object
		/// </summary>
		public static Pen LightGreen
		{
			get { return _penLightGreen; }
		}

		/// <summary>
		/// Gets the LightPink Pen object
		/// </summary>
		public static Pen LightPink
		{
			get { return _penLightPink; }
		}

		/// <summary>
		/// Gets the LightSalmon Pen object
		/// </summary>
		public static Pen LightSalmon
		{
			get { return _penLightSalmon; }
		}

		/// <summary>
		/// Gets the LightSeaGreen Pen object
		/// </summary>
		public static Pen LightSeaGreen
		{
			get { return _penLightSeaGreen; }
		}

		/// <summary>
		/// Gets the LightSkyBlue Pen object
		/// </summary>
		public static Pen LightSkyBlue
		{
			get { return _penLightSkyBlue; }
		}

		/// <summary>
		/// Gets the LightSlateGray Pen object
		/// </summary>
		public static Pen LightSlateGray
		{
			get { return _penLightSlateGray; }
		}

		/// <summary>
		/// Gets the LightSteelBlue Pen object
		/// </summary>
		public static Pen LightSteelBlue
		{
			get { return _penLightSteelBlue; }
		}

		/// <summary>
		/// Gets the LightYellow Pen object
		/// </summary>
		public static Pen LightYellow
		{
			get { return _penLightYellow; }
		}

		/// <summary>
		/// Gets the Lime Pen object
		/// </summary>
		public static Pen Lime
		{
			get { return _penLime; }
		}

		/// <summary>
		/// Gets the LimeGreen Pen object
		/// </summary>
		public static Pen LimeGreen
		{
			get { return _penLimeGreen; }
		}

		/// <summary>
		/// Gets the Linen Pen object
		/// </summary>
		public static Pen Linen
		{
			get { return _penLinen; }
		}

		/// <summary>
		/// Gets the Magenta Pen object
		/// </summary>
		public static Pen Magenta
		{
			get { return _penMagenta; }
		}

		/// <summary>
		/// Gets the Maroon Pen object
		/// </summary>
		public static Pen Maroon
		{
			get { return _penMaroon; }
		}

		/// <summary>
		/// Gets the MediumAquamarine Pen object
		/// </summary>
		public static Pen MediumAquamarine
		{
			get { return _penMediumAquamarine; }
		}

		/// <summary>
		/// Gets the MediumBlue Pen object
		/// </summary>
		public static Pen MediumBlue
		{
			get { return _penMediumBlue; }
		}

		/// <summary>
		/// Gets the MediumOrchid Pen object
		/// </summary>
		public static Pen MediumOrchid
		{
			get { return _penMediumOrchid; }
		}

		/// <summary>
		/// Gets the MediumPurple Pen object
		/// </summary>
		public static Pen MediumPurple
		{
			get { return _penMediumPurple; }
		}

		/// <summary>
		/// Gets the MediumSeaGreen Pen object
		/// </summary>
		public static Pen MediumSeaGreen
		{
			get { return _penMediumSeaGreen; }
		}

		/// <summary>
		/// Gets the MediumSlateBlue Pen object
		/// </summary>
		public static Pen MediumSlateBlue
		{
			get { return _penMediumSlateBlue; }
		}

		/// <summary>
		/// Gets the MediumSpringGreen Pen object
		/// </summary>
		public static Pen MediumSpringGreen
		{
			get { return _penMediumSpringGreen; }
		}

		/// <summary>
		/// Gets the MediumTurquoise Pen object
		/// </summary>
		public static Pen MediumTurquoise
		{
			get { return _penMediumTurquoise; }
		}

		/// <summary>
		/// Gets the MediumVioletRed Pen object
		/// </summary>
		public static Pen MediumVioletRed
		{
			get { return _penMediumVioletRed; }
		}

		/// <summary>
		/// Gets the MidnightBlue Pen object
		/// </summary>
		public static Pen MidnightBlue
		{
			get { return _penMidnightBlue; }
		}

		/// <summary>
		/// Gets the MintCream Pen object
		/// </summary>
		public static Pen MintCream
		{
			get { return _penMintCream; }
		}

		/// <summary>
		/// Gets the MistyRose Pen object
		/// </summary>
		public static Pen MistyRose
		{
			get { return _penMistyRose; }
		}

		/// <summary>
		/// Gets the Moccasin Pen object
		/// </summary>
		public static Pen Moccasin
		{
			get { return _penMoccasin; }
		}

		/// <summary>
		/// Gets the NavajoWhite Pen object
		/// </summary>
		public static Pen NavajoWhite
		{
			get { return _penNavajoWhite; }
		}

		/// <summary>
		/// Gets the Navy Pen object
		/// </summary>
		public static Pen Navy
		{
			get { return _penNavy; }
		}

		/// <summary>
		/// Gets the OldLace Pen object
		/// </summary>
		public static Pen OldLace
		{
			get { return _penOldLace; }
		}

		/// <summary>
		/// Gets the Olive Pen object
		/// </summary>
		public static Pen Olive
		{
			get { return _penOlive; }
		}

		/// <summary>
		/// Gets the OliveDrab Pen object
		/// </summary>
		public static Pen OliveDrab
		{
			get { return _penOliveDrab; }
		}

		/// <summary>
		/// Gets the Orange Pen object
		/// </summary>
		public static Pen Orange
		{
			get { return _penOrange; }
		}

		/// <summary>
		/// Gets the OrangeRed Pen object
		/// </summary>
		public static Pen OrangeRed
		{
			get { return _penOrangeRed; }
		}

		/// <summary>
		/// Gets the Orchid Pen object
		/// </summary>
		public static Pen Orchid
		{
			get { return _penOrchid; }
		}

		/// <summary>
		/// Gets the PaleGoldenrod Pen object
		/// </summary>
		public static Pen PaleGoldenrod
		{
			get { return _penPaleGoldenrod; }
		}

		/// <summary>
		/// Gets the PaleGreen Pen object
		/// </summary>
		public static Pen PaleGreen
		{
			get { return _penPaleGreen; }
		}

		/// <summary>
		/// Gets the PaleTurquoise Pen object
		/// </summary>
		public static Pen PaleTurquoise
		{
			get { return _penPaleTurquoise; }
		}

		/// <summary>
		/// Gets the PaleVioletRed Pen object
		/// </summary>
		public static Pen PaleVioletRed
		{
			get { return _penPaleVioletRed; }
		}

		/// <summary>
		/// Gets the PapayaWhip Pen object
		/// </summary>
		public static Pen PapayaWhip
		{
			get { return _penPapayaWhip; }
		}

		/// <summary>
		/// Gets the PeachPuff Pen object
		/// </summary>
		public static Pen PeachPuff
		{
			get { return _penPeachPuff; }
		}

		/// <summary>
		/// Gets the Peru Pen object
		/// </summary>
		public static Pen Peru
		{
			get { return _penPeru; }
		}

		/// <summary>
		/// Gets the Pink Pen object
		/// </summary>
		public static Pen Pink
		{
			get { return _penPink; }
		}

		/// <summary>
		/// Gets the Plum Pen object
		/// </summary>
		public static Pen Plum
		{
			get { return _penPlum; }
		}

		/// <summary>
		/// Gets the PowderBlue Pen object
		/// </summary>
		public static Pen PowderBlue
		{
			get { return _penPowderBlue; }
		}

		/// <summary>
		/// Gets the Purple Pen object
		/// </summary>
		public static Pen Purple
		{
			get { return _penPurple; }
		}

		/// <summary>
		/// Gets the Red Pen object
		/// </summary>
		public static Pen Red
		{
			get { return _penRed; }
		}

		/// <summary>
		/// Gets the RosyBrown Pen object
		/// </summary>
		public static Pen RosyBrown
		{
			get { return _penRosyBrown; }
		}

		/// <summary>
		/// Gets the RoyalBlue Pen object
		/// </summary>
		public static Pen RoyalBlue
		{
			get { return _penRoyalBlue; }
		}

		/// <summary>
		/// Gets the SaddleBrown Pen object
		/// </summary>
		public static Pen SaddleBrown
		{
			get { return _penSaddleBrown; }
		}

		/// <summary>
		/// Gets the Salmon Pen object
		/// </summary>
		public static Pen Salmon
		{
			get { return _penSalmon; }
		}

		/// <summary>
		/// Gets the SandyBrown Pen object
		/// </summary>
		public static Pen SandyBrown
		{
			get { return _penSandyBrown; }
		}

		/// <summary>
		/// Gets the SeaGreen Pen object
		/// </summary>
		public static Pen SeaGreen
		{
			get { return _penSeaGreen; }
		}

		/// <summary>
		/// Gets the SeaShell Pen object
		/// </summary>
		public static Pen SeaShell
		{
			get { return _penSeaShell; }
		}

		/// <summary>
		/// Gets the Sienna Pen object
		/// </summary>
		public static Pen Sienna
		{
			get { return _penSienna; }
		}

		/// <summary>
		/// Gets the Silver Pen object
		/// </summary>
		public static Pen Silver
		{
			get { return _penSilver; }
		}

		/// <summary>
		/// Gets the SkyBlue Pen object
		/// </summary>
		public static Pen SkyBlue
		{
			get { return _penSkyBlue; }
		}

		/// <summary>
		/// Gets the SlateBlue Pen object
		/// </summary>
		public static Pen SlateBlue
		{
			get { return _penSlateBlue; }
		}

		/// <summary>
		/// Gets the SlateGray Pen object
		/// </summary>
		public static Pen SlateGray
		{
			get { return _penSlateGray; }
		}

		/// <summary>
		/// Gets the Snow Pen object
		/// </summary>
		public static Pen Snow
		{
			get { return _penSnow; }
		}

		/// <summary>
		/// Gets the SpringGreen Pen object
		/// </summary>
		public static Pen SpringGreen
		{
			get { return _penSpringGreen; }
		}

		/// <summary>
		/// Gets the SteelBlue Pen object
		/// </summary>
		public static Pen SteelBlue
		{
			get { return _penSteelBlue; }
		}

		/// <summary>
		/// Gets the Tan Pen object
		/// </summary>
		public static Pen Tan
		{
			get { return _penTan; }
		}

		/// <summary>
		/// Gets the Teal Pen object
		/// </summary>
		public static Pen Teal
		{
			get { return _penTeal; }
		}

		/// <summary>
		/// Gets the Thistle Pen object
		/// </summary>
		public static Pen Thistle
		{
			get { return _penThistle; }
		}

		/// <summary>
		/// Gets the Tomato Pen object
		/// </summary>
		public static Pen Tomato
		{
			get { return _penTomato; }
		}

		/// <summary>
		/// Gets the Turquoise Pen object
		/// </summary>
		public static Pen Turquoise
		{
			get { return _penTurquoise; }
		}

		/// <summary>
		/// Gets the Violet Pen object
		/// </summary>
		public static Pen Violet
		{
			get { return _penViolet; }
		}

		/// <summary>
		/// Gets the Wheat Pen object
		/// </summary>
		public static Pen Wheat
		{
			get { return _penWheat; }
		}

		/// <summary>
		/// Gets the White Pen object
		/// </summary>
		public static Pen White
		{
			get { return _penWhite; }
		}

		/// <summary>
		/// Gets the WhiteSmoke Pen object
		/// </summary>
		public static Pen WhiteSmoke
		{
			get { return _penWhiteSmoke; }
		}

		/// <summary>
		/// Gets the Yellow Pen object
		/// </summary>
		public static Pen Yellow
		{
			get { return _penYellow; }
		}

		/// <summary>
		/// Gets the YellowGreen Pen object
		/// </summary>
		public static Pen YellowGreen
		{
			get { return _penYellowGreen; }
		}
	}
}
