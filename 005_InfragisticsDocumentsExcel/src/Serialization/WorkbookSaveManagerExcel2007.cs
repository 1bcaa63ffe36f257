/*
 * Writes a workbook as an XLSX package. A static hook gives Workbook a save function, which can
 * wrap the output in Office encryption, builds this manager and runs its asynchronous save. Before
 * parts are written, InitializeCellFormats fills shared fill, border, style xf, cell xf and number
 * format tables that later lookups read by index. InitReferences numbers external workbooks after
 * the current one, which is 0. While parts are written, helpers turn cell values and formulas into
 * text, give shared formulas group indexes, and store each distinct image only once in the
 * package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using DI = Infragistics.Documents;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// Holds the state for one save; SaveXLSXFileHelper creates it and disposes it through
	/// Async.Using once the save work completes.
	/// </summary>
	internal class WorkbookSaveManagerExcel2007 : WorkbookSaveManager
	{
		/// <summary>
		/// Maps each non-style cell format to its position in CellXfs; AddFormat fills it.
		/// </summary>
		readonly Dictionary<WorksheetCellFormatData, ushort> _cellFormatXfIds;
		WorkbookSerializationDataExcel2007 _commonData;
		/// <summary>
		/// Maps a workbook reference to its index for formulas; the constructor puts the current
		/// workbook at 0, and InitReferences numbers external ones from 1.
		/// </summary>
		readonly Dictionary<WorkbookReferenceBase, int> _externalReferences;
		/// <summary>
		/// Maps each image already written as a package part, so a repeated image reuses that part.
		/// </summary>
		readonly Dictionary<ExcelImage, Uri> _imagesSavedInPackage;
		/// <summary>
		/// Next index GetSharedGroupIndex hands out; starts at 0.
		/// </summary>
		uint _nextSharedGroupIndex;
		readonly List<SerializationNumberFormatInfo> _numberFormats;
		/// <summary>
		/// Maps each shared formula group key to the index it was given.
		/// </summary>
		readonly Dictionary<object, uint> _sharedGroupIndexes;
		/// <summary>
		/// Stays null until a worksheet has a conditional formatting serializer.
		/// </summary>
		internal Dictionary<Worksheet, ConditionalFormattingSerializer> _cfSerializers;
		internal Dictionary<Worksheet, SparklinesSerializer> _sparklineSerializers;
		/// <summary>
		/// Built on the first call to GetLocalizedDisplayUnitDisplayString and reused after that.
		/// </summary>
		Dictionary<DisplayUnit, string> _localizedDisplayUnits;

		/// <summary>
		/// Registers SaveXLSXFile as the workbook's XLSX save function the first time this type is
		/// used.
		/// </summary>
		static WorkbookSaveManagerExcel2007()
		{
			Workbook._SaveXLSXFunc = SaveXLSXFile;
			// Keeps any package factory that is already set and supplies a default PackageFactory
			// only when none is set.
			WorkbookOptionsBase._CreatePackageFactoryFunc = WorkbookOptionsBase._CreatePackageFactoryFunc
				?? (() => new PackageFactory());
		}

		public WorkbookSaveManagerExcel2007(Workbook workbook, Stream stream, WorkbookSaveOptions saveOptions, DI::OfficeOpenXml.Core.ST_ConformanceClass conformance)
			: base(workbook, Utilities.GetFileName(stream), saveOptions)
		{
			this._cellFormatXfIds = new Dictionary<WorksheetCellFormatData, ushort>();
			this._externalReferences = new Dictionary<WorkbookReferenceBase, int> { { workbook.CurrentWorkbookReference, 0 } };
			this._imagesSavedInPackage = new Dictionary<ExcelImage, Uri>();
			this._numberFormats = new List<SerializationNumberFormatInfo>();
			this._sharedGroupIndexes = new Dictionary<object, uint>();
			// The lists in _commonData start empty; the document manager receives this manager,
			// the resolved package factory, the output stream and the conformance class.
			this._commonData = new WorkbookSerializationDataExcel2007(new DI::Excel.Serialization.Excel2007.XLSX.ObjectModelExcelDocumentManager(this, saveOptions.PackageFactoryResolved, stream, conformance));
		}

		protected override void Dispose(bool disposing)
		{
			// The document manager is disposed only on explicit disposal, before the base class
			// cleans up.
			if (disposing)
				((IDisposable)this.DocumentManager).Dispose();

			base.Dispose(disposing);
		}

		public override ushort GetCellFormatIndex(WorksheetCellFormatData cellFormat)
		{
			ushort index;
			// When the format was never added, index keeps its default, so the result is 0, the
			// first CellXfs entry.
			this._cellFormatXfIds.TryGetValue(cellFormat, out index);
			return index;
		}

		public override ushort GetStyleFormatIndex(WorkbookStyle style)
		{
			ushort index;
			// An unknown style gives 0, which is the normal style's xf because
			// InitializeCellFormats adds that style first.
			this.StyleFormatXfIds.TryGetValue(style, out index);
			return index;
		}

		public override void InitializeCellFormats()
		{
			// These dictionaries give equal fills and borders a single shared index while the
			// tables are built.
			Dictionary<FillInfo, int> sharedFillInfos = new Dictionary<FillInfo, int>();
			Dictionary<BorderInfo, int> sharedBorderInfos = new Dictionary<BorderInfo, int>();

			// Seeds fill index 0 with no pattern and fill index 1 with 12 percent gray before any
			// format can claim those slots.
			AddFill(
				new FillInfo
				{
					PatternFill = new PatternFillInfo
					{
						PatternStyle = FillPatternStyle.None
					}
				},
				sharedFillInfos
			);

			AddFill(
				new FillInfo
				{
					PatternFill = new PatternFillInfo
					{
						PatternStyle = FillPatternStyle.Gray12percent
					}
				},
				sharedFillInfos
			);

			// Border index 0 is the border of an empty style format.
			AddBorder(
				BorderInfo.CreateBorderInfo(this, new WorksheetCellFormatData(null, WorksheetCellFormatType.StyleFormat)),
				sharedBorderInfos
			);

			// add the normal style manually since it needs to be first

			WorkbookStyle normalStyle = this.Workbook.Styles.NormalStyle;
			// Because this call comes first, the normal style gets style xf 0 and the first
			// CellStyles entry.
			this.AddStyle(normalStyle, sharedFillInfos, sharedBorderInfos);
			this.CellStyles.Add(new StyleInfo(this, normalStyle));

			foreach (WorkbookStyle style in this.Workbook.Styles)
			{
				// Binary files may used .Base compatibility removed styles that are 
				// not .Base specific and should be removed when converted to XLSX
				if (style != normalStyle && style.ShouldSaveIn2007)
				{
					this.AddStyle(style, sharedFillInfos, sharedBorderInfos);
					this.CellStyles.Add(new StyleInfo(this, style));
				}
			}

			// add hidden builtin styles (e.g. hlink) used in other styles (e.g. followedhlink and hlink)
			foreach (WorkbookBuiltInStyle builtInStyle in this.Workbook.Styles.GetHiddenBuiltInStyles())
			{
				// Skips the normal style, which is already added.
				if (builtInStyle != normalStyle)
				{
					this.AddStyle(builtInStyle, sharedFillInfos, sharedBorderInfos);
					this.CellStyles.Add(new StyleInfo(this, builtInStyle));
				}
			}

			// add formats

			WorksheetCellFormatCollection cellFormats = this.Workbook.CellFormats;
			// Adding the default element first gives it CellXfs index 0.
			this.AddFormat(cellFormats.DefaultElement, sharedFillInfos, sharedBorderInfos);
			List<WorksheetCellFormatData> sortedCellFormats = cellFormats.Where(x => x != null).ToList();
			// Sorting by CollectionVersion puts the remaining xfs in the order their formats
			// entered the collection.
			sortedCellFormats.Sort((x, y) => x.CollectionVersion.CompareTo(y.CollectionVersion));
			foreach (WorksheetCellFormatData cellFormat in sortedCellFormats)
			{
				if (cellFormat != cellFormats.DefaultElement)
					this.AddFormat(cellFormat, sharedFillInfos, sharedBorderInfos);
			}

			// custom number formats
			if (this.Workbook.HasFormats)
			{
				foreach (int formatIndex in this.Workbook.Formats.GetCustomFormatIndices())
				{
					// Each custom format keeps its workbook format index as its id, so cell xfs
					// that refer to that index through NumFmtId match it.
					this._numberFormats.Add(new SerializationNumberFormatInfo {
						FormatId = (uint)formatIndex,
						FormatCode = this.Workbook.Formats.GetFormatForSave(formatIndex),
					});
				}
			}
		}

		public override void InitReferences()
		{
			base.InitReferences();

			// With two external workbooks, they get indexes 1 and 2, after the current workbook's
			// 0; Dictionary.Add throws on a reference that is already present.
			if (this.Workbook.ExternalWorkbooks != null)
			{
				int index = 1;
				foreach (WorkbookReferenceBase temp in this.Workbook.ExternalWorkbooks.Values)
				{
					this.ExternalReferences.Add(temp, index++);
				}
			}
		}

		protected override bool OnlyAssignShapeIdsToCommentShapes { get { return true; } }

		protected override void PrepareShapeForSerialization(ref WorksheetShape shape)
		{
			// Setting shape to null drops it from what is saved; charts are always kept.
			base.PrepareShapeForSerialization(ref shape);

			if (shape is WorksheetChart)
			{
				return;
			}

			UnknownShape unknownShape = shape as UnknownShape;
			if (unknownShape != null)
			{
				// An unknown shape that has both 2007 shape data and 2007 control data is dropped.
				if (unknownShape.ShapeData2007 != null && unknownShape.ControlData2007 != null)
				{
					shape = null;
					return;
				}

				// An unknown shape with no 2007 graphical object content is also dropped.
				if (unknownShape.Excel2007GraphicalObjectContent == null)
				{
					shape = null;
					return;
				}
			}
		}

		protected override WorkItem SaveCore()
		{
			return this.DocumentManager.Save();
		}

		protected override void InitializeConditionalFormatting(Worksheet worksheet)
		{
			// When Create returns null, no serializer is kept for this worksheet.
			ConditionalFormattingSerializer cfSerializer = ConditionalFormattingSerializer.Create(worksheet);
			if (cfSerializer != null)
			{
				if (this._cfSerializers == null)
				{
					this._cfSerializers = new Dictionary<Worksheet, ConditionalFormattingSerializer>();
				}

				// The worksheet is registered before its dxfs are initialized; registering the
				// same worksheet twice throws.
				this._cfSerializers.Add(worksheet, cfSerializer);

				cfSerializer.InitializeDxfs(this, worksheet.ConditionalFormats);
			}
		}

		protected override void InitializeSparklineGroups(Worksheet worksheet)
		{
			// Only worksheets that have sparkline groups get a serializer.
			if (worksheet.SparklineGroups.Count > 0)
			{
				if (this._sparklineSerializers == null)
				{
					this._sparklineSerializers = new Dictionary<Worksheet, SparklinesSerializer>();
				}

				this._sparklineSerializers.Add(worksheet, new SparklinesSerializer(worksheet));
			}
		}

		/// <summary>
		/// Returns the localized text for a chart axis display unit, or null when the resource has
		/// no usable entry for it.
		/// </summary>
		public string GetLocalizedDisplayUnitDisplayString(DisplayUnit value)
		{
			string localizedString = null;;
			
			if (this._localizedDisplayUnits == null)
			{
				this._localizedDisplayUnits = new Dictionary<DisplayUnit, string>();

				string locStr = Utilities.GetString("LD_Chart_AxisDisplayUnits");
				// The resource is read as comma-separated Key:Text pairs; a pair whose key does
				// not parse case-insensitively as a DisplayUnit name is skipped.
				string[] unitPairsStr = locStr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string unitPairStr in unitPairsStr)
				{
					string[] unitItems = unitPairStr.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
					if (unitItems.Length == 2)
					{
						string key = unitItems[0].Trim();
						string replacement = unitItems[1].Trim();

						DisplayUnit outVal;
						if (Enum.TryParse(key, true, out outVal))
						{
							// When a key appears more than once, the first text wins.
							if (!this._localizedDisplayUnits.TryGetValue(outVal, out localizedString))
								this._localizedDisplayUnits.Add(outVal, replacement);
						}
					}
				}
			}

			if (!this._localizedDisplayUnits.TryGetValue(value, out localizedString))
				return null;
			
			return localizedString;
		}

		/// <summary>
		/// The cell type and v element text of a serializable cell value: a shared string index
		/// (s), a boolean (b, written 1 or 0), an error (e, its text), a number (n, round-trip
		/// invariant text) or other text (str). A null value gives type n and no text, so no v
		/// element is written.
		/// </summary>
		public static void GetCellValueInfo(object value, out DI::OfficeOpenXml.Excel.ST_CellType cellType, out string cellValueString)
		{
			cellType = DI::OfficeOpenXml.Excel.ST_CellType.n;
			cellValueString = null;

			if (value == null)
				return;

			StringElementIndex stringIndex = value as StringElementIndex;
			if (stringIndex != null)
			{
				cellType = DI::OfficeOpenXml.Excel.ST_CellType.s;
				cellValueString = stringIndex.IndexInSharedStringTable.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			else if (value is bool)
			{
				cellType = DI::OfficeOpenXml.Excel.ST_CellType.b;
				cellValueString = (bool)value ? "1" : "0";
			}
			else if (value is ErrorValue)
			{
				cellType = DI::OfficeOpenXml.Excel.ST_CellType.e;
				cellValueString = value.ToString();
			}
			else if (Utilities.IsNumber(value))
			{
				// A decimal 1.5 becomes the double 1.5 and is written as "1.5", whatever the
				// current culture.
				cellValueString = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			}
			else
			{
				cellType = DI::OfficeOpenXml.Excel.ST_CellType.str;
				cellValueString = value.ToString();
			}
		}

		/// <summary>
		/// Returns formula text for XLSX, null for a null formula, or an empty string when
		/// generation does not complete.
		/// </summary>
		public string GetSerializableFormula(Formula formula)
		{
			if (formula == null)
			{
				return null;	// this can be valid behavior
			}

			// Passes the reference-to-index map, so references to other workbooks use the indexes
			// from the constructor and InitReferences.
			GetFormulaStringInfo getFormulaStringInfo = new GetFormulaStringInfo(this.ExternalReferences, true);
			XLSXFormulaStringGenerator formulaGenerator =
				XLSXFormulaStringGenerator.Initialize(formula, getFormulaStringInfo);

            EvaluationResult<string> evalResult = formulaGenerator.Evaluate();
			if (!evalResult.Completed)
			{
				return string.Empty;
			}

			return evalResult.Result;
		}

		/// <summary>
		/// For group keys A, B, A in turn, the results are 0 (first), 1 (first) and then 0 again,
		/// with wasFirst false and a null region.
		/// </summary>
		public uint GetSharedGroupIndex(Worksheet worksheet, Formula formula, out bool wasFirst, out WorksheetRegion sharedGroupRegion)
		{
			sharedGroupRegion = null;
			wasFirst = false;

			object sharedGroupKey = formula.SharedGroupKey;

			uint index;
			if (!this._sharedGroupIndexes.TryGetValue(sharedGroupKey, out index))
			{
				wasFirst = true;
				sharedGroupRegion = worksheet.GetSharedFormulaRegion(formula);
				// Post-increment stores the current counter value and moves the counter on for the
				// next new group.
				this._sharedGroupIndexes[sharedGroupKey] = index = this._nextSharedGroupIndex++;
			}

			return index;
		}

		/// <summary>
		/// Walks the shapes, going into groups, and puts each image's relationship id into
		/// imageRelationshipIds, writing an image part only the first time that image is met in
		/// this save.
		/// </summary>
		public DI::Core.WorkItem SaveAllImages(WorksheetShapeCollection shapes, Dictionary<ExcelImage, string> imageRelationshipIds)
		{
			return Async.ForEach(shapes, shape =>
			{
				WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;
				return DI::Core.Async.If(
					group != null,
					() => SaveAllImages(group.Shapes, imageRelationshipIds),
					() =>
					{
						IWorksheetImage imageShape = shape as IWorksheetImage;
						// Shapes that are not images, or that have no image, add nothing.
						if (imageShape == null)
							return null;

						ExcelImage image = imageShape.Image;
						if (image == null)
							return null;

						Uri imagePartPath;
						string rId = null;

						return
							DI::Core.Async.If(
								_imagesSavedInPackage.TryGetValue(image, out imagePartPath),
								() =>
								{
									// The part already exists, so only a relationship is created,
									// and only when this map has no id for the image yet.
									if (!imageRelationshipIds.TryGetValue(image, out rId))
									{
										rId = this.DocumentManager.CreateInternalRelationship(imagePartPath, DocumentManager.GetImageRelationshipType());
									}

									return null;
								},
								() => this.DocumentManager.CreateImagePart(image, imageShape.PreferredFormat).Then(t =>
								{
									Tuple<Uri, string> result = t.GetResult();
									imagePartPath = result.Item1;
									rId = result.Item2;

									_imagesSavedInPackage.Add(image, imagePartPath);
								})
							)
							.Then(() => imageRelationshipIds[image] = rId);
					}
				);
			});
		}

		private int AddBorder(BorderInfo borderInfo, Dictionary<BorderInfo, int> sharedBorderInfos)
		{
			int borderIndex;

			// A fill or border equal to an existing one reuses its index; otherwise the index is
			// the list count before the append, so an entry added after two others gets index 2.
			if (sharedBorderInfos.TryGetValue(borderInfo, out borderIndex))
				return borderIndex;

			borderIndex = Borders.Count;
			sharedBorderInfos[borderInfo] = borderIndex;
			Borders.Add(borderInfo);
			return borderIndex;
		}

		private int AddFill(FillInfo fillInfo, Dictionary<FillInfo, int> sharedFillInfos)
		{
			int fillIndex;

			if (sharedFillInfos.TryGetValue(fillInfo, out fillIndex))
				return fillIndex;

			fillIndex = Fills.Count;
			sharedFillInfos[fillInfo] = fillIndex;
			Fills.Add(fillInfo);
			return fillIndex;
		}

		private void AddFormat(WorksheetCellFormatData format, Dictionary<FillInfo, int> sharedFillInfos, Dictionary<BorderInfo, int> sharedBorderInfos)
		{
			// AddFont runs before the xf is built, which then reads the font's SaveIndex.
			this.AddFont(format.FontInternal, format);
			
			FormatInfo xf = new FormatInfo
			{
				FillId = (uint)(this.AddFill(FillInfo.CreateFillInfo(this, format), sharedFillInfos)),
				BorderId = (uint)(this.AddBorder(BorderInfo.CreateBorderInfo(this, format), sharedBorderInfos)),
				FormatOptions = format.FormatOptions,
				Alignment = AlignmentInfo.CreateAlignmentInfo(format),
				FontId = (uint)(format.FontInternal.SaveIndex.Value),
				Protection = ProtectionInfo.CreateProtectionInfo(format),
                NumFmtId = (uint)(format.FormatStringIndexResolved),
			};

			// Style formats go to CellStyleXfs; all other formats go to CellXfs and link to their
			// style's xf.
			if (format.Type == WorksheetCellFormatType.StyleFormat)
			{
				this.CellStyleXfs.Add(xf);
			}
			else
			{
				if (format.Style != null)
					xf.CellStyleXfId = (uint)this.GetStyleFormatIndex(format.Style);

                // The current count is the index the xf gets once it is appended on the next line.
                this._cellFormatXfIds.Add(format, (ushort)(this.CellXfs.Count));
				this.CellXfs.Add(xf);
			}
		}

		private void AddStyle(WorkbookStyle style, Dictionary<FillInfo, int> sharedFillInfos, Dictionary<BorderInfo, int> sharedBorderInfos)
		{
			// The style's xf id is taken before AddFormat appends its style format, so the id
			// matches that xf's position.
			this.StyleFormatXfIds.Add(style, (ushort)(this.CellStyleXfs.Count));
			this.AddFormat(style.StyleFormatInternal, sharedFillInfos, sharedBorderInfos);
		}

		internal static DI::Core.WorkItem SaveXLSXFile(Workbook workbook, Stream stream, WorkbookSaveOptions saveOptions)
		{
			// With an open password, the package is written into the stream that Encrypt supplies,
			// unless the options ask to ignore the password.
			if (workbook.HasOpenPassword && (saveOptions == null || !saveOptions.IgnoreOpenPassword))
			{
				return OleDataSpaces.Encrypt(
					stream,
					workbook.Preferred2007EncryptionMode,
					workbook.GetOpenPasswordUnicode(),
					s => SaveXLSXFileHelper(workbook, s, saveOptions)
				);
			}
			else
			{
				return SaveXLSXFileHelper(workbook, stream, saveOptions);
			}
		}

		private static DI::Core.WorkItem SaveXLSXFileHelper(Workbook workbook, Stream stream, WorkbookSaveOptions saveOptions)
		{
			IPackage zipPackage = null;
			return Async.Using(new WorkbookSaveManagerExcel2007(
				workbook, stream, saveOptions, workbook.CurrentFormat == WorkbookFormat.StrictOpenXml
					? DI::OfficeOpenXml.Core.ST_ConformanceClass.strict
					: DI::OfficeOpenXml.Core.ST_ConformanceClass.transitional
			), saveManager =>
			{
				return saveManager.Save().Then(() =>
				{
					zipPackage = saveManager.DocumentManager.ZipPackage;
				});
			})
			.Then(() =>
			{
				// The save result carries no value.
				return null;
			});
		}

		#region properties

		public List<BorderInfo> Borders { get { return this._commonData.Borders; } }

		public List<StyleInfo> CellStyles { get { return this._commonData.CellStyles; } }

		public List<FormatInfo> CellStyleXfs { get { return this._commonData.CellStyleXfs; } }

		public List<FormatInfo> CellXfs { get { return this._commonData.CellXfs; } }

		public ObjectModelExcelDocumentManager DocumentManager { get { return this._commonData.DocumentManager; } }

		public Dictionary<WorkbookReferenceBase, int> ExternalReferences { get { return this._externalReferences; } }

		public List<FillInfo> Fills { get { return this._commonData.Fills; } }

		public List<SerializationNumberFormatInfo> NumberFormats { get { return this._numberFormats; } }

		#endregion properties
	}

	/// <summary>
	/// Holds the lists of the style tables and the document manager; the fields refer to the lists,
	/// so copies of this struct share them.
	/// </summary>
	struct WorkbookSerializationDataExcel2007
	{
		public readonly List<BorderInfo> Borders;
		public readonly List<StyleInfo> CellStyles;
		public readonly List<FormatInfo> CellStyleXfs;
		public readonly List<FormatInfo> CellXfs;
		public readonly ObjectModelExcelDocumentManager DocumentManager;
		public readonly List<FillInfo> Fills;

		public WorkbookSerializationDataExcel2007(ObjectModelExcelDocumentManager documentManager)
		{
			this.Borders = new List<BorderInfo>();
			this.CellStyles = new List<StyleInfo>();
			this.CellStyleXfs = new List<FormatInfo>();
			this.CellXfs = new List<FormatInfo>();
			this.DocumentManager = documentManager;
			this.Fills = new List<FillInfo>();
		}
	}
}
