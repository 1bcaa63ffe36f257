/*
 * Provides named, shared PageSize instances and maps in both directions between a name and a size.
 * The static constructor fills two dictionaries: one keyed by name, and one keyed by each size's
 * ToString text. GetPageSize looks up by exact, case-sensitive name. GetName works only for sizes
 * whose string form equals that of a registered size. Both lookups return null for null or unknown
 * input, rather than throwing.
 */
namespace Infragistics.Documents.Reports.Report {
	using System.Collections.Generic;
	
	
	public static class PageSizes {
		/// <summary>
		/// The capacity of 25 only presizes the dictionary; eleven sizes are registered.
		/// </summary>
		private static Dictionary<string, PageSize> _pageSizes = new Dictionary<string, PageSize>(25);
		private static Dictionary<string, string> _names = new Dictionary<string, string>(25);
		private static PageSize _pageSizeLetter = new PageSize(612.0f, 792.0f);
		/// <summary>
		/// The product evaluates to 1008, giving a 612 by 1008 size.
		/// </summary>
		private static PageSize _pageSizeLegal = new PageSize(612.0f, 1.0f * 8.0f * 126.0f);
		private static PageSize _pageSizeTabloid = new PageSize(792.0f, 1224.0f);
		private static PageSize _pageSizeLedger = new PageSize(1224.0f, 792.0f);
		private static PageSize _pageSizeStatement = new PageSize(396.0f, 612.0f);
		private static PageSize _pageSizeExecutive = new PageSize(540.0f, 720.0f);
		private static PageSize _pageSizeFolio = new PageSize(612.0f, 936.0f);
		private static PageSize _pageSizeQuarto = new PageSize(610.0f, 780.0f);
		private static PageSize _pageSizeA5 = new PageSize(420.0f, 595.0f);
		private static PageSize _pageSizeA4 = new PageSize(595.0f, 842.0f);
		private static PageSize _pageSizeA3 = new PageSize(842.0f, 1190.0f);

		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so two sizes with the same ToString text would
		/// make this type fail to initialize.
		/// </summary>
		static PageSizes() {
			_pageSizes.Add("Letter", _pageSizeLetter);
			_pageSizes.Add("Legal", _pageSizeLegal);
			_pageSizes.Add("Tabloid", _pageSizeTabloid);
			_pageSizes.Add("Ledger", _pageSizeLedger);
			_pageSizes.Add("Statement", _pageSizeStatement);
			_pageSizes.Add("Executive", _pageSizeExecutive);
			_pageSizes.Add("Folio", _pageSizeFolio);
			_pageSizes.Add("Quarto", _pageSizeQuarto);
			_pageSizes.Add("A5", _pageSizeA5);
			_pageSizes.Add("A4", _pageSizeA4);
			_pageSizes.Add("A3", _pageSizeA3);
			// The reverse map is keyed by text rather than by reference, so a separately
			// constructed PageSize can still resolve to a name.
			_names.Add(_pageSizeLetter.ToString(), "Letter");
			_names.Add(_pageSizeLegal.ToString(), "Legal");
			_names.Add(_pageSizeTabloid.ToString(), "Tabloid");
			_names.Add(_pageSizeLedger.ToString(), "Ledger");
			_names.Add(_pageSizeStatement.ToString(), "Statement");
			_names.Add(_pageSizeExecutive.ToString(), "Executive");
			_names.Add(_pageSizeFolio.ToString(), "Folio");
			_names.Add(_pageSizeQuarto.ToString(), "Quarto");
			_names.Add(_pageSizeA5.ToString(), "A5");
			_names.Add(_pageSizeA4.ToString(), "A4");
			_names.Add(_pageSizeA3.ToString(), "A3");
		}


		public static string GetName(PageSize pageSize) {
			if (pageSize == null) {
				return null;
			}
			// The size is converted to the same text form used when the reverse map was built.
			string text = pageSize.ToString();
			if (_names.ContainsKey(text)) {
				return _names[text];
			}
			return null;
		}

		public static PageSize GetPageSize(string name) {
			if (name == null) {
				return null;
			}
			if (_pageSizes.ContainsKey(name)) {
				return _pageSizes[name];
			}
			return null;
		}

		/// <summary>
		/// Each property returns the same shared instance on every call, the one also registered in
		/// the lookup tables.
		/// </summary>
		public static PageSize A3 {
			get { 
				return _pageSizeA3;
			}
		}

		public static PageSize A4 {
			get { 
				return _pageSizeA4;
			}
		}

		public static PageSize A5 {
			get { 
				return _pageSizeA5;
			}
		}

		public static PageSize Executive {
			get { 
				return _pageSizeExecutive;
			}
		}

		public static PageSize Folio {
			get { 
				return _pageSizeFolio;
			}
		}

		public static PageSize Ledger {
			get { 
				return _pageSizeLedger;
			}
		}

		public static PageSize Legal {
			get { 
				return _pageSizeLegal;
			}
		}

		public static PageSize Letter {
			get { 
				return _pageSizeLetter;
			}
		}

		public static PageSize Quarto {
			get { 
				return _pageSizeQuarto;
			}
		}

		public static PageSize Statement {
			get { 
				return _pageSizeStatement;
			}
		}

		public static PageSize Tabloid {
			get { 
				return _pageSizeTabloid;
			}
		}
	}
}
