/*
 * Packs and unpacks colors held as 32-bit ARGB integers, with alpha in the top byte and blue in
 * the bottom. On top of that it blends two colors, judges whether a color is dark, picks a white
 * or black foreground for it, and lightens or darkens it. Each operation splits the color with the
 * get helpers, works on each channel and repacks it with CreateColor. Alpha is carried over
 * unchanged except in blending and ApplyAlphaToColor. PdfReportInfo only carries public fields,
 * with Logo null and both switches true by default.
 */
using System;
using SkiaSharp;


namespace Infragistics
{
    // ------------------------
    // Colors
    // ------------------------

    public class PdfReportInfo
    {
        public bool IsLandscape;
        public string CreatedBy;
        public string CreatedDate;
        public SKBitmap Logo = null;
        public bool LineNumbersOnColumnOverflow = true;
        public string PoweredBy;
        /// <summary>
        /// new SKColor() is the zeroed struct, so all four channels start at 0.
        /// </summary>
        public SKColor Color = new SKColor();
        public bool IncludeCaptures = true;
        public string DataLanguage;
        public string UserLanguage;
    }

    class ColorUtility
    {
        public static int getAlpha(int color)
        {
            // The shift is arithmetic, so for alpha of 128 or more (a negative int) sign bits fill
            // the top and the mask drops them: 0xFF102030 >> 24 is -1, and -1 & 0xFF is 255.
            return (color >> 24) & 0x000000ff;
        }

        public static int getRed(int color)
        {
            return (color >> 16) & 0x000000ff;
        }

        public static int getGreen(int color)
        {
            return (color >> 8) & 0x000000ff;
        }

        public static int getBlue(int color)
        {
            return color & 0x000000ff;
        }

        public static int CreateColor(int a, int r, int g, int b)
        {
            // Parts are not masked, so each must be 0–255 or it spills into its neighbour; r = 256
            // would set the lowest alpha bit. Alpha of 128 or more sets the sign bit, so
            // CreateColor(255, 0, 0, 0) is -16777216.
            return ((a << 24) | (r << 16) | (g << 8) | b);
        }

        public static int CreateColor(int r, int g, int b)
        {
            return CreateColor(255, r, g, b);
        }

        public static int TransitionColor(int from, int to, double percent)
        {
            // Each channel, alpha included, is transitioned on its own and truncated toward zero
            // by the cast before repacking.
            int a = (int)CPMathUtility.TransitionDouble(getAlpha(from), getAlpha(to), percent);
            int r = (int)CPMathUtility.TransitionDouble(getRed(from), getRed(to), percent);
            int g = (int)CPMathUtility.TransitionDouble(getGreen(from), getGreen(to), percent);
            int b = (int)CPMathUtility.TransitionDouble(getBlue(from), getBlue(to), percent);

            return CreateColor(a, r, g, b);
        }

        public static bool IsDarkColor(int color)
        {
            // Zero (transparent black) counts as not dark, so it gets a black foreground and is
            // darkened, not lightened.
            if (color == 0) return false;

            var r = getRed(color);
            var g = getGreen(color);
            var b = getBlue(color);

            // The weights sum to 1000, so the left side is a 0–255 brightness in which green
            // counts most and alpha is ignored. Pure red gives 76.2 and is dark; grey (200, 200,
            // 200) gives exactly 200 and is not, since the test is strict.
            if (((r * 299) + (g * 587) + (b * 114)) / 1000d < 200d)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static int ResolveForegroundColorForColor(int color)
        {
            if (IsDarkColor(color))
            {
                return CreateColor(255, 255, 255, 255); // White
            }
            else
            {
                return CreateColor(255, 0, 0, 0); // Black
            }
        }

        public static int LightenOrDarkenColor(int color, double percent)
        {
            // Moves the color away from its own brightness: dark colors get lighter, light ones
            // darker.
            if (IsDarkColor(color))
            {
                return LightenColor(color, percent);
            }
            else
            {
                return DarkenColor(color, percent);
            }
        }

        public static int LightenColor(int color, double percent)
        {
            int a = getAlpha(color);
            int r = getRed(color);
            int g = getGreen(color);
            int b = getBlue(color);

            return CreateColor(a, LightenColorPart(r, percent),
                LightenColorPart(g, percent),
                LightenColorPart(b, percent));
        }

        static int LightenColorPart(int part, double percent)
        {
            // Adds a share of full scale, capped at 255; if the channel is unchanged, as when it
            // is already 255, it drops by a share of its own value instead. With percent 0.2, 100
            // becomes 151 and 255 becomes 204.
            int newVal = (int)Math.Min(255, part + (255 * percent));
            if (newVal == part)
            {
                newVal -= (int)(part * percent);
            }
            return newVal;
        }

        public static int DarkenColor(int color, double percent)
        {
            int a = getAlpha(color);
            int r = getRed(color);
            int g = getGreen(color);
            int b = getBlue(color);

            return CreateColor(a, DarkenColorPart(r, percent),
                DarkenColorPart(g, percent),
                DarkenColorPart(b, percent));
        }

        static int DarkenColorPart(int part, double percent)
        {
            // Mirror of LightenColorPart floored at 0; the fallback adds part * percent, so a
            // channel at 0 stays 0. With percent 0.2, 100 becomes 49.
            int newVal = (int)Math.Max(0, part - (255 * percent));
            if (newVal == part)
            {
                newVal += (int)(part * percent);
            }
            return newVal;
        }

        public static int ApplyAlphaToColor(int alpha, int c)
        {
            return CreateColor(alpha, getRed(c), getGreen(c), getBlue(c));
        }
    }
}
