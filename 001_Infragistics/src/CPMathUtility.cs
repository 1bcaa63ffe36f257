using System;

namespace Infragistics
{
    public class CPMathUtility
    {
        #region Hit Testing Methods

        /// <summary>
        /// Determines if a rectangle contains a specified point
        /// </summary>
        /// <param name="x">X dimension of the rectangle</param>
        /// <param name="y">Y dimension of the rectangle</param>
        /// <param name="w">Width of the rectangle</param>
        /// <param name="h">Height of the rectangle</param>
        /// <param name="px">X to test against the rectangle</param>
        /// <param name="py">Y to test against the rectangle</param>
        /// <returns>Whether the rectangle contains the point</returns>
        public static bool RectContainsPoint(double x, double y, double w, double h, double px, double py)
        {
            // Negative sizes never contain a point, even a corner one.
            if (w < 0 || h < 0)
            {
                return false;
            }
            //  if the point is not within bounds of the rectangle return false
            if (px < x || py < y)
            {
                return false;
            }

            // From here w and h hold the right and bottom edges; if the sum overflows to infinity
            // the test still passes.
            w += x;
            h += y;
            //  return whether the point is also not less than the left and top bounds
            //  (i.e. wrap around condition - the width or height are overflown)
            //  and also is not more than the width and height of the rect
            return (w < x || w > px) && (h < y || h > py);
        }

        /// <summary>
        /// Determines if a circle contains a point
        /// </summary>
        /// <param name="centerX">The X coordinate of the center of the circle</param>
        /// <param name="centerY">The Y coordinate of the center of the circle</param>
        /// <param name="radius">The circle's radius</param>
        /// <param name="hitX">The X coordinate to test against the circle</param>
        /// <param name="hitY">The Y coordinate to test against the circle</param>
        /// <returns>Whether the circle contains the point</returns>
        public static bool CircleContainsPoint(double centerX, double centerY, double radius, double hitX, double hitY)
        {
            // Squared distance avoids a square root; points on the circle count as inside.
            if (((hitX - centerX) * (hitX - centerX)) + ((hitY - centerY) * (hitY - centerY)) <= (radius * radius))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Geometry Methods

        /// <summary>
        /// Determines if two rectangles intersect
        /// </summary>
        /// <param name="x1">The X coordinate of the first rectangle</param>
        /// <param name="y1">The Y coordinate of the first rectangle</param>
        /// <param name="w1">The width of the first rectangle</param>
        /// <param name="h1">The height of the first rectangle</param>
        /// <param name="x2">The X coordinate of the second rectangle</param>
        /// <param name="y2">The Y coordinate of the second rectangle</param>
        /// <param name="w2">The width of the second rectangle</param>
        /// <param name="h2">The height of the second rectangle</param>
        /// <returns>Whether the rectangles intersect each other</returns>
        public static bool RectsIntersect(double x1, double y1, double w1, double h1, double x2, double y2, double w2, double h2)
        {
            // Strict comparisons mean rectangles that only touch at an edge do not intersect.
            return x1 < (x2 + w2) && (x1 + w1) > x2 && y1 < (y2 + h2) && (y1 + h1) > y2;
        }

        /// <summary>
        /// Determines if two rectangles intersect
        /// </summary>
        /// <param name="rect1">A rectangle</param>
        /// <param name="rect2">A rectangle</param>
        /// <returns>Whether the two rectangles intersect</returns>
        public static bool RectsIntersect(NativeRect rect1, NativeRect rect2)
        {
            return RectsIntersect(rect1.X, rect1.Y, rect1.Width, rect1.Height, rect2.X, rect2.Y, rect2.Width, rect2.Height);
        }

        #endregion

        #region Angles and Rotations

        /// <summary>
        /// Converts degrees to radians
        /// </summary>
        /// <param name="degrees">Degrees to convert</param>
        /// <returns>The radian value of the specified degrees</returns>
        public static float ConvertDegreesToRadians(float degrees)
        {
            // 0.0174532925 is pi divided by 180, so 180 degrees gives about 3.14159.
            return (float)(degrees * 0.0174532925f);
        }

        /// <summary>
        /// Converts radians to degrees
        /// </summary>
        /// <param name="radians">Radians to convert</param>
        /// <returns>The degree value of the specified radians</returns>
        public static float ConvertRadiansToDegrees(float radians)
        {
            return (float)(radians / 0.0174532925f);
        }

        /// <summary>
        /// Calculates the new X value at a specified distance from an existing X value and radian
        /// </summary>
        /// <param name="x">The base X value</param>
        /// <param name="distance">The distance between the original X and the new X value</param>
        /// <param name="radians">The radian value from the original X to the new X</param>
        /// <returns>The translated X value at the specified distance on the specified radian from the original X</returns>
        public static float TranslateX(float x, float distance, float radians)
        {
            return x + (distance * (float)Math.Cos(radians));
        }

        /// <summary>
        /// Calculates the new Y value at a specified distance from an existing Y value and radian
        /// </summary>
        /// <param name="y">The base Y value</param>
        /// <param name="distance">The distance between the original Y and the new Y value</param>
        /// <param name="radians">The radian value from the original Y to the new Y</param>
        /// <returns>The translated Y value at the specified distance on the specified radian from the original Y</returns>
        public static float TranslateY(float y, float distance, float radians)
        {
            return y + (distance * (float)Math.Sin(radians));
        }

        /// <summary>
        /// Rotates an X coordinate by a given amount about a specified center X and Y coordinate
        /// </summary>
        /// <param name="x">The X value to rotate</param>
        /// <param name="y">The Y value in the (x, y) coordinate pair being rotated</param>
        /// <param name="radians">The radian amount to rotate the (x, y) coordinate pair by</param>
        /// <param name="centerX">The center X value to rotate around</param>
        /// <param name="centerY">The center Y value to rotate around</param>
        /// <returns>The X coordinate of a rotated (x, y) coordinate pair</returns>
        public static float RotateX(float x, float y, float radians, float centerX, float centerY)
        {
            // Standard 2D rotation about a center; with radians pi/2, point (1,0) around (0,0)
            // goes to x 0.
            return (((float)Math.Cos(radians) * (x - centerX))) - ((float)Math.Sin(radians) * (y - centerY)) + centerX;
        }

        /// <summary>
        /// Rotates a Y coordinate by a given amount about a specified center X and Y coordinate
        /// </summary>   
        /// <param name="x">The X value in the (x, y) coordinate pair being rotated</param>
        /// <param name="y">The Y value to rotate</param>
        /// <param name="radians">The radian amount to rotate the (x, y) coordinate pair by</param>
        /// <param name="centerX">The center X value to rotate around</param>
        /// <param name="centerY">The center Y value to rotate around</param>
        /// <returns>The Y coordinate of a rotated (x, y) coordinate pair</returns>
        public static float RotateY(float x, float y, float radians, float centerX, float centerY)
        {
            return ((float)Math.Sin(radians) * (x - centerX)) + ((float)Math.Cos(radians) * (y - centerY)) + centerY;
        }
        #endregion

        #region Misc Methods
        /// <summary>
        /// Converts a value to a logarithmic scale
        /// </summary>
        /// <param name="value">The value to convert to logarithmic</param>
        /// <param name="logBase">The logarithmic base to use for arithmetic</param>
        /// <returns>A value in logarithmic scale</returns>
        public static double ConvertToLogarithmic(double value, float logBase)
        {
            // Non-positive values map to 0 rather than NaN or negative infinity.
            return value > 0 ? Math.Log(value) / Math.Log(logBase) : 0;
        }

        /// <summary>
        /// Calculates the midpoint between two float values
        /// </summary>
        /// <param name="p1">The first value</param>
        /// <param name="p2">The second value</param>
        /// <returns>The midpoint of two values</returns>
        public static float MidPointBetween(float p1, float p2)
        {
            return (p1 + p2) / 2;
        }

        #endregion

        #region Transition Methods

        /// <summary>
        /// Transitions a float value at a specified percent between 2 values
        /// </summary>
        /// <param name="from">The base value</param>
        /// <param name="to">The ending value</param>
        /// <param name="percent">The percent to transition at</param>
        /// <returns>The transitioned value</returns>
        public static float TransitionNativeNumber(float from, float to, double percent)
        {
            return (float)(from + ((to - from) * percent));
        }

        /// <summary>
        /// Transitions a double value at a specified percent between 2 values
        /// </summary>
        /// <param name="from">The base value</param>
        /// <param name="to">The ending value</param>
        /// <param name="percent">The percent to transition at</param>
        /// <returns>The transitioned value</returns>
        public static double TransitionDouble(double from, double to, double percent)
        {
            return from + ((to - from) * percent);
        }

        /// <summary>
        /// Transitions a long value at a specified percent between 2 values
        /// </summary>
        /// <param name="from">The base value</param>
        /// <param name="to">The ending value</param>
        /// <param name="percent">The percent to transition at</param>
        /// <returns>The transitioned value</returns>
        public static long TransitionLong(long from, long to, double percent)
        {
            // The result is truncated toward zero, so from 0 to 3 at 0.5 gives 1.
            return (long)(from + ((to - from) * percent));
        }

        /// <summary>
        /// Transitions a point at a specified percent between 2 values
        /// </summary>
        /// <param name="from">The base point</param>
        /// <param name="to">The ending point</param>
        /// <param name="percent">The percent to transition at</param>
        /// <returns>The transitioned point</returns>
        public static NativePoint TransitionPoint(NativePoint from, NativePoint to, double percent)
        {
            return new NativePoint(TransitionNativeNumber(from.X, to.X, percent), TransitionNativeNumber(from.Y, to.Y, percent));
        }

        /// <summary>
        /// Transitions a rect at a specified percent between 2 values
        /// </summary>
        /// <param name="from">The base rect</param>
        /// <param name="to">The ending rect</param>
        /// <param name="percent">The percent to transition at</param>
        /// <returns>The transitioned rect</returns>
        public static NativeRect TransitionRect(NativeRect from, NativeRect to, double percent)
        {
            return new NativeRect(TransitionNativeNumber(from.X, to.X, percent),
                                        TransitionNativeNumber(from.Y, to.Y, percent),
                                        TransitionNativeNumber(from.Width, to.Width, percent),
                                        TransitionNativeNumber(from.Height, to.Height, percent));
        }

        /// <summary>
        /// Transitions a size at a specified percent between two values
        /// </summary>
        /// <param name="from">The base size</param>
        /// <param name="to">The ending size</param>
        /// <param name="percent">The percent to transition at</param>
        /// <returns>The transitioned size</returns>
        public static NativeSize TransitionSize(NativeSize from, NativeSize to, double percent)
        {
            return new NativeSize(TransitionNativeNumber(from.Width, to.Width, percent),
                                        TransitionNativeNumber(from.Height, to.Height, percent));
        }

        #endregion

        public static double[] CalculateRoundRange(double min, double max, bool fixedMin, bool fixedMax)
        {
            return CalculateRoundRange(min, max, fixedMin, fixedMax, false, 0);
        }

        /// <summary>
        /// Calculates a nice range based on a min and max
        /// </summary>
        /// <param name="min">The minimum value in the range</param>
        /// <param name="max">The maximum value in the range</param>
        /// <param name="fixedMin">Whether the minimum value is fixed</param>
        /// <param name="fixedMax">Whether the maximum value is fixed</param>
        /// <param name="isLog">Whether the range is for logarythmic data</param>
        /// <param name="logBase">The logarythmic base</param>
        /// <returns>A "nice" range based on the original range</returns>
        /// <remarks>
        /// A nice range is one that is rounded by the most significant digit in
        /// the range difference, but that falls away from extreme rounded figures
        /// </remarks>
        public static double[] CalculateRoundRange(double min, double max, bool fixedMin, bool fixedMax, bool isLog, float logBase)
        {
            double[] range = new double[] { min, max };

            // Equal bounds are returned unchanged, which also avoids Log10 of zero below.
            if (min == max)
            {
                return range;
            }

            //  Convert to logarithmic
            if (isLog)
            {
                // In log mode the range is returned as exponents, not values: min 5 and max 900
                // base 10 give 0 and 3.
                if (min != 0)
                {
                    range[0] = Math.Floor(ConvertToLogarithmic(min, logBase));
                }
                if (max != 0)
                {
                    range[1] = Math.Ceiling(ConvertToLogarithmic(max, logBase));
                }

                return range;
            }

            //  Calculate the difference betwen max and min
            double diff = (int)Math.Floor(Math.Log10(Math.Abs(max - min)));

            //  Determine if min is negative
            bool minNegative = min < 0;
            //  Determine if max is negative
            bool maxNegative = max < 0;

            //  Determine the maximum difference between the rounded min value (calculated later) and min
            double maxMinDiff = diff < 0 ? diff + 1 : diff - 1;

            // Rounding works on magnitudes and the sign is put back at the end.
            double niceMin = Math.Abs(min),
                niceMax = Math.Abs(max);

            //  Calculate a nice minimum value
            if (min != 0 && !fixedMin)
            {
                //  If the difference between the value and its rounded counterpart is too big, set the min value to 0
                if ((int)Math.Floor(Math.Log10(niceMin)) < maxMinDiff)
                {
                    if (min > 0)
                    {
                        niceMin = 0;
                    }
                    else
                    {
                        // For a negative min far smaller than the range it snaps to a power of ten
                        // near the range size.
                        niceMin = Math.Pow(10, maxMinDiff);
                    }
                }
                else
                {
                    //  Divide the value by the base number if its order
                    niceMin /= Math.Pow(10, diff);

                    //  Get the integer part of the divided value
                    int intPart = (int)niceMin;

                    //  Depending on whether the min value is negative
                    //  use Math.Floor or Math.Ceiling to round it
                    if (min > 0)
                    {
                        //  Round the remaining part of the divided value
                        niceMin = intPart + (Math.Floor((niceMin - intPart) * 10) / 10);
                    }
                    else
                    {
                        niceMin = intPart + (Math.Ceiling((niceMin - intPart) * 10) / 10);
                    }

                    //  Multiply the min value by the base value to get the order back
                    niceMin = Math.Pow(10, diff) * niceMin;
                }
            }

            //  Follow the same steps for the max value
            if (max != 0 && !fixedMax)
            {
                if ((int)Math.Floor(Math.Log10(niceMax)) < maxMinDiff)
                {
                    if (max < 0)
                    {
                        niceMax = 0;
                    }
                    else
                    {
                        niceMax = Math.Pow(10, maxMinDiff);
                    }
                }
                else
                {
                    niceMax /= Math.Pow(10, diff);
                    int intPart = (int)niceMax;

                    if (max < 0)
                    {
                        niceMax = intPart + (Math.Floor((niceMax - intPart) * 10) / 10);
                    }
                    else
                    {
                        niceMax = intPart + (Math.Ceiling((niceMax - intPart) * 10) / 10);
                    }

                    niceMax = Math.Pow(10, diff) * niceMax;
                }
            }

            //  Multiply by -1 if the original value was negative
            range[0] = niceMin * (minNegative ? -1 : 1);
            range[1] = niceMax * (maxNegative ? -1 : 1);

            //  Return the new range
            return range;
        }

        /// <summary>
        /// Calculates a Nice Number approximately equal to <c>x.</c> Nice Numbers are defined as numbers
        /// of the form 1, 2, 3 or 5 multiplied by a power of 10.
        /// </summary>
        /// <param name="x">The value to represent as a Nice Number</param>
        /// <param name="round">Determines whether to find a Nice Number closest to <c>x</c>  
        /// Otherwise, takes the ceiling of <c>x</c></param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        /// <param name="isStack100">True if the axis is 100% stack</param>
        /// <returns></returns>
        public static double NiceNumber(double x, bool round, int decimalPlaces, bool isStack100)
        {
            double result = NiceNumber(x, round);

            //  Determines the max decimals amount (precision)
            //  If the axis is 100% stack it should always at least 2 decimals (to display them as difference
            //  up to 0.01 percent)
            //  Otherwise the passed number of decimal places is used
            int decimalsAmount = isStack100 ? 2 : decimalPlaces;
            double decimals = Math.Pow(10, -decimalsAmount);

            //  This condition is added to provide consistent value representations in actual axis ranges
            if (result < 1 && result < decimals)
            {
                return decimals;
            }

            return result;
        }

        /// <summary>
        /// Calculates a Nice Number approximately equal to <c>x.</c> Nice Numbers are defined as numbers
        /// of the form 1, 2, 5 or 10 multiplied by a power of 10.
        /// </summary>
        /// <param name="x">The value to represent as a Nice Number</param>
        /// <param name="round">Determines whether to find a Nice Number closest to <c>x</c>  
        /// Otherwise, takes the ceiling of <c>x</c></param>
        /// <returns></returns>
        public static double NiceNumber(double x, bool round)
        {
            if (x <= 0)
            {
                return 0;
            }

            int exponent;  // exponent of <c>x</c>
            double f;        // fractional part of <c>x</c>
            double nf;       // nice, rounded fraction

            exponent = (int)Math.Floor(Math.Log10(x));
            f = x / (Math.Pow(10, exponent));

            if (round)
            {
                // With rounding, f = 2.4 picks 2, so 240 becomes 200.
                nf = f < 1.5 ? 1d : f < 3 ? 2d : f < 7d ? 5d : 10d;
            }
            else
            {
                // Without rounding the next nice value up is taken, so 240 becomes 500.
                nf = f <= 1 ? 1d : f <= 2 ? 2 : f <= 5d ? 5d : 10d;
            }

            return nf * Math.Pow(10, exponent);
        }

        /// <summary>
        /// Calculates the remainder of a non-negative dividend divided by a positive divisor.
        /// Returns 0 when the divisor is not positive.
        /// </summary>
        /// <param name="dividend">Dividend number</param>
        /// <param name="divisor">Divisor number</param>
        /// <returns>The Remainder of the arguments</returns>
        public static int Remainder(int dividend, int divisor)
        {
            // A non-positive divisor returns 0 instead of looping forever or dividing by zero.
            if (divisor <= 0)
            {
                return 0;
            }

            int product = 0;

            // Repeated subtraction makes this linear in dividend/divisor; a negative dividend is
            // returned unchanged.
            for (int i = dividend - divisor; i >= 0; i -= divisor)
            {
                product += 1;
            }

            return dividend - (divisor * product);
        }

        public static float CalculateDegree(float value, float min, float max, float start, float span)
        {
            // max equal to min divides by zero and gives NaN or infinity.
            float valueDegree = (value - min) / (max - min);
            return start + (span * valueDegree);
        }

        /// <summary>
        /// Determines whether a canonic degree angle is within a specified set of angles
        /// which are deemed to be also canonic.
        /// </summary>
        /// <param name="degree">A canonic angle to test for containment</param>
        /// <param name="start">A canonic angle</param>
        /// <param name="end">A canonic angle</param>
        /// <returns>A value indicating whether the angle is within the range</returns>
        public static bool IsDegreeWithinRange(float degree, float start, float end)
        {
            // A direct check first, so angles already in order need no normalizing.
            if (start <= degree && end >= degree)
            {
                return true;
            }

            //  Represent the transformed angles as [-180, 180]
            //  so that possible condition after the next one
            //  yields correct result
            float _start = ((int)start) % 360;
            float _end = ((int)end) % 360;

            if (_end == _start)
            {
                // Equal normalized ends, such as 0 and 360, are treated as a full circle that
                // contains every angle.
                return true;
            }

            if (_start > _end)
            {
                // A range that wraps, such as 350 to 10, becomes -10 to 10; degree is shifted
                // into the same representation.
                _start -= 360f;
                if (degree > _end)
                {
                    degree -= 360f;
                }
            }

            return _start <= degree && _end >= degree;
        }

        /// <summary>
        /// Determines the distance of an angle from the 90 degree angle
        /// </summary>
        /// <param name="degrees">The angle to compare against - 90 degrees</param>
        /// <returns>A value indicating the closeness of an angle to 90</returns>
        public static float DistanceFrom90(float degrees)
        {
            float _degrees = ((int)degrees) % 360;
            // Example: 120 gives 30 and 300 gives 150, so the distance reaches 180 at 270.
            if (_degrees > 90 && _degrees < 270)
            {
                return _degrees - 90;
            }

            if (_degrees >= 270)
            {
                return (360 - _degrees) + 90;
            }

            return 90 - _degrees;
        }

        /// <summary>
        /// Determines the distance of an angle from the 0 degree angle
        /// </summary>
        /// <param name="degrees">The angle to compare against 0 degrees</param>
        /// <returns>A value indicating the closeness of an angle to 0</returns>
        public static float DistanceFrom0(float degrees)
        {
            float _degrees = ((int)degrees) % 360;
            // Example: 300 gives 60; negative inputs keep C#'s negative remainder.
            if (_degrees > 180 && _degrees <= 360)
            {
                return 360 - _degrees;
            }

            return _degrees;
        }

        public static float FindUmpMostDegree(float mostDegree, float startDegrees, float endDegrees,
            bool reverseDirection,
            bool vertical)
        {
            if (!IsDegreeWithinRange(mostDegree, startDegrees, endDegrees))
            {
                float closestStart = vertical ? DistanceFrom90(startDegrees) : DistanceFrom0(startDegrees);
                float closestEnd = vertical ? DistanceFrom90(endDegrees) : DistanceFrom0(endDegrees);

                // When mostDegree is out of range, the end farther from the reference angle is
                // chosen, then swapped by reverseDirection.
                if (closestStart > closestEnd)
                {
                    mostDegree = reverseDirection ? endDegrees : startDegrees;
                }
                else
                {
                    mostDegree = reverseDirection ? startDegrees : endDegrees;
                }
            }
            return mostDegree;
        }

        public static double EaseOutCubic(double t)
        {
            // Shift to t-1 so that 0 maps to 0 and 1 maps to 1, for example 0.5 gives 0.875.
            t--;
            return ((t) * (t) * (t) + 1d);
        }

        /// <summary>
        /// Calculates the time of a decelarating motion with negative directed acceleration.
        /// </summary>
        /// <param name="a">Standard formula parameter.</param>
        /// <param name="b">Standard formula parameter.</param>
        /// <param name="c">Standard formula parameter.</param>
        /// <param name="d">Standard formula parameter.</param>
        /// <returns>the time of the motion.</returns>
        public static double CalculateDecelerationTime(double a, double b, double c, double d)
        {
            // Cardano's formula for the real root of a*t^3 + b*t^2 + c*t + d = 0.
            double twiceOfA = -((2d * b * b * b) - (9d * a * b * c) + (27d * a * a * d)) / (54d * a * a * a);
            double t = ((3d * a * c) - (b * b)) / (9d * a * a);
            double uno = twiceOfA + Math.Sqrt((twiceOfA * twiceOfA) + Math.Pow(t, 3d));
            double due = twiceOfA - Math.Sqrt((twiceOfA * twiceOfA) + Math.Pow(t, 3d));
            int unoS = uno > 0 ? 1 : -1;
            int dueS = due > 0 ? 1 : -1;
            return ((unoS) * Math.Pow(Math.Abs(uno), 1d / 3d)) + ((dueS) * Math.Pow(Math.Abs(due), 1d / 3d))
                                                              - (b / (3d * a));
        }

        public static double GetLinearSize(double minUnscaledValue, double maxUnscaledValue, double smallSize,
            double largeSize, double value)
        {
            // NaN or infinite values fall back to the smallest size.
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return smallSize;
            }

            if (value <= minUnscaledValue)
            {
                return smallSize;
            }

            if (value >= maxUnscaledValue)
            {
                return largeSize;
            }

            // Linear map: min 0, max 10, sizes 2 to 6 and value 5 give 4.
            return smallSize + ((largeSize - smallSize) / (maxUnscaledValue - minUnscaledValue) *
                                (value - minUnscaledValue));
        }

        public static bool IsObjectEqualToObject(object obj1, object obj2)
        {
            if (obj1 is not null)
            {
                // Uses the first object's Equals override, so the result may depend on argument
                // order.
                return obj1.Equals(obj2);
            }

            return obj2 is null;
        }

        public static void CalculateBoundsOfRect(RectRotationBounds bounds, float x, float y, float width, float height,
            float radians)
        {
            //calculate center
            float centerX = x + (width / 2);
            float centerY = y + (height / 2);

            float rotatedX1 = RotateX(x, y, radians, centerX, centerY);
            float rotatedY1 = RotateY(x, y, radians, centerX, centerY);

            float rotatedX2 = RotateX(x + width, y, radians, centerX, centerY);
            float rotatedY2 = RotateY(x + width, y, radians, centerX, centerY);

            float rotatedX3 = RotateX(x, y + height, radians, centerX, centerY);
            float rotatedY3 = RotateY(x, y + height, radians, centerX, centerY);

            float rotatedX4 = RotateX(x + width, y + height, radians, centerX, centerY);
            float rotatedY4 = RotateY(x + width, y + height, radians, centerX, centerY);

            bounds.minX = Math.Min(Math.Min(Math.Min(rotatedX1, rotatedX2), rotatedX3), rotatedX4);
            bounds.maxX = Math.Max(Math.Max(Math.Max(rotatedX1, rotatedX2), rotatedX3), rotatedX4);

            bounds.minY = Math.Min(Math.Min(Math.Min(rotatedY1, rotatedY2), rotatedY3), rotatedY4);
            bounds.maxY = Math.Max(Math.Max(Math.Max(rotatedY1, rotatedY2), rotatedY3), rotatedY4);

            bounds.width = Math.Abs(bounds.maxX - bounds.minX);
            bounds.height = Math.Abs(bounds.maxY - bounds.minY);
        }
    }
}
