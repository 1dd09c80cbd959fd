/*
 * Keeps a hidden worksheet in a workbook that lists generated named-range names in column A, with
 * a UTC timestamp beside each in column B. AddTimeStamp writes a row and RemoveTimeStamp deletes
 * the row found for a name. Names queued in the Items set are stamped by UpdateTimeStamps, which
 * then empties the set. Before save, rows older than the configured expiration are deleted
 * together with their workbook names. Every public method turns off screen updating and restores
 * the prior value in finally; the singleton's Items set is shared across all workbooks.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.Automators;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using System;
using System.Collections.Generic;

namespace FENDALIO.Linking.NamedRange
{
  public class NamedRangeTimeStampCache
  {
    public const string TimeStampHiddenWorksheet = "MELMEFEN_LinkingNames";
    /// <summary>
    /// Row count above which AddTimeStamp trims the sheet, deleting columns A and B from row 5000
    /// through the last used row before writing.
    /// </summary>
    public const int TimeStampThresholdNumber = 20000;
    private static readonly Lazy<NamedRangeTimeStampCache> Lazy = new Lazy<NamedRangeTimeStampCache>(() => new NamedRangeTimeStampCache());

    public static NamedRangeTimeStampCache Instance
    {
      get
      {
        return Lazy.Value;
      }
    }
    /// <summary>
    /// Names awaiting a timestamp refresh; callers add through Items, and UpdateTimeStamps consumes
    /// the set.
    /// </summary>
    private readonly HashSet<string> _items = new HashSet<string>();

    private NamedRangeTimeStampCache() { }

    public HashSet<string> Items
    {
      get
      {
        return _items;
      }
    }

    public void AddTimeStamp(string name, Workbook wkb)
    {
      using (Application app = wkb.Application)
      using (Worksheets sheets = wkb.Worksheets)
      {
        bool screenUpdating = app.ScreenUpdating;
        try
        {
          app.ScreenUpdating = false;
          Worksheet worksheet;
          if (!sheets.TryGetSheetByName(TimeStampHiddenWorksheet, out worksheet))
          {
            worksheet = AddHiddenWorksheet(wkb);
          }

          using (worksheet)
          {
            int rowCount;
            using (Range range = worksheet.UsedRange)
            using (Range rows = range.Rows)
            {
              rowCount = rows.Count;
            }

            // Example: with 20001 used rows, A5000:B20001 is deleted and rowCount becomes 4999,
            // which the increment below turns into row 5000 for the new stamp.
            if (rowCount > TimeStampThresholdNumber)
            {
              // The two strings are joined with a colon, e.g. "A5000" + ":" + "B20001" gives
              // "A5000:B20001".
              using (Range range = worksheet.GetRange(("A" + 5000) + ":" + ("B" + rowCount)))
              {
                range.Delete();
              }

              rowCount = 5000 - 1;
            }

            // An empty sheet still reports one used row, so row 1 is reused only when A1 is empty;
            // in every other case the stamp goes directly below the last row.
            if (rowCount == 1)
            {
              using (Cell cell = worksheet.GetCellRange(rowCount, 1))
              {
                if (cell.Value != null)
                {
                  rowCount++;
                }
              }
            }
            else
            {
              rowCount++;
            }

            SetTimeStamp(worksheet, rowCount, name);
          }
        }
        finally
        {
          app.ScreenUpdating = screenUpdating;
        }
      }
    }

    public void RemoveTimeStamp(string name, Workbook wkb)
    {
      using (Application app = wkb.Application)
      {
        bool screenUpdating = app.ScreenUpdating;
        try
        {
          app.ScreenUpdating = false;
          Worksheet worksheet;
          using (Worksheets sheets = wkb.Worksheets)
          {
            if (sheets.TryGetSheetByName(TimeStampHiddenWorksheet, out worksheet))
            {
              using (worksheet)
              {
                // Matching is by part, so the first row whose column A contains the name,
                // including as part of a longer name, is the one deleted.
                using (Range range = worksheet.UsedRange)
                using (Cell cell = range.Find(name, ExcelFindLookIn.Formulas, ExcelLookAt.Part, ExcelSearchOrder.ByRows, ExcelSearchDirection.Next, true))
                {
                  if (cell != null)
                  {
                    // cell.Row is converted and reduced by one before indexing Rows, the same
                    // offset the before-save handler applies with i - 1.
                    using (Range rows = worksheet.Rows)
                    using (Range row = rows[Convert.ToInt32(cell.Row) - 1])
                    using (Range entireRow = row.EntireRow)
                    {
                      entireRow.Delete();
                    }
                  }
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          // Exceptions whose message carries either of these two codes are swallowed and the
          // method returns normally; all others are rethrown after finally restores screen
          // updating.
          if (!ex.Message.Contains("0x800A03EC") && !ex.Message.Contains("0x800AC472"))
          {
            throw;
          }
        }

        finally
        {
          app.ScreenUpdating = screenUpdating;
        }
      }
    }

    public void UpdateTimeStamps(Workbook wkb)
    {
      using (Application app = wkb.Application)
      {
        bool screenUpdating = app.ScreenUpdating;
        // Calculation is switched to manual for the loop and restored in finally along with screen
        // updating.
        ExcelCalculation calculation = app.Calculation;
        try
        {
          app.ScreenUpdating = false;
          app.Calculation = ExcelCalculation.xlCalculationManual;
          foreach (string name in _items)
          {
            // The open check runs for each name, so if the workbook is no longer open the
            // remaining names are skipped but still cleared below.
            if (OfficeAutomator.IsFileOpen(wkb.FullName))
            {
              UpdateItem(name, wkb);
            }
          }
        }
        finally
        {
          // Clearing in finally drops the queued names even when an update throws, so they are not
          // retried on the next call.
          _items.Clear();
          ClearCachedSearchTerm(wkb);
          app.Calculation = calculation;
          app.ScreenUpdating = screenUpdating;
        }
      }
    }

    /// <summary>
    /// Method that deletes named-ranges that are older than a day based on a threshold set in UserOfficeSettings.
    /// Will also remove the timestamp of the name.
    /// This cleans up named-ranges that may have been generated.
    /// </summary>
    /// <param name="wkb"></param>
    /// <param name="saveAsUi"></param>
    /// <param name="cancel"></param>
    public void AppEvents_NamedRangeBeforeSaveEvent(Workbook wkb, bool saveAsUi, ref bool cancel)
    {
      // Runs only when the plugin is enabled and named-range auto-generation is on; the cancel
      // flag is never set.
      if (RegistryOfficeSettings.Default.PluginEnabled && UserOfficeSettings.Default.AutoGenerateNamedRanges)
      {
        using (Application app = wkb.Application)
        {
          bool screenUpdating = app.ScreenUpdating;
          try
          {
            app.ScreenUpdating = false;
            Worksheet worksheet;
            using (Worksheets sheets = wkb.Worksheets)
            {
              if (sheets.TryGetSheetByName(TimeStampHiddenWorksheet, out worksheet))
              {
                using (worksheet)
                {
                  using (Range range = worksheet.UsedRange)
                  using (Range rows = range.Rows)
                  {
                    var lastRow = rows.Count;
                    // A sheet with one used row and an empty A1 holds no stamps, so the handler
                    // returns early and the using block disposes the cell.
                    using (Cell lastAnr = worksheet.GetCellRange(lastRow, 1))
                      if (lastRow == 1 && lastAnr.Value == null)
                      {
                        return;
                      }

                    using (Names names = wkb.Names)
                    using (Range cells = worksheet.Cells())
                    {
                      // After a row is deleted, i-- makes the loop recheck the same index, because
                      // the following row moves up into it: with rows 1 to 3 and row 2 expired,
                      // the next pass reads the former row 3.
                      for (int i = 1; i <= rows.Count; i++)
                      {
                        using (Cell dateCell = cells.GetCell(i, 2))
                        {
                          // DateDiff gives whole days between now and the stored UTC time. A row
                          // is removed only when that exceeds NamedRangeExpirationDays, so with a
                          // setting of 7 an 8-day-old row goes and a 7.9-day-old row stays.
                          if (DateDiff(DateTime.UtcNow, (DateTime)dateCell.Value) > UserOfficeSettings.Default.NamedRangeExpirationDays)
                          {
                            using (Cell cell = cells.GetCell(i, 1))
                            {
                              // The workbook name from column A is deleted before its timestamp
                              // row is removed.
                              names.Delete((string)cell.Value);
                            }

                            using (Range row = worksheet.Rows[Convert.ToInt64((i - 1))])
                            using (Range entireRow = row.EntireRow)
                            {
                              entireRow.Delete();
                              i--;
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
          finally
          {
            app.ScreenUpdating = screenUpdating;
          }
        }
      }
    }

    /// <summary>
    /// Refreshes the column-B time on the first row matching name. If no row matches, it appends a
    /// row after the used rows; if the hidden sheet is missing, it creates the sheet and writes row
    /// 1.
    /// </summary>
    private void UpdateItem(string name, Workbook wkb)
    {
      using (Worksheets sheets = wkb.Worksheets)
      {
        Worksheet worksheet = null;
        try
        {
          if (sheets.TryGetSheetByName(TimeStampHiddenWorksheet, out worksheet))
          {
            using (Range range = worksheet.UsedRange)
            using (Range rows = range.Rows)
            using (Range cells = worksheet.Cells())
            using (Cell cell = range.Find(name, ExcelFindLookIn.Formulas, ExcelLookAt.Part, ExcelSearchOrder.ByRows, ExcelSearchDirection.Next, true))
            {
              if (cell != null)
              {
                using (Range dateCell = cells.GetCell(Convert.ToInt32(cell.Row), 2))
                {
                  dateCell.Value = DateTime.UtcNow;
                }
              }
              else
              {
                // rows.Count + 1 is the row after the used range; e.g. with 10 used rows the name
                // goes to row 11.
                using (Range nameCell = cells.GetCell(rows.Count + 1, 1))
                using (Range dateCell = cells.GetCell(rows.Count + 1, 2))
                {
                  nameCell.Value = name;
                  dateCell.Value = DateTime.UtcNow;
                }
              }
            }
          }
          else
          {
            worksheet = AddHiddenWorksheet(wkb);
            using (Range cells = worksheet.Cells())
            using (Range nameCell = cells.GetCell(1, 1))
            using (Range dateCell = cells.GetCell(1, 2))
            {
              nameCell.Value = name;
              dateCell.Value = DateTime.UtcNow;
            }
          }
        }
        catch (Exception ex)
        {
          if (!ex.Message.Contains("0x800A03EC") && !ex.Message.Contains("0x800AC472"))
          {
            throw;
          }
        }
        finally
        {
          // The sheet may come from TryGetSheetByName or AddHiddenWorksheet, and finally releases
          // it on every path, including swallowed exceptions.
          worksheet?.Dispose();
        }
      }
    }

    private void SetTimeStamp(Worksheet hiddenSheet, int row, string name)
    {
      using (Cell nameCell = hiddenSheet.GetCellRange(row, 1))
      using (Cell dateCell = hiddenSheet.GetCellRange(row, 2))
      {
        nameCell.Value = name;
        dateCell.Value = DateTime.UtcNow;
      }
    }

    /// <summary>
    /// Adds a sheet, gives it the fixed constant name and hides it; the caller owns the returned
    /// wrapper and disposes it.
    /// </summary>
    private Worksheet AddHiddenWorksheet(Workbook wbk)
    {
      Worksheet tempWksht = null;
      using (Worksheets worksheets = wbk.Worksheets)
      {
        tempWksht = worksheets.Add();
        tempWksht.Name = TimeStampHiddenWorksheet;
        tempWksht.Visible = ExcelSheetVisibility.xlSheetHidden;
      }

      return tempWksht;
    }

    /// <summary>
    /// Wraps both times' ticks as spans, takes the absolute difference and returns its whole Days,
    /// so order does not matter and 1.9 days gives 1.
    /// </summary>
    private int DateDiff(DateTime newTime, DateTime oldTime)
    {
      TimeSpan newTimeSpan = new TimeSpan(newTime.Ticks);
      TimeSpan oldTimeSpan = new TimeSpan(oldTime.Ticks);
      TimeSpan difference = newTimeSpan.Subtract(oldTimeSpan).Duration();
      return difference.Days;
    }

    /// <summary>
    /// Runs a Find for an empty string on the hidden sheet and disposes the result without reading
    /// it; exceptions are filtered by the same two codes as the other methods.
    /// </summary>
    private void ClearCachedSearchTerm(Workbook wb)
    {
      using (Worksheets sheets = wb.Worksheets)
      {
        Worksheet worksheet = null;

        try
        {
          if (sheets.TryGetSheetByName(TimeStampHiddenWorksheet, out worksheet))
          {
            using (Range range = worksheet.UsedRange)
            using (range.Find(string.Empty, ExcelFindLookIn.Formulas, ExcelLookAt.Part, ExcelSearchOrder.ByRows, ExcelSearchDirection.Next, true))
            {
            }
          }
        }
        catch (Exception ex)
        {
          if (!ex.Message.Contains("0x800A03EC") && !ex.Message.Contains("0x800AC472"))
          {
            throw;
          }
        }
        finally
        {
          worksheet?.Dispose();
        }
      }
    }
  }
}
