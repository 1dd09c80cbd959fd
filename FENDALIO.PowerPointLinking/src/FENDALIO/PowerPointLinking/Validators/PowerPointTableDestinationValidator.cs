/*
 * Decides whether a linked table block can be updated into a PowerPoint table, and prepares a
 * table for a paste over an existing link. The block is defined by the upper-left and lower-right
 * anchor cells stored in PowerPointTableInfo. ValidateAnchors first checks that both are still
 * anchor cells in the destination table. If they are not, it tries to rebuild them from the anchor
 * marks found in the table and rewrites the MELMEFEN_PPT_TABLE tag to match. Validate sets Result
 * from the base availability check, the anchor check and the edge-merge check in that order.
 * PowerPointTableInfo must be set, through the constructor or the property, before any anchor or
 * update check runs.
 */
using FENDALIO.Linking;
using FENDALIO.Linking.Validators;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities;
using FENDALIO.Notification;
using MITEZA.Localization;
using System.Collections.Generic;
using System.Windows.Forms;
using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointLinking.Validators
{
	public class PowerPointTableDestinationValidator : DestinationValidator
	{
		private PowerPointTableInfo _powerPointTableInfo = null;					// the table data to paste
		private TableWrapper _destinationTable = null;		// the table where pasted

		/// <summary>
		/// Same tag value as the constant used by ShapeRangeLinkManager, so both classes recognise
		/// the same from-slide links.
		/// </summary>
		public const string cShapeFromSlideTag = "CIQFROMSLIDELINK";
		public const string MELMEFENShapeNameTag = "MELMEFENShapeNameTag";

		public PowerPointTableDestinationValidator(TableWrapper destTable, PowerPointTableInfo powerPointTableInfo)
		{
			_destinationTable = destTable;
			_powerPointTableInfo = powerPointTableInfo;
		}

		public PowerPointTableDestinationValidator(TableWrapper destTable)
		{
			_destinationTable = destTable;
		}

		public PowerPointTableInfo PowerPointTableInfo
		{
			get => _powerPointTableInfo;
			set => _powerPointTableInfo = value;
		}

		/// <summary>
		/// The &amp;&amp; order matters: EdgeCellsMerged reads the anchors that ValidateAnchors may
		/// have just rebuilt, and it is skipped when the anchors fail.
		/// </summary>
		public bool ValidateUpdate()
		{
			return (ValidateAnchors() && EdgeCellsMerged());
		}

		// entry point for external call to validate paste into table.
		public override void Validate()
		{
			// Reset first so an earlier failure does not carry over into this run.
			Result = ValidationResult.Ok;

			if (!ValidateAvailability())
			{
				Result = ValidationResult.UnavailableUpdate;
				return;
			}

			if (!ValidateUpdate())
			{
				Result = ValidationResult.Unallowable;
			}
		}

		/// <summary>
		/// Returns false only when the user declines to overwrite an existing link, and then no
		/// tags are touched.
		/// </summary>
		public bool ValidatePasteIntoTable()
		{
			return CleanExistingLink();
		}

        /// <summary>
        /// Returns true when the anchor block is usable. The fast path needs both stored anchors to
        /// be anchor cells, with neither corner merged outward.
        /// </summary>
        public bool ValidateAnchors()
		{
            // Check the anchors is valid for the new table
            if (_destinationTable.IsAnchorCell(_powerPointTableInfo.UpperLeftAnchor) && _destinationTable.IsAnchorCell(_powerPointTableInfo.LowerRightAnchor))
            {
                // Check the anchors is valid for Merging
                if (ValidateAnchorsMerged(_powerPointTableInfo.UpperLeftAnchor, _powerPointTableInfo.LowerRightAnchor))
                    return false;

                return true;
            }

			// Needed only on the recovery path, to rewrite the table tag; it is released in the
			// finally block below.
			FENDALIO.PowerPointWrappers.ShapeWrapper shape = _destinationTable.ParentShape;

            try
            {
                List<CellPosition> anchorCells = _destinationTable.GetAnchorCells();
                if (anchorCells == null || anchorCells.Count == 0)
                {
                    return false;
                }
                else if (anchorCells.Count == 1)
                {
                    // A single mark can only describe a 1x1 block, so it serves as both corners.
                    if (_powerPointTableInfo.RowCount == 1 && _powerPointTableInfo.ColCount == 1)
                    {
                        _powerPointTableInfo.UpperLeftAnchor = anchorCells[0];
                        _powerPointTableInfo.LowerRightAnchor = anchorCells[0];
                        shape.SetTag("MELMEFEN_PPT_TABLE", _powerPointTableInfo.ToString());
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (anchorCells.Count == 2)
                {
                    CellPosition cellA = anchorCells[0];
                    CellPosition cellB = anchorCells[1];

                    // Check whether all link info anchor cells are detected/not
                    if (_powerPointTableInfo.RowCount == cellB.Row - cellA.Row + 1 && _powerPointTableInfo.ColCount == cellB.Col - cellA.Col + 1)
                    {
                        // Check the anchors is valid for Merging
                        if (ValidateAnchorsMerged(cellA, cellB))
                            return false;

                        _powerPointTableInfo.UpperLeftAnchor = cellA;
                        _powerPointTableInfo.LowerRightAnchor = cellB;
                        shape.SetTag("MELMEFEN_PPT_TABLE", _powerPointTableInfo.ToString());
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Pairs are tried in list order with i before j. The first pair whose span
                    // matches the stored size wins, and if its corners are merged outward the
                    // method fails without trying the other pairs.
                    for (int i = 0; i < anchorCells.Count; i++)
                    {
                        CellPosition cellA = anchorCells[i];
                        for (int j = i + 1; j < anchorCells.Count; j++)
                        {
                            CellPosition cellB = anchorCells[j];
                            if (_powerPointTableInfo.RowCount == cellB.Row - cellA.Row + 1 && _powerPointTableInfo.ColCount == cellB.Col - cellA.Col + 1)
                            {
                                // Check the anchors is valid for Merging
                                if (ValidateAnchorsMerged(cellA, cellB))
                                    return false;

                                _powerPointTableInfo.UpperLeftAnchor = cellA;
                                _powerPointTableInfo.LowerRightAnchor = cellB;
                                shape.SetTag("MELMEFEN_PPT_TABLE", _powerPointTableInfo.ToString());

                                // clean up all the other anchors
                                foreach (CellPosition pos in anchorCells)
                                {
                                    if (!pos.Equals(cellA) && !pos.Equals(cellB))
                                    {
                                        _destinationTable.DeleteMark(pos);
                                    }
                                }
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
            finally
            {
                if (shape != null)
                    shape.Dispose();
            }
        }

		private bool CleanExistingLink()
		{
            // Chooses a branch by which tags the shape carries. Each branch asks the user to
            // confirm and, on confirmation, deletes that kind of link's tags. A shape without the
            // link tag passes without any prompt.
            using (ShapeWrapper shape = _destinationTable.ParentShape)
            {
                if (shape.ContainsTag(LinkInfo.TagName) && shape.ContainsTag("MELMEFEN_PPT_TABLE"))
                {
                    if (OverwriteLinkedTable())
                    {
                        // For a linked table, the anchor marks inside the table are cleared along
                        // with the link, MELMEFENId and table tags.
                        _destinationTable.ClearMarkAnchor();
                        shape.DeleteTag(LinkInfo.TagName);
                        shape.DeleteTag("MELMEFENId");
                        shape.DeleteTag("MELMEFEN_PPT_TABLE");
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (shape.ContainsTag(LinkInfo.TagName) && shape.ContainsTag(cShapeFromSlideTag))
                {
                    if (OverwriteLinkedTableAsShape())
                    {
                        shape.DeleteTag(cShapeFromSlideTag);
                        shape.DeleteTag(LinkInfo.TagName);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (shape.ContainsTag(LinkInfo.TagName))
                {
                    if (OverwriteLinkedTableAsShape())
                    {
                        shape.DeleteTag(MELMEFENShapeNameTag);
                        shape.DeleteTag(LinkInfo.TagName);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
        }

		private bool OverwriteLinkedTable()
		{
			// Yes/No prompt; any answer other than Yes counts as refusal.
			if (OfficeMessageBox.Instance.Show(ResourceStrings.PowerPoint_PasteIntoTable_TableIsLinked, MessageBoxButtons.YesNo, false) == DialogResult.Yes)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private bool OverwriteLinkedTableAsShape()
		{
			// OK/Cancel prompt; any answer other than OK counts as refusal.
			if (OfficeMessageBox.Instance.Show(ResourceStrings.PowerPoint_PasteIntoTable_TableIsLinkedAsShape, MessageBoxButtons.OKCancel, false) == DialogResult.OK)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// Returns false when any border cell of the anchor block is merged outward, as reported by
		/// the Is…Merged calls; true means the edges are clean. It checks the left column, the top
		/// row, the right column and the bottom row. The outward sides of the upper-left and
		/// lower-right corners are left to ValidateAnchorsMerged. Example: for anchors (2,2)-(4,3),
		/// the left check covers rows 3 and 4 in column 2.
		/// </summary>
		private bool EdgeCellsMerged()
		{
			CellPosition upperLeft = _powerPointTableInfo.UpperLeftAnchor;
			CellPosition bottomRight = _powerPointTableInfo.LowerRightAnchor;
			
			for (int i = upperLeft.Row + 1; i <= bottomRight.Row; i++)
			{
				if (_destinationTable.IsLeftMerged(i, upperLeft.Col))
				{
					return false;
				}
			}

			for (int j = upperLeft.Col + 1; j <= bottomRight.Col; j++)
			{
				if (_destinationTable.IsUpMerged(upperLeft.Row, j))
				{
					return false;
				}
			}

			for (int i = bottomRight.Row - 1; i >= upperLeft.Row; i--)
			{
				if (_destinationTable.IsRightMerged(i, bottomRight.Col))
				{
					return false;
				}
			}

			for (int j = bottomRight.Col - 1; j >= upperLeft.Col; j--)
			{
				if (_destinationTable.IsDownMerged(bottomRight.Row, j))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true when a corner is merged outward: the upper-left corner upward or leftward,
		/// or the lower-right corner downward or rightward. Callers treat true as failure.
		/// </summary>
		private bool ValidateAnchorsMerged(CellPosition upperLeftAnchor, CellPosition bottomRightAnchor)
		{
			return _destinationTable.IsUpMerged(upperLeftAnchor.Row, upperLeftAnchor.Col) ||
					_destinationTable.IsLeftMerged(upperLeftAnchor.Row, upperLeftAnchor.Col) ||
					_destinationTable.IsDownMerged(bottomRightAnchor.Row, bottomRightAnchor.Col) ||
					_destinationTable.IsRightMerged(bottomRightAnchor.Row, bottomRightAnchor.Col);
		}
	}
}
