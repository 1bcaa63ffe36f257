using System.Linq; 
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine; 

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'sumproduct' 
	/// </summary> 
	internal class UltraCalcFunctionSumproduct : BuiltInFunctionBase
	{ 

		#region Base Class Overrides 

		#region Evaluate 
 
		/// <summary>
		/// Every argument must have the shape of the first; non-numeric cells count as zero.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount) 
		{ 
			// Pop all the values, and if one is an error, return it. Calculate the sum of all products. 
			double[][,] matrices = new double[argumentCount][,];

			int rowCount = 0;
			int columnCount = 0; 
			int i = 0;

			// An early return leaves arguments on the stack, so the finally block pops the rest to
			// keep the stack balanced.
			try 
			{ 
				for (; i < argumentCount; i++) 
				{ 
					ExcelCalcValue argument = numberStack.Pop(); 

					if (argument.IsError) 
						return argument; 

					ExcelCalcErrorValue error;
					double[,] matrix = MatrixUtilities.ConvertArrayToMatrix(argument.ToArrayProxy(), NonNumericElementBehavior.TreatAsZero, out error);

					if (error != null)
						return new ExcelCalcValue(error);

					if (i == 0) 
					{ 
						// Cache row and column count from the first matrix 
						rowCount = matrix.GetLength(0); 
						columnCount = matrix.GetLength(1); 
					} 
					else if (rowCount != matrix.GetLength(0) || columnCount != matrix.GetLength(1)) 
					{ 
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value)); 
					} 

					matrices[i] = matrix; 
				} 
			} 
			finally 
			{ 
				// Pop all the remaining arguments that have not yet been retrieved. 
				for (i++; i < argumentCount; i++) 
					numberStack.Pop(); 
			} 

			// Each cell position gives a product across all arguments; for {1,2} and {3,4} that is
			// 1*3 + 2*4 = 11.
			double returnValue = 0; 

			// Calculate the products of all values. 
			for (int rowNumber = 0; rowNumber < rowCount; rowNumber++) 
			{ 
				for (int columnNumber = 0; columnNumber < columnCount; columnNumber++) 
				{ 
					double product1 = 1; 

					// Multiply each element. 
					for (int argumentNumber = 0; argumentNumber < argumentCount; argumentNumber++) 
						product1 *= matrices[argumentNumber][rowNumber, columnNumber]; 

					// Add to the return value. 
					returnValue += product1; 
				} 
			} 

			return new ExcelCalcValue(returnValue); 
		} 
 
		#endregion //Evaluate

		#region DoesParameterAllowIntermediateResultArray

		/// <summary>
		/// Every parameter may be an array that is worked out within the formula.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion // DoesParameterAllowIntermediateResultArray

		#region Name
 
		public override string Name
		{ 
			get { return "sumproduct"; }
		}

		#endregion //Name 

		#region MinArgs 
 
		public override int MinArgs
		{ 
			get { return 1; }
		}

		#endregion //MinArgs 
 
		#region MaxArgs 
 
		public override int MaxArgs
		{ 
			get { return int.MaxValue; }
		}

		#endregion //MaxArgs 

		#endregion //Base Class Overrides 
	}

}
