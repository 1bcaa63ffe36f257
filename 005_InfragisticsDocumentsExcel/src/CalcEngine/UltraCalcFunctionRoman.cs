/*
 * Implements ROMAN, which converts a whole number from 0 to 3999 into Roman numeral text. The
 * nested RomanNumeral class holds the number and converts it by greedy subtraction against one of
 * five descending value tables, chosen by a form code from 0 to 4. Each table is a static list
 * built on first use and shared by every instance. Evaluate pops the optional form and then the
 * number, maps a boolean form to 0 or 4, range-checks the number, and returns the text from
 * RomanNumeral.ToString(form).
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#pragma warning disable
	internal class UltraCalcFunctionRoman : BuiltInFunctionBase
	{
		#region RomanNumeral Internal Class

		// Support for the Roman function.
		//
		internal class RomanNumeral
		{
			#region Member Variables

			/// <summary>
			/// Set once by the constructor and always within 0 to 3999; it is read by Number and by
			/// ToString(int).
			/// </summary>
			private int number;

			#endregion //Member Variables

			#region Constructor

			public RomanNumeral(int number)
			{
				// Zero is accepted here and later converts to an empty string; anything outside 0
				// to 3999 throws.
				if (number < 0 || number > 3999)
					throw new ArgumentException("Number must be between 1 and 3999", "number");

				this.number = number;
			}

			#endregion //Constructor

			#region Properties

			public int Number
			{
				get { return number; }
			}

			#endregion //Properties

			#region Private
			#region Classic

			/// <summary>
			/// Cache for ClassicValues; it stays null until the getter first runs and is then
			/// reused by all conversions.
			/// </summary>
			private static List<Tuple<int, string>> classicValues;

			private static List<Tuple<int, string>> ClassicValues
			{
				get
				{
					if (classicValues == null)
					{
						// Thirteen entries: the seven single letters plus the six subtractive
						// pairs, ordered from largest to smallest, which the greedy loop in
						// GetRomanNumeral depends on.
						classicValues = new List<Tuple<int, string>>(13);

						classicValues.Add(Tuple.Create(1000, "M"));
						classicValues.Add(Tuple.Create(900, "CM"));
						classicValues.Add(Tuple.Create(500, "D"));
						classicValues.Add(Tuple.Create(400, "CD"));
						classicValues.Add(Tuple.Create(100, "C"));
						classicValues.Add(Tuple.Create(90, "XC"));
						classicValues.Add(Tuple.Create(50, "L"));
						classicValues.Add(Tuple.Create(40, "XL"));
						classicValues.Add(Tuple.Create(10, "X"));
						classicValues.Add(Tuple.Create(9, "IX"));
						classicValues.Add(Tuple.Create(5, "V"));
						classicValues.Add(Tuple.Create(4, "IV"));
						classicValues.Add(Tuple.Create(1, "I"));
					}

					return classicValues;
				}
			} 
			#endregion //Classic

			#region ConciseValues1

			private static List<Tuple<int, string>> conciseValues1;

			private static List<Tuple<int, string>> ConciseValues1
			{
				get
				{
					if (conciseValues1 == null)
					{
						// The classic table plus four more pairs, 950 LM, 450 LD, 95 VC and 45 VL,
						// still in descending order.
						conciseValues1 = new List<Tuple<int, string>>(17);

						conciseValues1.Add(Tuple.Create(1000, "M"));
						conciseValues1.Add(Tuple.Create(950, "LM"));
						conciseValues1.Add(Tuple.Create(900, "CM"));
						conciseValues1.Add(Tuple.Create(500, "D"));
						conciseValues1.Add(Tuple.Create(450, "LD"));
						conciseValues1.Add(Tuple.Create(400, "CD"));
						conciseValues1.Add(Tuple.Create(100, "C"));
						conciseValues1.Add(Tuple.Create(95, "VC"));
						conciseValues1.Add(Tuple.Create(90, "XC"));
						conciseValues1.Add(Tuple.Create(50, "L"));
						conciseValues1.Add(Tuple.Create(45, "VL"));
						conciseValues1.Add(Tuple.Create(40, "XL"));
						conciseValues1.Add(Tuple.Create(10, "X"));
						conciseValues1.Add(Tuple.Create(9, "IX"));
						conciseValues1.Add(Tuple.Create(5, "V"));
						conciseValues1.Add(Tuple.Create(4, "IV"));
						conciseValues1.Add(Tuple.Create(1, "I"));
					}

					return conciseValues1;
				}
			}

			#endregion //ConciseValues1

			#region ConciseValues2

			private static List<Tuple<int, string>> conciseValues2;

			private static List<Tuple<int, string>> ConciseValues2
			{
				get
				{
					if (conciseValues2 == null)
					{
						// The form 1 table plus 990 XM, 490 XD, 99 IC and 49 IL, each placed
						// according to its value.
						conciseValues2 = new List<Tuple<int, string>>(21);

						conciseValues2.Add(Tuple.Create(1000, "M"));
						conciseValues2.Add(Tuple.Create(990, "XM"));
						conciseValues2.Add(Tuple.Create(950, "LM"));
						conciseValues2.Add(Tuple.Create(900, "CM"));
						conciseValues2.Add(Tuple.Create(500, "D"));
						conciseValues2.Add(Tuple.Create(490, "XD"));
						conciseValues2.Add(Tuple.Create(450, "LD"));
						conciseValues2.Add(Tuple.Create(400, "CD"));
						conciseValues2.Add(Tuple.Create(100, "C"));
						conciseValues2.Add(Tuple.Create(99, "IC"));
						conciseValues2.Add(Tuple.Create(95, "VC"));
						conciseValues2.Add(Tuple.Create(90, "XC"));
						conciseValues2.Add(Tuple.Create(50, "L"));
						conciseValues2.Add(Tuple.Create(49, "IL"));
						conciseValues2.Add(Tuple.Create(45, "VL"));
						conciseValues2.Add(Tuple.Create(40, "XL"));
						conciseValues2.Add(Tuple.Create(10, "X"));
						conciseValues2.Add(Tuple.Create(9, "IX"));
						conciseValues2.Add(Tuple.Create(5, "V"));
						conciseValues2.Add(Tuple.Create(4, "IV"));
						conciseValues2.Add(Tuple.Create(1, "I"));
					}

					return conciseValues2;
				}
			}

			#endregion //ConciseValues2

			#region ConciseValues3

			private static List<Tuple<int, string>> conciseValues3;

			private static List<Tuple<int, string>> ConciseValues3
			{
				get
				{
					if (conciseValues3 == null)
					{
						// The form 2 table plus 995 VM and 495 VD.
						conciseValues3 = new List<Tuple<int, string>>(23);

						conciseValues3.Add(Tuple.Create(1000, "M"));
						conciseValues3.Add(Tuple.Create(995, "VM"));
						conciseValues3.Add(Tuple.Create(990, "XM"));
						conciseValues3.Add(Tuple.Create(950, "LM"));
						conciseValues3.Add(Tuple.Create(900, "CM"));
						conciseValues3.Add(Tuple.Create(500, "D"));
						conciseValues3.Add(Tuple.Create(495, "VD"));
						conciseValues3.Add(Tuple.Create(490, "XD"));
						conciseValues3.Add(Tuple.Create(450, "LD"));
						conciseValues3.Add(Tuple.Create(400, "CD"));
						conciseValues3.Add(Tuple.Create(100, "C"));
						conciseValues3.Add(Tuple.Create(99, "IC"));
						conciseValues3.Add(Tuple.Create(95, "VC"));
						conciseValues3.Add(Tuple.Create(90, "XC"));
						conciseValues3.Add(Tuple.Create(50, "L"));
						conciseValues3.Add(Tuple.Create(49, "IL"));
						conciseValues3.Add(Tuple.Create(45, "VL"));
						conciseValues3.Add(Tuple.Create(40, "XL"));
						conciseValues3.Add(Tuple.Create(10, "X"));
						conciseValues3.Add(Tuple.Create(9, "IX"));
						conciseValues3.Add(Tuple.Create(5, "V"));
						conciseValues3.Add(Tuple.Create(4, "IV"));
						conciseValues3.Add(Tuple.Create(1, "I"));
					}

					return conciseValues3;
				}
			}

			#endregion //ConciseValues3

			#region SimplifiedValues

			private static List<Tuple<int, string>> simplifiedValues;

			private static List<Tuple<int, string>> SimplifiedValues
			{
				get
				{
					if (simplifiedValues == null)
					{
						// The form 3 table plus 999 IM and 499 ID, making this the largest set at
						// 25 entries.
						simplifiedValues = new List<Tuple<int, string>>(25);

						simplifiedValues.Add(Tuple.Create(1000, "M"));
						simplifiedValues.Add(Tuple.Create(999, "IM"));
						simplifiedValues.Add(Tuple.Create(995, "VM"));
						simplifiedValues.Add(Tuple.Create(990, "XM"));
						simplifiedValues.Add(Tuple.Create(950, "LM"));
						simplifiedValues.Add(Tuple.Create(900, "CM"));
						simplifiedValues.Add(Tuple.Create(500, "D"));
						simplifiedValues.Add(Tuple.Create(499, "ID"));
						simplifiedValues.Add(Tuple.Create(495, "VD"));
						simplifiedValues.Add(Tuple.Create(490, "XD"));
						simplifiedValues.Add(Tuple.Create(450, "LD"));
						simplifiedValues.Add(Tuple.Create(400, "CD"));
						simplifiedValues.Add(Tuple.Create(100, "C"));
						simplifiedValues.Add(Tuple.Create(99, "IC"));
						simplifiedValues.Add(Tuple.Create(95, "VC"));
						simplifiedValues.Add(Tuple.Create(90, "XC"));
						simplifiedValues.Add(Tuple.Create(50, "L"));
						simplifiedValues.Add(Tuple.Create(49, "IL"));
						simplifiedValues.Add(Tuple.Create(45, "VL"));
						simplifiedValues.Add(Tuple.Create(40, "XL"));
						simplifiedValues.Add(Tuple.Create(10, "X"));
						simplifiedValues.Add(Tuple.Create(9, "IX"));
						simplifiedValues.Add(Tuple.Create(5, "V"));
						simplifiedValues.Add(Tuple.Create(4, "IV"));
						simplifiedValues.Add(Tuple.Create(1, "I"));
					}

					return simplifiedValues;
				}
			} 
			#endregion //SimplifiedValues
			#endregion //Private

			#region Methods

			public override string ToString()
			{
				// Without a form argument, the classic table is used.
				return ToString(0);
			}

			public string ToString(bool form)
			{
				// True picks form 0 and false picks form 4, the same mapping Evaluate applies to a
				// boolean form argument.
				if (form == true)
					return ToString(0);
				else
					return ToString(4);
			}

			public string ToString(int form)
			{
				// Zero returns empty text at once; the greedy loop would produce nothing for it
				// anyway, because no table value is 0 or below.
				if (this.number == 0)
					return string.Empty;
				else
					return GetRomanNumeral(this.number, form);
			}

			internal static string GetRomanNumeral(int number, int form)
			{
				List<Tuple<int, string>> values;

				// Form 0 is the classic table, forms 1 to 3 add progressively more subtractive
				// pairs, and form 4 uses the largest table.
				switch (form)
				{
					case 0:
						values = ClassicValues;
						break;

					case 1:
						values = ConciseValues1;
						break;

					case 2:
						values = ConciseValues2;
						break;

					case 3:
						values = ConciseValues3;
						break;

					case 4:
						values = SimplifiedValues;
						break;

					// A form outside 0 to 4 throws ArgumentException here; Evaluate passes its
					// form through without a range check.
					default:
						throw new ArgumentException("form");
				}

				StringBuilder builder = new StringBuilder();

				// Each entry is subtracted as often as it fits before the loop moves to the next
				// smaller entry. For example, 1999 in form 0 takes M (999 left), CM (99 left), XC
				// (9 left) and IX, giving MCMXCIX. In form 4 the same number takes M and then IM,
				// giving MIM.
				foreach (var item in values)
				{
					// The while loop lets an entry repeat, so 3000 becomes MMM.
					while (number >= item.Item1)
					{
						number -= item.Item1;
						builder.Append(item.Item2);
					}
				}

				return builder.ToString();
			}

			#endregion //Methods
		}

		#endregion //RomanNumeral Internal Class

		#region Evaluate

		/// <summary>
		/// With two arguments the form is on top of the stack, being the last argument, so it is
		/// popped before the number. With one argument the form defaults to 0.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int form;
			ExcelCalcValue param;

			if (argumentCount == 2)
			{
				ExcelCalcValue formValue = numberStack.Pop();

				if (formValue.IsError)
					return new ExcelCalcValue(formValue.ToErrorValue());

				// we need to support null which for the [form] results in the default
				// of 0
				object formObjValue = formValue.GetResolvedValue();

				// The resolved value is tested for bool first, so TRUE or FALSE chooses a table
				// directly instead of going through ToInt.
				if (formObjValue is bool)
				{
					// true = classic = 0
					// false = simplified = 4
					form = (bool)formObjValue ? 0 : 4;
				}
				else
					form = formValue.ToInt();
			}
			else
				form = 0;

			param = numberStack.Pop();

			if (param.IsError)
				return new ExcelCalcValue(param.ToErrorValue());

			// ToInt converts the number argument. The range check below returns #VALUE! for
			// results outside 0 to 3999, so the RomanNumeral constructor's own exception is never
			// reached from here.
			int number = param.ToInt();

			if (number < 0 || number > 3999)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			RomanNumeral rn = new RomanNumeral(number);

			// For example, ROMAN(499, 4) takes ID directly, while ROMAN(499) in classic form gives
			// CDXCIX.
			return new ExcelCalcValue(rn.ToString(form));
		}

		#endregion //Evaluate

		#region Properties

		public override string Name
		{
			get { return "roman"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// At most two arguments, the number and an optional form; MinArgs allows the number alone.
		/// </summary>
		public override int MaxArgs
		{
			get { return 2; }
		}
		#endregion //Properties

		#region DoesParameterAllowIntermediateResultArray

		/// <summary>
		/// Both the number and the form accept intermediate result arrays, wherever the argument
		/// came from.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

    
	}

	#pragma warning restore


}
