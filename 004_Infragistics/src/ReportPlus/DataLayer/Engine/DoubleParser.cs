using System;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Fast number parser that works on a char slice without creating strings; it returns 0 for
    /// empty input and stops at the first character it cannot use.
    /// </summary>
    public class DoubleParser
    {
        public void SetDecimalSeparator(char s)
        {
            this.decimalSeparator = s;
        }

        public DoubleParser()
        {
            this.decimalSeparator = '.';
        }

        public double Parse(char[] buffer, int start, int length)
        {
            Boolean isnegative = false;
            Boolean exponentIsNegative = false;

            double leftValue;
            double multiplier;

            int exponent;
            int digits;

            int bufferPos;
            int last;
            char ch;
            int lastNonFractionDigit;

            int intExponent = 0;
            int decimalExponent = 0;
            int digitsExponent = 0;

            // An empty slice yields 0.0 rather than an error.
            if (length == 0)
            {
                // To be valid, a number must have at least one characher to parse.
                // If no characters found, then return zero.
                return 0.0;
            }

            last = start + length - 1;
            bufferPos = start;

            // collect the sign if any
            for (; (buffer[bufferPos] < '\u0020') && (bufferPos <= last); bufferPos++) ;
            if (buffer[bufferPos] == '-')
            {
                isnegative = true;
                bufferPos++;
            }
            else if (buffer[bufferPos] == '+')
            {
                // JSON specifies that no + sign is to be allowed,
                // but to be lenient we accept it.
                bufferPos++;
                isnegative = false;
            }
            else
            {
                isnegative = false;
            }

            // calculate the number of significant digits and
            // the number of whole digits (before and after the decimal point)
            // while we are there, also locate the first fractional digit and store
            // the exponent position in lastNonFractionDigit

            digits = 0; // no whole digits yet
            // -1 marks that no decimal separator has been seen yet.
            decimalExponent = -1;

            while (bufferPos <= last)
            {
                ch = buffer[bufferPos];

                // A second decimal separator ends the number.
                if (ch < '0' || ch > '9')
                {
                    if (ch == this.decimalSeparator)
                    {
                        if (decimalExponent >= 0)
                            break; // already found decimal point
                        decimalExponent = digits;
                    }
                    else
                        break;
                }
                bufferPos++;
                digits++;
            }

            // Marks where the mantissa ended so an exponent can be read from there.
            lastNonFractionDigit = bufferPos;

            // jump back to the beginning and work with positions
            // instead of a pointer
            bufferPos -= digits;

            if (decimalExponent < 0)
            {
                decimalExponent = digits;
            }
            else
            {
                // the decimal separator was counted as a digit
                digits = --digits;
            }

            // Digits beyond the 18th are dropped and their position folded into the exponent, so
            // "1234567890123456789" keeps 18 digits and is scaled by 10^1.
            if (digits > 18)
            {
                // only the first 18 significant digits are kept
                digitsExponent = decimalExponent - 18;
                digits = 18;
            }
            else
            {
                digitsExponent = decimalExponent - digits;
            }


            // setup some variables for reading the exponent
            if (digits == 0)
            {
                leftValue = 0.0;
                bufferPos = start;
            }
            else
            {
                int leftDigits = 0;
                int rightValue;

                // the left and right parts of the value are stored
                // as ints, but the logic is based on 10^9 values, not 10
                while (digits > 9 && bufferPos <= last)
                {
                    ch = buffer[bufferPos++];
                    // The decimal separator is skipped where it falls within the digit run.
                    if (ch == this.decimalSeparator)
                        ch = buffer[bufferPos++];
                    leftDigits = (10 * leftDigits) + (ch - '0');
                    digits--;
                }

                rightValue = 0;

                while (digits > 0)
                {
                    ch = buffer[bufferPos++];
                    if (ch == this.decimalSeparator)
                        ch = buffer[bufferPos++];
                    rightValue = (10 * rightValue) + (ch - '0');
                    digits--;
                }

                leftValue = (1000000000.0) * leftDigits + rightValue;

                // if last was too much to the right, we will set it back
                // to the first fractional digit so we can read
                // the exponent (the E+ or E-, for example might be there)
                if (lastNonFractionDigit < last)
                {
                    bufferPos = lastNonFractionDigit;

                    // and this number can be even bigger..
                    ch = buffer[bufferPos];

                    if (ch == 'E' || ch == 'e')
                    {
                        // let's us read the exponent
                        bufferPos++;

                        // sign if any
                        if (buffer[bufferPos] == '-')
                        {
                            exponentIsNegative = true;
                            bufferPos++;
                        }
                        else
                        {
                            if (buffer[bufferPos] == '+')
                            {
                                // ignore the + sign
                                // JSON specifies that no + sign is to be allowed,
                                // but to be lenient we accept it.
                                bufferPos++;
                            }
                            exponentIsNegative = false;
                        }

                        // to be valid, we must have at least one digit here
                        if (buffer[bufferPos] >= '0' && buffer[bufferPos] <= '9')
                        {
                            // for each exponent
                            while (bufferPos <= last && buffer[bufferPos] >= '0' && buffer[bufferPos] <= '9')
                            {
                                intExponent = intExponent * 10 + (buffer[bufferPos] - '0');
                                bufferPos += 1;
                            }
                        }
                        else
                        {
                            // no digits after the exponent marker: the value is returned unscaled
                            if (isnegative)
                            {
                                return -leftValue;
                            }
                            return leftValue;
                        }
                    }
                }

                // now apply the exponent
                if (exponentIsNegative)
                {
                    // The written exponent is combined with the implied exponent from digit
                    // positions. Example: "1.25" is 125 with -2, giving 1.25.
                    intExponent = digitsExponent - intExponent;
                }
                else
                {
                    intExponent = digitsExponent + intExponent;
                }

                if (intExponent < 0)
                {
                    exponentIsNegative = true;
                    intExponent = -intExponent;
                }
                else
                {
                    exponentIsNegative = false;
                }

                // Exponents above 511 are clamped, since the powersOf10 table only covers sums up
                // to 511.
                if (intExponent > maxExponent)
                    intExponent = 511;

                multiplier = 1.0;
                exponent = 0;

                // Builds 10^n by binary decomposition: each set bit of n multiplies in 10^(2^k).
                // Example: 10^5 = 10^1 * 10^4.
                while (intExponent != 0)
                {
                    if ((intExponent & 1) != 0)
                        multiplier = multiplier * powersOf10[exponent];

                    intExponent >>= 1;
                    exponent += 1;
                }

                if (exponentIsNegative)
                    leftValue = (leftValue / (multiplier));
                else
                    leftValue = leftValue * multiplier;
            }

            if (isnegative)
            {
                return -leftValue;
            }
            else
            {
                return leftValue;
            }
        }
        const int maxExponent = 511;

        /// <summary>
        /// Entry k holds 10^(2^k), for k from 0 to 8.
        /// </summary>
        static Double[] powersOf10 = {
			10.0,	// 1
			100.0,	// 2
			10000.0, // 4
			100000000.0, // 8 
 			10000000000000000.0, // 16
			(1.0e32), // 32
			(1.0e64), // 64 
			(1.0e128), // 128 
			(1.0e256), // 256
		};

        private char decimalSeparator;
    }
}
