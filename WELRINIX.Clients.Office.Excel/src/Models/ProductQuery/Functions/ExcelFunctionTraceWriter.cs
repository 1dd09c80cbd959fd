/*
 * Writes verbose trace lines through the Enterprise Library logger, each prefixed with the
 * process's private memory size and indented by a depth that callers raise and lower with
 * PushIndention and PopIndention around nested work. Excel ranges among the arguments are logged
 * as A1 addresses and arrays as short summaries, so the formatter gets text instead of the objects
 * themselves.
 */
namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {
  using System;
  using System.Diagnostics;
  using System.Text;
  using Microsoft.Practices.EnterpriseLibrary.Logging;
  using Microsoft.Office.Interop.Excel;
  using WELRINIX.Clients.Office.Common;
  using WELRINIX.Clients.Office.Common.Utilities;

  class ExcelFunctionTraceWriter : IFunctionTraceWriter {
    private int indentionLevel;

    public int LogLevel {
      get { return (int)EntLibUtilities.LogLevels; }
    }

    public void PushIndention() {
      indentionLevel++;
    }

    public void PopIndention() {
      indentionLevel--;
      // Clamps at zero so an extra pop cannot make the pad width negative, which would make
      // PadLeft throw.
      if (indentionLevel < 0) {
        indentionLevel = 0;
      }
    }

    public void WriteTraceEntry(string messageFormat, object[] arguments, int argumentCount) {
      if (Logger.IsLoggingEnabled()) {
        long privBytes = Process.GetCurrentProcess().PrivateMemorySize64;

        // A null argument array yields an empty one, so the loop is skipped.
        object[] messageArgs = arguments != null ? new object[arguments.Length] : new object[0];
        for (int i = 0; i < messageArgs.Length; i++) {
          object arg = arguments[i];
          messageArgs[i] = PrintObject(arg);
        }

        // Four spaces per level; at level 2, for example, 8 spaces follow a prefix such as
        // "PriBytes: 1,234,567 ".
        Logger.Writer.WriteVerboseMessage(String.Format("PriBytes: {0:#,##0} ", privBytes) + String.Empty.PadLeft(this.indentionLevel * 4, ' ') + messageFormat, messageArgs);
      }
    }

    private object PrintObject(object obj) {
      if (obj is IExcelRange) {
        IExcelRange range = (IExcelRange)obj;
        return range.GetAddress(false);
      } else if (obj is Range) {
        Range range = (Range)obj;
        return range.get_Address(System.Type.Missing, System.Type.Missing, XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing);
      } else if (obj is Array) {
        Array arr = (Array)obj;
        return PrintArray(arr);
      } else {
        return obj;
      }
    }

    private string PrintArray(Array array) {
      StringBuilder sb = new StringBuilder();
      sb.Append("{");

      sb.AppendFormat("{0}[", array.GetType().GetElementType().Name);
      for (int i = 0; i < array.Rank; i++) {
        sb.AppendFormat("{0},", array.GetLength(i));
      }
      sb.Length -= 1;
      sb.Append("]:");

      System.Collections.IEnumerator enumerator = array.GetEnumerator();
      bool hasValue = enumerator.MoveNext();
      // Output stops once the text reaches 32 characters, header included: for an int[100] the
      // header "{Int32[100]:" is 12 characters and each item such as "[7]," adds 4, so 5 items are
      // written before "..." marks the rest.
      while (hasValue && sb.Length < 32) {
        object item = enumerator.Current;

        sb.AppendFormat("[{0}],", PrintObject(item));
        hasValue = enumerator.MoveNext();
      }
      // Drops the trailing comma, or the colon when the array is empty, giving "{Int32[0]}".
      sb.Length -= 1;
      if (hasValue) {
        sb.Append("...");
      }
      sb.Append("}");

      return sb.ToString();
    }
  }
}
