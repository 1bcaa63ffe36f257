using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Error function and its complement for doubles, evaluated piecewise by rational
    /// approximations chosen by the size of the argument. Range tests compare the upper 32 bits of
    /// the IEEE 754 pattern, not the double itself.
    /// </summary>
    internal static class ErfUtils
    {
        private const double tiny = 1.0e-300;
        private const double half = 0.5;
        private const double one = 1.0;
        private const double two = 2.0;
        /// <summary>
        /// The coefficient sets below are used in fixed pairs: pp/qq for |x| &lt; 0.84375, pa/qa up
        /// to 1.25, then ra/sa and rb/sb for the tail. Changing one member of a pair alone shifts
        /// the result over that whole range.
        /// </summary>
        private const double erx = 8.45062911510467529297e-01;
        /* 3FEB0AC1 60000000 */
        private const double efx = 1.28379167095512586316e-01;
        /* 3FC06EBA 8CC70B43 */
        private const double efx8 = 1.02703333676410069053e+00;
        /* 3FF06EBA 8CC70B43 */
        private const double pp0 = 1.28379167095512558561e-01; /* 0x3FC06EBA, 0x8CC70A2C */
        private const double pp1 = -3.25042107247001499370e-01; /* 0xBFD4CD7D, 0x691CB913 */
        private const double pp2 = -2.84817495755985104766e-02; /* 0xBF9D2A51, 0xDBD7194F */
        private const double pp3 = -5.77027029648944159157e-03; /* 0xBF77A291, 0x236668E4 */
        private const double pp4 = -2.37630166566501626084e-05; /* 0xBEF8EAD6, 0x120016AC */
        private const double qq1 = 3.97917223959155352819e-01; /* 0x3FD97779, 0xCDDADC09 */
        private const double qq2 = 6.50222499887672944485e-02; /* 0x3FB0A54C, 0x5536CEBA */
        private const double qq3 = 5.08130628187576562776e-03; /* 0x3F74D022, 0xC4D36B0F */
        private const double qq4 = 1.32494738004321644526e-04; /* 0x3F215DC9, 0x221C1A10 */
        private const double qq5 = -3.96022827877536812320e-06; /* 0xBED09C43, 0x42A26120 */
        private const double pa0 = -2.36211856075265944077e-03;	/* 0xBF6359B8, 0xBEF77538 */
        private const double pa1 = 4.14856118683748331666e-01;	/* 0x3FDA8D00, 0xAD92B34D */
        private const double pa2 = -3.72207876035701323847e-01;	/* 0xBFD7D240, 0xFBB8C3F1 */
        private const double pa3 = 3.18346619901161753674e-01;	/* 0x3FD45FCA, 0x805120E4 */
        private const double pa4 = -1.10894694282396677476e-01;	/* 0xBFBC6398, 0x3D3E28EC */
        private const double pa5 = 3.54783043256182359371e-02;	/* 0x3FA22A36, 0x599795EB */
        private const double pa6 = -2.16637559486879084300e-03;	/* 0xBF61BF38, 0x0A96073F */
        private const double qa1 = 1.06420880400844228286e-01;	/* 0x3FBB3E66, 0x18EEE323 */
        private const double qa2 = 5.40397917702171048937e-01;	/* 0x3FE14AF0, 0x92EB6F33 */
        private const double qa3 = 7.18286544141962662868e-02;	/* 0x3FB2635C, 0xD99FE9A7 */
        private const double qa4 = 1.26171219808761642112e-01;	/* 0x3FC02660, 0xE763351F */
        private const double qa5 = 1.36370839120290507362e-02;	/* 0x3F8BEDC2, 0x6B51DD1C */
        private const double qa6 = 1.19844998467991074170e-02;	/* 0x3F888B54, 0x5735151D */
        private const double ra0 = -9.86494403484714822705e-03;	/* 0xBF843412, 0x600D6435 */
        private const double ra1 = -6.93858572707181764372e-01;	/* 0xBFE63416, 0xE4BA7360 */
        private const double ra2 = -1.05586262253232909814e+01;	/* 0xC0251E04, 0x41489B8A */
        private const double ra3 = -6.23753324503260060396e+01;	/* 0xC04F300A, 0xE4CBA38D */
        private const double ra4 = -1.62396669462573470355e+02;	/* 0xC0644CB1, 0x84282266 */
        private const double ra5 = -1.84605092906711035994e+02;	/* 0xC067135C, 0xEBCCABB2 */
        private const double ra6 = -8.12874355063065934246e+01;	/* 0xC0545265, 0x57E4D2F2 */
        private const double ra7 = -9.81432934416914548592e+00;	/* 0xC023A0EF, 0xC69AC25C */
        private const double sa1 = 1.96512716674392571292e+01;	/* 0x4033A6B9, 0xBD707687 */
        private const double sa2 = 1.37657754143519042600e+02;	/* 0x4061350C, 0x526AE721 */
        private const double sa3 = 4.34565877475229228821e+02;	/* 0x407B290D, 0xD58A1A71 */
        private const double sa4 = 6.45387271733267880336e+02;	/* 0x40842B19, 0x21EC2868 */
        private const double sa5 = 4.29008140027567833386e+02;	/* 0x407AD021, 0x57700314 */
        private const double sa6 = 1.08635005541779435134e+02;	/* 0x405B28A3, 0xEE48AE2C */
        private const double sa7 = 6.57024977031928170135e+00;	/* 0x401A47EF, 0x8E484A93 */
        private const double sa8 = -6.04244152148580987438e-02;	/* 0xBFAEEFF2, 0xEE749A62 */
        private const double rb0 = -9.86494292470009928597e-03;	/* 0xBF843412, 0x39E86F4A */
        private const double rb1 = -7.99283237680523006574e-01;	/* 0xBFE993BA, 0x70C285DE */
        private const double rb2 = -1.77579549177547519889e+01;	/* 0xC031C209, 0x555F995A */
        private const double rb3 = -1.60636384855821916062e+02;	/* 0xC064145D, 0x43C5ED98 */
        private const double rb4 = -6.37566443368389627722e+02;	/* 0xC083EC88, 0x1375F228 */
        private const double rb5 = -1.02509513161107724954e+03;	/* 0xC0900461, 0x6A2E5992 */
        private const double rb6 = -4.83519191608651397019e+02;	/* 0xC07E384E, 0x9BDC383F */
        private const double sb1 = 3.03380607434824582924e+01;	/* 0x403E568B, 0x261D5190 */
        private const double sb2 = 3.25792512996573918826e+02;	/* 0x40745CAE, 0x221B9F0A */
        private const double sb3 = 1.53672958608443695994e+03;	/* 0x409802EB, 0x189D5118 */
        private const double sb4 = 3.19985821950859553908e+03;	/* 0x40A8FFB7, 0x688C246A */
        private const double sb5 = 2.55305040643316442583e+03;	/* 0x40A3F219, 0xCEDF3BE6 */
        private const double sb6 = 4.74528541206955366886e+02;	/* 0x407DA874, 0xE79FE763 */
        private const double sb7 = -22.44095244658582;

        /* Get the 32 higher order bits of an IEEE754 64 bit float as an integer */
        internal static int GetHighWord(double d)
        {
            // The 64-bit shift is arithmetic, so the sign bit survives the cast. A negative input
            // gives a negative word, and erf and erfc rely on that for their sign tests.
            long l = System.BitConverter.DoubleToInt64Bits(d);
            l = l >> 32;
            return (int)l;
        }

        /* Set the lower 32 bits of an IEEE754 64 bit float to zero, leaving the
         * upper bits untouched.
         */
        internal static double StripLoWord(double d)
        {
            long l = System.BitConverter.DoubleToInt64Bits(d);
            // Shift binds tighter than &, so the mask is 0xFFFFFFFF00000000. The result keeps the
            // sign, the exponent and the top 20 mantissa bits.
            l = l & -1L << 32;
            return System.BitConverter.Int64BitsToDouble(l);
        }

        /* This is an implementation of the double-precision error function
	 * (erf) and complementary error function (erfc) as described in the
	 *	 fdlibm library from NETLIB (see http://www.netlib.org/fdlibm).
	 *		 The original C source has been copied verbatim wherever possible,
	 *			 and all suble assumptions about the properties of the underlying
	 *				 machine architecture are preserved (e.g. IEEE754 representation of
	 *					 floating point values, and evaluation to 64 bit precision).
	 *						 These are the primitive functions from which most other members of the
	 *							 student-T distribution functions can be derived.
	 *								 */
		
        internal static double erf(double x)
        {
            // NaN must be caught here. Its high word is above the |x| >= 6 threshold, so the range
            // tests would otherwise return ±1.
            if (double.IsNaN(x))
                return double.NaN;

            if (double.IsPositiveInfinity(x))
                return 1.0;
            
            if (double.IsNegativeInfinity(x))
                return -1.0;
            
            int hx = GetHighWord(x);
            // Clearing the sign bit gives the high word of |x|. Non-negative doubles order like
            // their bit patterns, so integer comparisons on ix act as range tests on |x|.
            int ix = hx & 0x7fffffff;

            double y = 0.0;

            if (ix < 0x3feb0000) {	/* |x|<0.84375 */
                if (ix < 0x3e300000) {	/* |x|<2**-28 */
                    // efx8 is 8 * efx (0.12837... * 8 = 1.02703...). Scaling up by 8 before
                    // multiplying keeps efx * x from underflowing for the smallest inputs.
                    if (ix < 0x00800000)
                        return (8.0 * x + efx8 * x) / 8.0;	/* avoid underflow */
							
                    // Below 2**-28, x * (1 + efx) already matches erf(x) to double precision, so
                    // the polynomial is skipped.
                    return x + efx * x;
                }

                double z = x * x;
								
                // Rational fit in z = x*x. The result is formed as x + x*y, so the leading term is
                // exact and only the correction is approximated.
                double r = pp0 + (z * (pp1 + (z * (pp2 + (z * (pp3 + (z * pp4)))))));

                double s = one + (z * (qq1 + (z * (qq2 + (z * (qq3 + (z * (qq4 + (z * qq5)))))))));
                y = r / s;
                return x + x * y;
                
            }
            
            if (ix < 0x3ff40000) { /* 0.84375 <= |x| < 1.25 */
                // Expansion around |x| = 1. Here s lies in [-0.15625, 0.25).
                double s = System.Math.Abs(x) - one;

                double p = pa0 + (s * (pa1 + (s * (pa2 + (s * (pa3 + (s * (pa4 + (s * (pa5 + (s * pa6)))))))))));
                
                double q = one + (s * (qa1 + (s * (qa2 + (s * (qa3 + (s * (qa4 + (s * (qa5 + (s * qa6)))))))))));
                
                // erf is odd, so the negative branch mirrors the positive one.
                if (hx >= 0)
                    return erx + p / q;
                else
                    return -erx - p / q;
            }

            // From 6 upward, erf rounds to ±1 in double precision.
            if (ix >= 0x40180000) {	/* inf>|x|>=6 */
                if (hx >= 0)
                    return one;
                else
                    return -1.0;
            }

            // Only 1.25 <= |x| < 6 reaches this point, and the sign is still available in hx.
            x = System.Math.Abs(x);
            {

                double s = one/(x*x);

                double r, q;

                // Two tail fits split at about 2.857 (1/0.35). Both use s = 1/x² as their
                // variable.
                if (ix< 0x4006DB6E) {	/* |x| < 1/0.35 */
                    r = ra0 + (s * (ra1 + (s * (ra2 + (s * (ra3 + (s * (ra4 + (s * (ra5 + (s * (ra6 + (s * ra7)))))))))))));
                    q = one + (s * (sa1 + (s * (sa2 + (s * (sa3 + (s * (sa4 + (s * (sa5 + (s * (sa6 + (s * (sa7 + (s * sa8)))))))))))))));
                } else {			/* |x| > ~2.72 */
                    r = rb0 + (s * (rb1 + (s * (rb2 + (s * (rb3 + (s * (rb4 + (s * (rb5 + (s * rb6)))))))))));
                    q = one + (s * (sb1 + (s * (sb2 + (s * (sb3 + (s * (sb4 + (s * (sb5 + (s * (sb6 + (s * sb7)))))))))))));
                }
                // z keeps only the high word of x, so z*z carries little rounding error. Because
                // (z-x)(z+x) = z*z - x*x, the two exponentials multiply to exp(-x*x - 0.5625 +
                // r/q).
                double z = ErfUtils.StripLoWord(x);

                double r2 = System.Math.Exp(-z * z - 0.5625) *  System.Math.Exp((z - x) * (z + x) + r / q);

                if (hx >= 0)
                    return one - r2 / x;
                else
                    return r2 / x - one;
            }
        }
        
        /// <summary>
        /// Computes 1 - erf(x) directly, so large positive x keeps its small tail value instead of
        /// losing it to cancellation against 1.
        /// </summary>
        internal static double erfc(double x)
        {

            if (double.IsNaN(x))
                return double.NaN;

            if (double.IsPositiveInfinity(x))
                return 0.0;
            
            if (double.IsNegativeInfinity(x))
                return 2.0;
            
            int hx = ErfUtils.GetHighWord(x);
            int ix = hx & 0x7fffffff;

            double y = 0.0;
            double z;

            if (ix < 0x3feb0000) {	/* |x| < 0.84375 */

                // Below this threshold the polynomial term vanishes when added to 1, so 1 - x is
                // returned.
                if (ix < 0x3c700000) {
                    return one-x;
                }
                z = x*x;
                double r = pp0 + z * (pp1 + z * (pp2 + z * (pp3 + z * pp4)));
                double s = one + z * (qq1 + z * (qq2 + z * (qq3 + z * (qq4 + z * qq5))));
                y = r / s;
                // hx is signed, so every negative x in this range takes this form. For 1/4 <= x <
                // 0.84375 the result is regrouped as 0.5 - ((x - 0.5) + x*y), which equals 1 - (x
                // + x*y).
                if (hx < 0x3fd00000) {	/* x < 1/4 */
                    return one - (x + x * y);
                } else {
                    r = x * y;
                    r += x - half;
                    return half - r;		
                }
            }
            
            if (ix < 0x3ff40000) {	/* 0.84375 <= |x| < 1.25 */
                double s = System.Math.Abs(x) - one;

                double p = pa0 + s * (pa1 + s * (pa2 + s * (pa3 + s * (pa4 + s * (pa5 + s * pa6)))));
                double q = one + s * (qa1 + s * (qa2 + s * (qa3 + s * (qa4 + s * (qa5 + s * qa6)))));
                // 1 - erx is formed first. For negative x the result is 1 + erx + p/q, which is 1
                // - erf(x) for that sign.
                if (hx >= 0) {
                    z  = 1.0 - erx; 
                    return z - p / q;
                }
                z = erx + p / q;
                return 1.0 + z;
            }
            
            if (ix < 0x403c0000) {	/* |x| < 28 */
                x = System.Math.Abs(x);
                double s = one / (x * x);
                double r, q;
                if (ix < 0x4006DB6D) {	/* |x| < 1/.35 ~ 2.857143*/
                    r = ra0 + (s * (ra1 + (s * (ra2 + (s * (ra3 + (s * (ra4 + (s * (ra5 + (s * (ra6 + (s * ra7)))))))))))));
                    q = one + (s * (sa1 + (s * (sa2 + (s * (sa3 + (s * (sa4 + (s * (sa5 + (s * (sa6 + (s * (sa7 + (s * sa8)))))))))))))));
                } else {			/* |x| >= 2.857141 */
                    // For x <= -6, erfc rounds to 2 in double precision, so the tail fit is
                    // skipped.
                    if (hx < 0 && ix >= 0x40180000)
                        return two;
                    r = rb0 + (s * (rb1 + (s * (rb2 + (s * (rb3 + (s * (rb4 + (s * (rb5 + s * rb6))))))))));
                    q = one + (s * (sb1 + (s * (sb2 + (s * (sb3 + (s * (sb4 + (s * (sb5 + (s * (sb6 + (s * sb7)))))))))))));
                }
                z  = ErfUtils.StripLoWord(x);
                // Same split as in erf: the product equals exp(-x*x - 0.5625 + r/q), with less
                // rounding in the x*x term.
                double r2 = System.Math.Exp(-z * z - 0.5625) * System.Math.Exp((z - x) * (z + x) + r / q);
                // Negative x uses erfc(x) = 2 - erfc(-x).
                if (hx > 0)
                    return r2 / x;
                else
                    return two - r2 / x;
            } else {
                // |x| >= 28. tiny*tiny underflows to 0.0 and two - tiny rounds to 2.0, which gives
                // the two limits.
                if (hx > 0)
                    return tiny * tiny;
                else
                    return two - tiny;
            }
        }
    
    
    }
}
