using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	#region DataValidationRule

	/// <summary>
	/// Base for the rules that restrict what can be entered into cells, with the messages shown
	/// when a cell is selected and when an entry is rejected.
	/// </summary>
	public abstract class DataValidationRule
	{
		private SingleTargetFormula _formula1;
		private SingleTargetFormula _formula2;

		internal DataValidationRule()
		{
			this.ErrorStyle = DataValidationErrorStyle.Stop;
			this.ShowErrorMessageForInvalidValue = true;
			this.ShowInputMessage = true;
			this.AllowNullInternal = true;
		}

		/// <summary>Whether empty cells are valid.</summary>
		internal bool AllowNullInternal { get; set; }

		/// <summary>The description of the message shown when a value is rejected.</summary>
		public string ErrorMessageDescription { get; set; }

		/// <summary>The title of the message shown when a value is rejected.</summary>
		public string ErrorMessageTitle { get; set; }

		/// <summary>What happens when a value is rejected: it is stopped, or the user is warned or informed.</summary>
		public DataValidationErrorStyle ErrorStyle { get; set; }

		/// <summary>The input method mode set when a cell of the rule is selected.</summary>
		public DataValidationImeMode ImeMode { get; set; }

		/// <summary>The description of the message shown when a cell of the rule is selected.</summary>
		public string InputMessageDescription { get; set; }

		/// <summary>The title of the message shown when a cell of the rule is selected.</summary>
		public string InputMessageTitle { get; set; }

		/// <summary>Whether the message is shown when a value is rejected.</summary>
		public bool ShowErrorMessageForInvalidValue { get; set; }

		/// <summary>Whether the message is shown when a cell of the rule is selected.</summary>
		public bool ShowInputMessage { get; set; }

		/// <summary>The kind of formula the rule's formulas are.</summary>
		internal virtual FormulaType FormulaType
		{
			get { return FormulaType.NonListDataValidationFormula; }
		}

		/// <summary>The operator of the rule in the file formats.</summary>
		internal virtual DataValidationOperatorType OperatorType
		{
			get { return DataValidationOperatorType.Between; }
		}

		/// <summary>The kind of rule in the file formats.</summary>
		internal abstract DataValidationType ValidationType { get; }

		/// <summary>
		/// The first formula of the rule, or null. The address of the cell the formula is written
		/// for is not used: the formula is kept as it was set.
		/// </summary>
		internal Formula GetFormula1(string address)
		{
			return this._formula1;
		}

		/// <summary>The second formula of the rule, or null.</summary>
		internal Formula GetFormula2(string address)
		{
			return this._formula2;
		}

		/// <summary>Sets the first formula, written for the cell at <paramref name="address"/>.</summary>
		internal void SetFormula1(SingleTargetFormula formula, string address)
		{
			this._formula1 = formula;
		}

		/// <summary>Sets the second formula, written for the cell at <paramref name="address"/>.</summary>
		internal void SetFormula2(SingleTargetFormula formula, string address)
		{
			this._formula2 = formula;
		}
	}

	#endregion // DataValidationRule

	#region AnyValueDataValidationRule

	/// <summary>
	/// A rule that accepts any value; it only shows its input message.
	/// </summary>
	public class AnyValueDataValidationRule : DataValidationRule
	{
		internal override DataValidationType ValidationType
		{
			get { return DataValidationType.AnyValue; }
		}
	}

	#endregion // AnyValueDataValidationRule

	#region CustomDataValidationRule

	/// <summary>
	/// A rule that accepts a value when its formula gives TRUE.
	/// </summary>
	public class CustomDataValidationRule : DataValidationRule
	{
		internal override DataValidationType ValidationType
		{
			get { return DataValidationType.Formula; }
		}
	}

	#endregion // CustomDataValidationRule

	#region ListDataValidationRule

	/// <summary>
	/// A rule that accepts only the values of a list or of a region.
	/// </summary>
	public class ListDataValidationRule : DataValidationRule
	{
		/// <summary>Creates the rule; cells show a drop-down of the values.</summary>
		public ListDataValidationRule()
		{
			this.ShowDropdown = true;
		}

		/// <summary>Whether the cells show a drop-down of the accepted values.</summary>
		public bool ShowDropdown { get; set; }

		internal override FormulaType FormulaType
		{
			get { return FormulaType.ListDataValidationFormula; }
		}

		internal override DataValidationType ValidationType
		{
			get { return DataValidationType.List; }
		}
	}

	#endregion // ListDataValidationRule

	#region ValueConstraintDataValidationRule

	/// <summary>
	/// Base for the rules that compare the value (a whole number, decimal, date, time or text
	/// length) with one or two limits.
	/// </summary>
	public abstract class ValueConstraintDataValidationRule : DataValidationRule
	{
		internal ValueConstraintDataValidationRule(DataValidationCriteria validationCriteria)
		{
			this.ValidationCriteria = validationCriteria;
		}

		/// <summary>What of the value is compared.</summary>
		public DataValidationCriteria ValidationCriteria { get; set; }

		internal override DataValidationType ValidationType
		{
			get { return (DataValidationType)this.ValidationCriteria; }
		}
	}

	#endregion // ValueConstraintDataValidationRule

	#region OneConstraintDataValidationRule

	/// <summary>
	/// A rule that compares the value with one limit.
	/// </summary>
	public class OneConstraintDataValidationRule : ValueConstraintDataValidationRule
	{
		/// <summary>Creates the rule with its operator and criteria.</summary>
		public OneConstraintDataValidationRule(OneConstraintDataValidationOperator validationOperator, DataValidationCriteria validationCriteria)
			: base(validationCriteria)
		{
			this.ValidationOperator = validationOperator;
		}

		/// <summary>How the value is compared with the limit.</summary>
		public OneConstraintDataValidationOperator ValidationOperator { get; set; }

		internal override DataValidationOperatorType OperatorType
		{
			get { return (DataValidationOperatorType)this.ValidationOperator; }
		}
	}

	#endregion // OneConstraintDataValidationRule

	#region TwoConstraintDataValidationRule

	/// <summary>
	/// A rule that checks whether the value is between two limits.
	/// </summary>
	public class TwoConstraintDataValidationRule : ValueConstraintDataValidationRule
	{
		/// <summary>Creates the rule with its operator and criteria.</summary>
		public TwoConstraintDataValidationRule(TwoConstraintDataValidationOperator validationOperator, DataValidationCriteria validationCriteria)
			: base(validationCriteria)
		{
			this.ValidationOperator = validationOperator;
		}

		/// <summary>Whether the value must be between the limits or outside them.</summary>
		public TwoConstraintDataValidationOperator ValidationOperator { get; set; }

		internal override DataValidationOperatorType OperatorType
		{
			get { return (DataValidationOperatorType)this.ValidationOperator; }
		}
	}

	#endregion // TwoConstraintDataValidationRule

	#region Operators

	/// <summary>
	/// The comparisons of a one-limit rule; the values are those the file formats store.
	/// </summary>
	public enum OneConstraintDataValidationOperator
	{
		EqualTo = 2,
		NotEqualTo = 3,
		GreaterThan = 4,
		LessThan = 5,
		GreaterThanOrEqualTo = 6,
		LessThanOrEqualTo = 7,
	}

	/// <summary>
	/// The comparisons of a two-limit rule; the values are those the file formats store.
	/// </summary>
	public enum TwoConstraintDataValidationOperator
	{
		Between = 0,
		NotBetween = 1,
	}

	#endregion // Operators

	#region DataValidationRuleCollection

	/// <summary>
	/// The data validation rules of a worksheet, each with the cells it applies to.
	/// </summary>
	public class DataValidationRuleCollection : IEnumerable<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>>
	{
		private readonly Worksheet _worksheet;
		private readonly List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> _rules = new List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>>();

		internal DataValidationRuleCollection(Worksheet worksheet)
		{
			this._worksheet = worksheet;
		}

		/// <summary>
		/// Applies <paramref name="rule"/> to the cells of <paramref name="references"/>; those cells
		/// are taken out of any other rule first.
		/// </summary>
		public void Add(DataValidationRule rule, WorksheetReferenceCollection references)
		{
			if (rule == null)
				throw new ArgumentNullException("rule");

			if (references == null)
				throw new ArgumentNullException("references");

			if (references.Worksheet != this._worksheet)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_ReferencesFromOtherWorksheet"), "references");

			foreach (KeyValuePair<DataValidationRule, WorksheetReferenceCollection> pair in this._rules)
			{
				foreach (WorksheetRegionAddress region in references.Regions)
					pair.Value.Remove(region);
			}

			this._rules.RemoveAll(pair => pair.Value.Regions.Count == 0);
			this.AddInternal(rule, references);
		}

		/// <summary>Applies <paramref name="rule"/> to the cells of <paramref name="region"/>.</summary>
		public void Add(DataValidationRule rule, WorksheetRegion region)
		{
			this.Add(rule, new WorksheetReferenceCollection(region));
		}

		/// <summary>Adds a rule as loaded from a file, without checks.</summary>
		internal void AddInternal(DataValidationRule rule, WorksheetReferenceCollection references)
		{
			this._rules.Add(new KeyValuePair<DataValidationRule, WorksheetReferenceCollection>(rule, references));
		}

		/// <summary>Removes all rules.</summary>
		public void Clear()
		{
			this._rules.Clear();
		}

		/// <summary>The rule that applies to <paramref name="cell"/>, or null.</summary>
		public DataValidationRule FindRule(WorksheetCell cell)
		{
			foreach (KeyValuePair<DataValidationRule, WorksheetReferenceCollection> pair in this._rules)
			{
				if (pair.Value.Contains(cell))
					return pair.Key;
			}

			return null;
		}

		/// <summary>Removes <paramref name="rule"/>; returns whether it was in the collection.</summary>
		public bool Remove(DataValidationRule rule)
		{
			return this._rules.RemoveAll(pair => pair.Key == rule) > 0;
		}

		/// <summary>The number of rules.</summary>
		public int Count
		{
			get { return this._rules.Count; }
		}

		/// <inheritdoc />
		public IEnumerator<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> GetEnumerator()
		{
			return this._rules.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	#endregion // DataValidationRuleCollection
}
