/*
 * Holds a product query result for Excel, with row, column and statistics key groups built from
 * field headers, and writes chosen cells to a workbook through an export service. The public
 * constructor builds the root result, and Transform makes views that share its rows, headers and
 * statistics but lay the key groups out another way. A view reads data through ordinalAccessor,
 * which maps a row group and a column group back to the root's row and column indexes. Export
 * picks the selected or windowed groups and turns each cell into a value with a transformer. It
 * then sends the cells in batches, with optional summary statistics, and merges the batch results.
 */
namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
	using Common;
	using Common.Models.OfficeDocument;
	using Common.Models.ProductQuery.Results;
	using Excel.Models.OfficeDocument;
	using Services.Common.Client.DataContract;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// The collection of rows to be displayed in a product query result.
	/// </summary>
	public class ExcelProductQueryResults : ProductQueryResults, IExcelProductQueryResults
	{
		/// <summary>
		/// Used to skip the first entry of each summary statistics array when reading by a group's
		/// OriginalIndex. It is also the one-cell gap left between the data block and the exported
		/// statistics block.
		/// </summary>
		public static readonly int STATISTICS_OFFSET = 1;
		public static readonly int ENTITY_ID_INDEX = 1;

		/// <summary>
		/// A read-only window over part of a key group collection, used by Export when nothing is
		/// selected. Only Count and the indexer work, and these are the only members Export uses;
		/// every other member throws NotSupportedException.
		/// </summary>
		private class KeyGroupCollectionView : IList<KeyGroup>
		{
			private readonly IKeyGroupCollection collection;
			private readonly int startIndex;
			private readonly int count;

			public KeyGroupCollectionView(IKeyGroupCollection collection, int startIndex, int count)
			{
				this.collection = collection;
				this.startIndex = startIndex;
				// Clamps the window to the end of the collection: with 50 groups, start 40 and
				// count 20, the window holds 10.
				this.count = Math.Min(count, this.collection.Count - startIndex);
			}

			#region IList<KeyGroup> Members

			public int IndexOf(KeyGroup item)
			{
				throw new NotSupportedException();
			}

			public void Insert(int index, KeyGroup item)
			{
				throw new NotSupportedException();
			}

			public void RemoveAt(int index)
			{
				throw new NotSupportedException();
			}

			public KeyGroup this[int index]
			{
				get
				{
					// Bounds are checked against the window, not the underlying collection, so
					// index 0 maps to startIndex.
					if (index < 0 || index >= this.count)
						throw new IndexOutOfRangeException();
					return this.collection[this.startIndex + index];
				}
				set
				{
					throw new NotSupportedException();
				}
			}

			#endregion

			#region ICollection<KeyGroup> Members

			public void Add(KeyGroup item)
			{
				throw new NotSupportedException();
			}

			public void Clear()
			{
				throw new NotSupportedException();
			}

			public bool Contains(KeyGroup item)
			{
				throw new NotSupportedException();
			}

			public void CopyTo(KeyGroup[] array, int arrayIndex)
			{
				throw new NotSupportedException();
			}

			public int Count
			{
				get { return this.count; }
			}

			public bool IsReadOnly
			{
				get { return true; }
			}

			public bool Remove(KeyGroup item)
			{
				throw new NotSupportedException();
			}

			#endregion

			#region IEnumerable<KeyGroup> Members

			public IEnumerator<KeyGroup> GetEnumerator()
			{
				throw new NotSupportedException();
			}

			#endregion

			#region IEnumerable Members

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				throw new NotSupportedException();
			}

			#endregion
		}

		/// <summary>
		/// The OfficeDocumentExportService used to export information to Excel.
		/// </summary>
		private IOfficeDocumentExportService remoteExportService;
		/// <summary>
		/// The column groups that the Row and Column transforms use in place of all columns.
		/// </summary>
		private KeyGroupCollection visibleColumnKeyGroups;

		public ExcelProductQueryResults(
			ConversionInformation conversionInformation,
			Common.Proxies.ProductQueryOperationRequest request,
			FieldInformation[] headers,
			int rowCount,
			IOfficeDocumentExportService exportService,
			object[][] summaryStatistics,
			IDictionary<string, ICollection<string>> extensionProperties)
		{
			this.remoteExportService = exportService;

			// Marks this instance as the root, so later transforms are always built from it and
			// not from a view.
			this.Origin = this;
			this.Request = request;
			this.Headers = headers;
			this.ExtensionProperties = extensionProperties;
			this.nullValue = conversionInformation.NullValue;
			this.KeyPerspective = request.perspective;
			this.SummaryStatistics = summaryStatistics;
			// Only the outer array is allocated here, with one null slot per row; no row data is
			// filled in.
			this.rows = new object[rowCount][];

			//ordering is important, set the groups on the base class before using them
			this.InternalRowKeyGroups = new ExportableKeyGroupCollection(this, ProductQueryResults.primaryKey);
			this.InternalRowKeyStatisticsGroups = new ExportableKeyGroupCollection(this, ProductQueryResults.primaryKey);

			// Max throws on an empty header array, so at least one header is required. If the
			// headers carry at most two keys, the candidate display key indexes are 0, 1 and 2,
			// with the primary key indexes removed.
			FieldInformationAdapter[] adaptedHeaders = headers.Select(f => new FieldInformationAdapter(f)).ToArray();
			int maxHeadKeys = adaptedHeaders.Max(f => f.Keys.Length);
			int[] displayKeys = Enumerable.Range(0, maxHeadKeys + 1).Except(ProductQueryResults.primaryKey).ToArray();

			// A requested field counts here only when no report lists a field with the same
			// Primary. With no reports, All is true, so every requested field qualifies.
			FieldKey[] visibleFields = request.fields.Where(field =>
							request.reports.All(report => !report.fields.Any(f => f.Primary.Equals(field.Primary)))
			).ToArray();

			this.InternalColumnKeyGroups = new ExportableKeyGroupCollection(this, displayKeys);
			this.visibleColumnKeyGroups = new ExportableKeyGroupCollection(this, displayKeys);

			KeyGroupCollection invisibleColumns = new ExportableKeyGroupCollection(this, new int[] { });
			// Makes one column group per header, passing the header's position as its index and
			// copying its number format, field identifier and alignment.
			foreach (KeyGroup columnKeyGroup in adaptedHeaders.Select((f, i) => new KeyGroup(this.InternalColumnKeyGroups, i, f.Keys, f.Caption, f.DataType)
			{
				NumberFormat = f.NumberFormat,
				FieldIdentifier = f.FieldIdentifier,
				HorizontalAlignment = f.HorizontalAlignment,
			}))
			{
				this.ColumnKeyGroups.Add(columnKeyGroup);

				// Every column joins ColumnKeyGroups. The visible subset takes columns whose field
				// is not in visibleFields, and also any later column for a field already placed in
				// invisibleColumns. So only the first column of each visibleFields field stays out
				// of the visible subset.
				if (!visibleFields.Any(x => x.Primary.Equals(columnKeyGroup.FieldIdentifier))
					|| invisibleColumns.Any(y => y.FieldIdentifier.Equals(columnKeyGroup.FieldIdentifier)))
					this.visibleColumnKeyGroups.Add(columnKeyGroup);
				else
					invisibleColumns.Add(columnKeyGroup);
			}

			// In the root, a cell is found by the row group's and column group's original
			// positions, in that order.
			this.ordinalAccessor = (rowKeyGroup, colKeyGroup) => new KeyValuePair<int, int>(rowKeyGroup.OriginalIndex, colKeyGroup.OriginalIndex);
		}

		/// <summary>
		/// Builds a view that shares the origin's rows, headers, extension properties and
		/// statistics, and picks the orientation by comparing the key arrays. If no branch matches,
		/// the orientation, key groups and accessor are left unset by this constructor.
		/// </summary>
		private ExcelProductQueryResults(ExcelProductQueryResults originResults, int[] columnKeys, int[] rowKeys)
		{
			this.remoteExportService = originResults.remoteExportService;

			this.Origin = originResults;
			this.Request = originResults.Request;
			this.rows = originResults.rows;
			this.Headers = originResults.Headers;
			this.ExtensionProperties = originResults.ExtensionProperties;
			this.KeyPerspective = originResults.KeyPerspective;
			this.SummaryStatistics = originResults.SummaryStatistics;

			//Determine what orientation we are
			if (ProductQueryResults.fieldKey.SequenceEqual(columnKeys) || ProductQueryResults.fieldKey.SequenceEqual(rowKeys))
			{
				this.Orientation = OrientationTypes.Split;
				this.InitializeSplitOrientation(originResults, columnKeys, rowKeys);
			}
			else if (columnKeys.SequenceEqual(this.Origin.RowKeyGroups.KeyIndexes) && rowKeys.SequenceEqual(this.Origin.ColumnKeyGroups.KeyIndexes))
			{
				// The origin's rows become columns and its visible columns become rows. The
				// accessor swaps the pair back, so lookups still use the origin row first.
				this.Orientation = OrientationTypes.Row;
				this.InternalColumnKeyGroups = new ExportableKeyGroupCollection(this, ((ExcelProductQueryResults)Origin).InternalRowKeyGroups);
				this.InternalRowKeyGroups = new ExportableKeyGroupCollection(this, ((ExcelProductQueryResults)Origin).visibleColumnKeyGroups);
				this.InternalRowKeyStatisticsGroups = new ExportableKeyGroupCollection(this, ((ExcelProductQueryResults)Origin).InternalRowKeyStatisticsGroups);

				this.ordinalAccessor = (rowKeyGroup, colKeyGroup) => new KeyValuePair<int, int>(colKeyGroup.OriginalIndex, rowKeyGroup.OriginalIndex);
			}
			else if (rowKeys.SequenceEqual(this.Origin.RowKeyGroups.KeyIndexes) && columnKeys.SequenceEqual(this.Origin.ColumnKeyGroups.KeyIndexes))
			{
				// Keeps the origin layout but limits the columns to the visible subset.
				this.Orientation = OrientationTypes.Column;
				this.InternalRowKeyGroups = new ExportableKeyGroupCollection(this, ((ExcelProductQueryResults)Origin).InternalRowKeyGroups);
				this.InternalColumnKeyGroups = new ExportableKeyGroupCollection(this, ((ExcelProductQueryResults)Origin).visibleColumnKeyGroups);
				this.InternalRowKeyStatisticsGroups = new ExportableKeyGroupCollection(this, ((ExcelProductQueryResults)Origin).InternalRowKeyStatisticsGroups);

				this.ordinalAccessor = (rowKeyGroup, colKeyGroup) => new KeyValuePair<int, int>(rowKeyGroup.OriginalIndex, colKeyGroup.OriginalIndex);
			}
		}

		/// <summary>
		/// Builds split groups: one side holds a group per distinct first key of the origin
		/// columns, and the other side crosses each origin row's first key with each distinct tail
		/// of column keys. With 3 origin rows and 2 distinct tails, the combined side gets 6
		/// groups, indexed 0 to 5 in row order.
		/// </summary>
		private void InitializeSplitOrientation(ProductQueryResults originResults, int[] columnKeys, int[] rowKeys)
		{
			KeyGroupCollection distinctFieldKeyGroupsCollection;
			KeyGroupCollection combinedKeyGroupsCollection;

			//The first key cannot be grouped, since in a split orientation, the first key determines what each row display.
			if (ProductQueryResults.fieldKey.SequenceEqual(columnKeys))
			{
				// When the column keys are the field key, the columns hold the combined groups and
				// the rows hold the distinct field groups; otherwise the roles swap.
				this.InternalColumnKeyGroups = combinedKeyGroupsCollection = new ExportableKeyGroupCollection(this, columnKeys);
				this.InternalRowKeyGroups = distinctFieldKeyGroupsCollection = new ExportableKeyGroupCollection(this, rowKeys);
			}
			else
			{
				this.InternalColumnKeyGroups = distinctFieldKeyGroupsCollection = new ExportableKeyGroupCollection(this, columnKeys);
				this.InternalRowKeyGroups = combinedKeyGroupsCollection = new ExportableKeyGroupCollection(this, rowKeys);
			}

			// Columns with a null first key are skipped, and the Select index counts only the
			// columns that remain. The query is deferred until it is handed to Add at the end of
			// the method.
			var distinctGroups = originResults.ColumnKeyGroups.Where(x => x.Keys.First() != null).Select(
				(kg, i) => new KeyGroup(distinctFieldKeyGroupsCollection, i, kg.Keys.First(), kg.Caption, null)
				{
					NumberFormat = kg.NumberFormat,
					HorizontalAlignment = kg.HorizontalAlignment,
					Selected = kg.Selected,
					FieldIdentifier = kg.FieldIdentifier
				}).Distinct(new KeyGroupEqualityComparer());

			// Pairs each origin column's keys after the first with the column, then removes
			// duplicate tails. First throws on a column with a single key, so each column needs at
			// least two keys. A null first tail key is kept, because it is not a string; only
			// empty-string keys are dropped.
			var subGroupCols = originResults.ColumnKeyGroups.Select(kg => new Tuple<IEnumerable<object>, KeyGroup>(kg.Keys.Skip(1), kg))
					//Do not want any null groups, so take them out during the distinct check
					.Distinct(new EnumerableKeyGroupEqualityComparer())
					.Where(kg =>
					{
						object key = kg.Item1.First();
						return !(key is string) || !string.IsNullOrEmpty((string)key);
					}).ToList();

			// With no usable tails, one placeholder of two empty strings and no source column is
			// added. Each row key then still gives one combined group, with a null
			// FieldIdentifier.
			if (subGroupCols.Count == 0)
				subGroupCols.Add(new Tuple<IEnumerable<object>, KeyGroup>(new string[] { string.Empty, string.Empty }, null));

			var keyFields = originResults.RowKeyGroups.Select(kg => new Tuple<object, Boolean>(kg.Keys.First(), kg.Selected));
			var combinedGroups = new List<KeyGroup>();
			// One counter runs across both loops, so the combined indexes are unique and
			// continuous.
			int i = 0;
			foreach (Tuple<object, Boolean> keyField in keyFields)
				foreach (Tuple<IEnumerable<object>, KeyGroup> item in subGroupCols)
					combinedGroups.Add(new KeyGroup(
						combinedKeyGroupsCollection,
						i++,
						new object[] { keyField.Item1 }.Concat(item.Item1).ToArray(),
						null,
						null
					)
					{
						// Selection comes from the origin row, so selecting a row selects all of
						// its combined groups.
						Selected = keyField.Item2,
						FieldIdentifier = item.Item2 != null ? item.Item2.FieldIdentifier : null
					});

			// Both collections are filled only after every group has been built.
			distinctFieldKeyGroupsCollection.Add(distinctGroups);
			combinedKeyGroupsCollection.Add(combinedGroups);
		}

		/// <summary>
		/// Get the OfficedocumentExportService for this ProductQueryResults.
		/// </summary>
		public IOfficeDocumentExportService ExportService
		{
			get { return this.remoteExportService; }
		}

		#region Public methods

		/// <summary>
		/// Transform the data and return a new ProductQueryResults.
		/// </summary>
		/// <param name="columnKeys">The indexes of the columns to use as keys.</param>
		/// <param name="rowKeys">The indexes of the rows to use as keys.</param>
		/// <returns>A new ProductQueryResults.</returns>
		public IProductQueryResults Transform(int[] columnKeys, int[] rowKeys)
		{
			// GuardDispose runs before the key arrays are checked.
			GuardDispose();

			// Accepts the request if either side is the field key or matches one of the origin's
			// key layouts. It always builds from Origin, so transforming a view is relative to the
			// root; any other layout throws InvalidOperationException.
			if (ProductQueryResults.fieldKey.SequenceEqual(rowKeys) || ProductQueryResults.fieldKey.SequenceEqual(columnKeys) ||
					columnKeys.SequenceEqual(this.Origin.ColumnKeyGroups.KeyIndexes) || columnKeys.SequenceEqual(this.Origin.RowKeyGroups.KeyIndexes) ||
					rowKeys.SequenceEqual(this.Origin.ColumnKeyGroups.KeyIndexes) || rowKeys.SequenceEqual(this.Origin.RowKeyGroups.KeyIndexes))
				return new ExcelProductQueryResults((ExcelProductQueryResults)this.Origin, columnKeys, rowKeys);

			throw new InvalidOperationException("Unsupported transformation");
		}

		/// <summary>
		/// Returns true when the trimmed DisplayMask contains '[' and ends with ']': " Name [x] "
		/// gives true and "[x] Name" gives false. A null header throws inside the try and falls
		/// through to false.
		/// </summary>
		public bool IsGroupingAndSortingRequired(FieldInformation header)
		{
			bool result = false;
			try
			{
				if (!string.IsNullOrEmpty(header.DisplayMask))
				{
					string stringToSearchPlaceholder = header.DisplayMask.Trim();
					if (stringToSearchPlaceholder.Contains("[") && stringToSearchPlaceholder.EndsWith("]"))
					{
						result = true;
					}
				}
			}
			catch { }
			return result;
		}

		/// <summary>
		/// Get Header info
		/// </summary>
		private FieldInformation GetTransformHeader(ExcelProductQueryResults excelProductQueryResults, KeyGroup rowKeyGroup, KeyGroup columnKeyGroup)
		{
			FieldInformation transformHeader = null;

			// Returns the first header, in order, that matches the column group, otherwise the
			// first that matches the row group; returns null if none match. A group matches a
			// header when its first key is null or its text equals KeyProductQueryItem, and its
			// OriginalIndex equals either the header's Ordinal or the header's position.
			transformHeader = excelProductQueryResults
										.Headers
										.Select((head, index) => new { head, index })
										.FirstOrDefault(hdr =>
										{
											// Operator precedence groups this as (key set and text
											// differs) or (index equals neither Ordinal nor
											// position). The negation therefore needs both the key
											// test and the index test to pass.
											if (columnKeyGroup.Keys.Any() && !(columnKeyGroup.Keys[0] != null
													&& columnKeyGroup.Keys[0].ToString() != hdr.head.KeyProductQueryItem
													|| (columnKeyGroup.OriginalIndex != hdr.head.Ordinal) && (columnKeyGroup.OriginalIndex != hdr.index)))
												return true;

											if (rowKeyGroup.Keys.Any())
											{
												// A row that fails the key test falls through to
												// false without checking its index.
												if (rowKeyGroup.Keys[0] == null || rowKeyGroup.Keys[0].ToString() == hdr.head.KeyProductQueryItem)
													return rowKeyGroup.OriginalIndex == hdr.head.Ordinal || rowKeyGroup.OriginalIndex == hdr.index;
											}

											return false;
										})?.head;
			return transformHeader;
		}
		/// <summary>
		/// Exports the product query results to an Excel workbook
		/// and returns available data/error messages relevant to the export.
		/// </summary>
		public IOfficeDocumentExportResults Export(ResultExportOptions options)
		{
			this.GuardDispose();

			List<IOfficeDocumentExportResults> results = new List<IOfficeDocumentExportResults>();

			// With no selection, a window over the requested range is used; otherwise only the
			// selected groups inside that range are exported.
			IList<KeyGroup> selectedRow = RowKeyGroups.SelectedCount == 0 ? new KeyGroupCollectionView(RowKeyGroups, options.StartRow, options.RowCount) :
					RowKeyGroups.GetRange(options.StartRow, options.RowCount).Where(kg => kg.Selected).ToArray();

			IList<KeyGroup> selectedCol = ColumnKeyGroups.SelectedCount == 0 ? new KeyGroupCollectionView(ColumnKeyGroups, options.StartColumn, options.ColumnCount) :
					ColumnKeyGroups.GetRange(options.StartColumn, options.ColumnCount).Where(kg => kg.Selected).ToArray();

			KeyGroup[] selectedStats = RowKeyStatisticsGroups.ToArray();
			// In Row orientation the statistics go in columns to the right of each row batch;
			// otherwise they go in rows under the data.
			bool isColumnOrientation = this.Orientation == OrientationTypes.Row;

			if (selectedRow.Count == 0 || selectedCol.Count == 0)
				return new MessageExportResults($"No keys selected for export.");
			IExcelProductQueryResultsTransformValues queryTransformValue = null;

			int rowCount = selectedRow.Count,
					colCount = selectedCol.Count;

			// Alignment is given per row unless the first row is right-aligned, in which case it
			// is given per column.
			bool useRowAlignment = selectedRow.Count > 0 && !(selectedRow[0].HorizontalAlignment == HAlign.Right);

			int statCount = selectedStats.Count();

			for (int offsetRow = 0; offsetRow < rowCount;)
			{
				// Rows go in batches of at most 10000: 25000 rows are sent as 10000, 10000 and
				// 5000.
				int batchRowCount = Math.Min(rowCount - offsetRow, 10000);

				for (int offsetCol = 0; offsetCol < colCount;)
				{
					// Columns are limited so that a batch holds about 100000 cells at most: 10000
					// rows allow 10 columns, 50 rows allow 2000, and a batch never exceeds 10000
					// columns.
					int batchColCount = Math.Min(colCount - offsetCol, Math.Min((100000 / batchRowCount), 10000));

					CommonUtilities.CompactMemory();
					var data = new object[batchRowCount][];
					var numberFormat = new string[batchRowCount][];
					var hAlign = new HAlign[useRowAlignment ? batchRowCount : batchColCount];

					#region Filling the data and number format arrays
					for (int rowIndex = 0; rowIndex < batchRowCount; rowIndex++)
					{
						KeyGroup rowKeyGroup = selectedRow[offsetRow + rowIndex];
						object[] rowData = data[rowIndex] = new object[batchColCount];
						string[] rowNumberFormat = numberFormat[rowIndex] = new string[batchColCount];

						if (useRowAlignment)
							hAlign[rowIndex] = rowKeyGroup.HorizontalAlignment;

						for (int colIndex = 0; colIndex < batchColCount; colIndex++)
						{
							KeyGroup colKeyGroup = selectedCol[offsetCol + colIndex];
							// A header found by GetTransformHeader and matching the bracket mask
							// gets TransformBusinessRelationshipValues; any other header,
							// including a missing one, gets TransformExcelExportResults.
							FieldInformation transformHeader = this.GetTransformHeader(this, rowKeyGroup, colKeyGroup);
							if (IsGroupingAndSortingRequired(transformHeader))
							{
								queryTransformValue = new TransformBusinessRelationshipValues(this, transformHeader);
							}
							else
							{
								queryTransformValue = new TransformExcelExportResults(this, transformHeader);
							}
							rowData[colIndex] = queryTransformValue.TransformValue(rowKeyGroup, colKeyGroup);
							// The row's own number format wins; the column's is used only when the
							// row has none.
							rowNumberFormat[colIndex] = GetNumberFormat(!string.IsNullOrEmpty(rowKeyGroup.NumberFormat) ? rowKeyGroup : colKeyGroup);

							if (!useRowAlignment)
								hAlign[colIndex] = colKeyGroup.HorizontalAlignment;
						}
					}
					#endregion

					#region Exporting the data to Excel
					ExportDataItems exportData = new ExportDataItems()
					{
						ExportData = new ExportData[1]
						{
							new ExportData() {
								// Each batch is placed at the export origin moved by the batch's
								// row and column offsets.
								RowIndex = options.ExportRowIndex + offsetRow, ColumnIndex = options.ExportColumnIndex + offsetCol,
								Data = data, NumberFormat = numberFormat, HorizontalAlignment = hAlign,
								AlignRows = useRowAlignment, AutoSize = options.AutoSize,
								MaxColumnWidth = options.MaxColumnWidth, MaxRowHeight = options.MaxRowHeight
							},
						},
					};

					results.Add(ExportService.ExportData(exportData));
					#endregion
					// Drops the batch's references before GC.Collect, so the next batch does not
					// hold two buffers at once.
					for (int i = 0; i < data.Length; i++)
					{
						Array.Clear(data[i], 0, data[i].Length);
						data[i] = null;

						Array.Clear(numberFormat[i], 0, numberFormat[i].Length);
						numberFormat[i] = null;
					}

					GC.Collect();

					offsetCol += batchColCount;
				}
				#region Export Summary Statitics
				if (statCount > 0 && options.ExportStatistics)
				{
					if (isColumnOrientation)
					{
						object[][] data = new object[batchRowCount][];
						string[][] numberFormat = new string[batchRowCount][];
						var statHAlign = new HAlign[useRowAlignment ? batchRowCount : statCount];
						for (int row = 0; row < batchRowCount; row++)
						{
							data[row] = new object[statCount];
							numberFormat[row] = new string[statCount];
							// The index here starts at offsetRow, so each row batch reads its
							// own rows.
							var rowKeyGroup = selectedRow[offsetRow + row];
							if (useRowAlignment)
								statHAlign[row] = rowKeyGroup.HorizontalAlignment;
							for (int statCol = 0; statCol < statCount; statCol++)
							{
								var stat = selectedStats[statCol];
								// Statistics arrays are indexed by the group's OriginalIndex plus
								// the offset: OriginalIndex 4 reads entry 5, and an array of
								// length 5 or less gives an empty string. statCol indexes both
								// selectedStats and SummaryStatistics, so the two must be in the
								// same order.
								data[row][statCol] = rowKeyGroup.OriginalIndex + STATISTICS_OFFSET < SummaryStatistics[statCol].Length ?
										SummaryStatistics[statCol][rowKeyGroup.OriginalIndex + STATISTICS_OFFSET] : string.Empty;

								numberFormat[row][statCol] = GetNumberFormat(
										!string.IsNullOrEmpty(rowKeyGroup.NumberFormat) ? rowKeyGroup : stat
								);
								if (!useRowAlignment)
									statHAlign[statCol] = stat.HorizontalAlignment;
							}
						}

						var exportData = new ExportDataItems()
						{
							ExportData = new ExportData[1]
					{
						new ExportData() {
							// Starts one blank column after all the data columns: with an export
							// column of 1 and 20 columns, the statistics start at column 22.
							RowIndex = options.ExportRowIndex + offsetRow, ColumnIndex = options.ExportColumnIndex + colCount + STATISTICS_OFFSET,
							Data = data, NumberFormat = numberFormat, HorizontalAlignment = statHAlign,
							AlignRows = useRowAlignment, AutoSize = options.AutoSize,
							MaxColumnWidth = options.MaxColumnWidth, MaxRowHeight = options.MaxRowHeight
						},
					}
						};

						results.Add(ExportService.ExportData(exportData));
					}
					else
					{
						// Builds one row per statistics group across every selected column, with
						// no column batching.
						object[][] data = new object[statCount][];
						string[][] numberFormat = new string[statCount][];
						var statHAlign = new HAlign[useRowAlignment ? statCount : colCount];
						for (int statIndex = 0; statIndex < statCount; statIndex++)
						{
							data[statIndex] = new object[colCount];
							numberFormat[statIndex] = new string[colCount];
							var stat = selectedStats[statIndex];
							for (int col = 0; col < colCount; col++)
							{
								var selectedCols = selectedCol[col];
								data[statIndex][col] = selectedCols.OriginalIndex + STATISTICS_OFFSET < SummaryStatistics[statIndex].Length ?
										SummaryStatistics[statIndex][selectedCols.OriginalIndex + STATISTICS_OFFSET] : string.Empty;

								// Here the statistics group's number format wins over the
								// column's, the reverse of the row-oriented branch.
								numberFormat[statIndex][col] = GetNumberFormat(
										!string.IsNullOrEmpty(stat.NumberFormat) ? stat : selectedCols
								);
								if (!useRowAlignment)
									statHAlign[col] = selectedCols.HorizontalAlignment;
							}
						}

						var exportData = new ExportDataItems()
						{
							ExportData = new ExportData[1]
					{
						new ExportData() {
							// Starts one blank row below all the data rows.
							RowIndex = options.ExportRowIndex + rowCount + STATISTICS_OFFSET, ColumnIndex = options.ExportColumnIndex ,
							Data = data, NumberFormat = numberFormat, HorizontalAlignment = statHAlign,
							AlignRows = useRowAlignment, AutoSize = options.AutoSize,
							MaxColumnWidth = options.MaxColumnWidth, MaxRowHeight = options.MaxRowHeight
						},
					}
						};
						results.Add(ExportService.ExportData(exportData));
					}
				}
				#endregion

				offsetRow += batchRowCount;
			}

			// attempt to reclaim some memory that may have been used in
			// generating the result set.
			CommonUtilities.CompactMemory();

			// Merges the results of every batch and statistics write into the single value that is
			// returned.
			return ExportService.MergeResults(results, true);
		}
		#endregion

		#region Memory Related methods
		/// <summary>
		/// After the base cleanup, the service reference is released, so ExportService returns null
		/// from then on.
		/// </summary>
		public override void DisposeManaged()
		{
			base.DisposeManaged();

			this.remoteExportService = null;
		}

		#endregion
	}
}
