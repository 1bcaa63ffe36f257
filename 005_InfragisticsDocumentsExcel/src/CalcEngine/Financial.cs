using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The annuity formulas behind PMT, FV, IPMT, PPMT and NPER. Payments made at the beginning of
	/// each period (<see cref="DueDate.BegOfPeriod"/>) earn one period more of interest.
	/// </summary>
	internal static class Financial
	{
		/// <summary>The payment of each period.</summary>
		public static double Pmt(double rate, double periods, double presentValue, double futureValue, DueDate due)
		{
			if (periods == 0)
				throw new ArgumentException("periods");

			if (rate == 0)
				return -(presentValue + futureValue) / periods;

			double growth = Math.Pow(1 + rate, periods);
			double type = due == DueDate.BegOfPeriod ? 1 : 0;
			return -(futureValue + presentValue * growth) * rate / ((1 + rate * type) * (growth - 1));
		}

		/// <summary>The value after <paramref name="periods"/> periods.</summary>
		public static double FV(double rate, double periods, double payment, double presentValue, DueDate due)
		{
			if (rate == 0)
				return -(presentValue + payment * periods);

			double growth = Math.Pow(1 + rate, periods);
			double type = due == DueDate.BegOfPeriod ? 1 : 0;
			return -(presentValue * growth + payment * (1 + rate * type) * (growth - 1) / rate);
		}

		/// <summary>The interest part of the payment of period <paramref name="period"/>.</summary>
		public static double IPmt(double rate, double period, double periods, double presentValue, double futureValue, DueDate due)
		{
			if (period < 1 || period > periods)
				throw new ArgumentException("period");

			// A payment at the beginning of the first period pays no interest.
			if (due == DueDate.BegOfPeriod && period == 1)
				return 0;

			double payment = Pmt(rate, periods, presentValue, futureValue, due);
			double balance = FV(rate, period - 1, payment, presentValue, due);
			double interest = balance * rate;

			if (due == DueDate.BegOfPeriod)
				interest /= 1 + rate;

			return interest;
		}

		/// <summary>The principal part of the payment of period <paramref name="period"/>.</summary>
		public static double PPmt(double rate, double period, double periods, double presentValue, double futureValue, DueDate due)
		{
			return Pmt(rate, periods, presentValue, futureValue, due) - IPmt(rate, period, periods, presentValue, futureValue, due);
		}

		/// <summary>The number of periods needed to go from the present to the future value.</summary>
		public static double NPer(double rate, double payment, double presentValue, double futureValue, DueDate due)
		{
			if (rate == 0)
			{
				if (payment == 0)
					throw new ArgumentException("payment");

				return -(presentValue + futureValue) / payment;
			}

			double type = due == DueDate.BegOfPeriod ? 1 : 0;
			double z = payment * (1 + rate * type) / rate;
			double ratio = (z - futureValue) / (presentValue + z);

			if (ratio <= 0)
				throw new ArgumentException("rate");

			return Math.Log(ratio) / Math.Log(1 + rate);
		}
	}
}
