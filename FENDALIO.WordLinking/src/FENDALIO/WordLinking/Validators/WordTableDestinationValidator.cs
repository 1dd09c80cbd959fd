/*
 * Checks a linked Word table before an update and before a paste into it. Validate looks up the TL
 * and BR bookmark cells named from the table's bookmark number. Their row and column offsets must
 * match the distances WordUtils expects, and then every cell position is probed.
 * ValidatePasteIntoTable accepts a table with no link bookmark. A linked table is accepted only
 * after the user agrees to overwrite it, and its link objects are then cleaned up. The validator
 * owns the table and range it holds and releases them in Dispose.
 */
using FENDALIO.Linking.Validators;
using FENDALIO.Notification;
using FENDALIO.WordWrappers;
using MITEZA.Localization;
using System;
using System.Windows.Forms;
using static FENDALIO.WordWrappers.WordEnums;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;


namespace FENDALIO.WordLinking.Validators
{
    //Used to validate table when update and paste into table
    public class WordTableDestinationValidator : Validator, IDisposable
    {
        readonly private TableWrapper _destinationTable; // this is an active table
        readonly private RangeWrapper _range;

        /// <summary>
        /// The range is taken once here. Dispose releases both it and the passed table, so the
        /// caller must not keep using that table afterwards.
        /// </summary>
        public WordTableDestinationValidator(TableWrapper destinationTable)
        {
            _destinationTable = destinationTable;
            _range = destinationTable.Range;
        }

        public override void Validate()
        {
            // Reset on each run so that an earlier failure does not stick.
            Result = ValidationResult.NoErrors;
            if (!ValidateUpdate())
            {
                // Anchor and merge failures give the same combined flags, so callers cannot tell
                // which one failed.
                Result = ValidationResult.TableMerged | ValidationResult.ProtectedDocument; 
            }
        }

		// So far internally the only thing we need to validate to determine if can paste link is is there already a table.
		// More validation can be added for future extention.
		public bool ValidatePasteIntoTable()
        {
            return ContainLink();          
		}

        private bool ValidateUpdate()
        {
            // A null number still builds names, with nothing between the prefix and the suffix.
            var number = WordUtils.FindTableBookmark(_range);
            var bookmarkTopLeft = "_CIQT" + number + "TL";
            var bookmarkBottomRight = "_CIQT" + number + "BR";

            using (CellWrapper anchorCellTL = WordUtils.GetCellFromBookmark(bookmarkTopLeft, _range))
            using (CellWrapper anchorCellBR = WordUtils.GetCellFromBookmark(bookmarkBottomRight, _range))
            {
                //Get correct distances.
                int anchorCellExpectedRowDistance = -1;
                // -1 marks a distance that was not found; ValidateAnchors rejects it.
                int anchorCellExpectedColumnDistance = -1;
                WordUtils.GetAnchorCellExpectedDistances(_destinationTable, ref anchorCellExpectedRowDistance, ref anchorCellExpectedColumnDistance);

                // && skips the merged-cell scan when the anchors already fail.
                return ValidateAnchors(anchorCellTL, anchorCellBR, anchorCellExpectedRowDistance, anchorCellExpectedColumnDistance) && ValidateMergedCells();
            }
        }

        private bool ValidateAnchors(CellWrapper anchorCellTL, CellWrapper anchorCellBR, int rowDistance, int columnDistance)
        {
            if (anchorCellTL == null || anchorCellBR == null || rowDistance == -1 || columnDistance == -1)
            {
                return false;
            }

            // Example: TL at row 2, column 1 and BR at row 5, column 4, with expected distances 3
            // and 3, passes.
            if (anchorCellBR.RowIndex - anchorCellTL.RowIndex == rowDistance && anchorCellBR.ColumnIndex - anchorCellTL.ColumnIndex == columnDistance)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Probes every position from the first cell's indexes across RowCount by ColumnCount. For
        /// example, a 3 by 4 table gives 12 lookups. The first lookup that throws ends the scan
        /// with false.
        /// </summary>
        public bool ValidateMergedCells()
        {
            int nRowsToCheck = _destinationTable.RowCount - 1;	//Subtract one to get a zero based number
            int nColsToCheck = _destinationTable.ColumnCount - 1;	//Subtract one to get a zero based number
            using (CellWrapper firstCell = _destinationTable.Cell(0, 0))
            {
                for (int rowNo = firstCell.RowIndex; rowNo <= firstCell.RowIndex + nRowsToCheck; rowNo++)
                {
                    for (int colNo = firstCell.ColumnIndex; colNo <= firstCell.ColumnIndex + nColsToCheck; colNo++)
                    {
                        try
                        {
                            // The cell is released at once; only whether the lookup throws
                            // matters.
                            using (_destinationTable.Cell(rowNo, colNo))
                            { }
                        }
                        catch
                        {
                            return false;
                        }

                    }//for - Columns
                }//for - Rows

            }//using	- CellWrapper firstCell = _destinationTable.Cell(0,0)
            return true;
        }
       
        /// <summary>
        /// Returns false when the range holds no table or the user cancels the overwrite. An
        /// unlinked table returns true. Cleanup runs here, during validation, before any paste
        /// happens.
        /// </summary>
        private bool ContainLink()
        {
			using (TablesWrapper tables = _range.Tables)
			{
				if (tables.Count == 0)
                {
                    return false;
                }
			}
				
			if (WordUtils.FindTableBookmark(_range) != null)
			{
                if (OverwriteLinkedTable())
                {
                    WordUtils.CleanupLinkedTableObject(_destinationTable);
                    return true;
                }

                return false;
            }
			
			return true;
		}

        private bool OverwriteLinkedTable()
        {
            // Any result other than OK, including closing the box, counts as a refusal.
            DialogResult dresult = OfficeMessageBox.Instance.Show(ResourceStrings.Word_PasteIntoTable_TableIsLinked, MessageBoxButtons.OKCancel, false);
            if (dresult == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        public void Dispose()
        {
            if (_destinationTable != null)
            {
                _destinationTable.Dispose();
            }
            if (_range != null)
            {
                _range.Dispose();
            }
        }
    }
}
