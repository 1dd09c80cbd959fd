/*
 * Increases or decreases cell indentation by running one of two native Excel command bar controls,
 * chosen by the direction flag. CommandValidate rejects the command when any used range across the
 * grouped sheets fails the protected-cell check. Otherwise it disposes those ranges and always
 * accepts the selection. The direction is also passed to the base constructor and sets the usage
 * tracking name.
 */
using System.Collections.Generic;
using System.Linq;

using MITEZA.ExcelAutomation;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.UsageTracking;

namespace MITEZA.ExcelFormattingApi
{
	public class IncreaseDecreaseIndentCommand : RangeCommandBase
	{
		private const uint IncreaseIndentControlId = 3161;
		private const uint DecreaseIndentControlId = 3162;

		private readonly bool _shouldIncrease;

		public IncreaseDecreaseIndentCommand(ExcelAutomationContext context, bool shouldIncrease) :
			base(context, RangeType.Cells, shouldIncrease)
		{
			CommandUsageTrackingToken = FENDALIO.UsageTracking.UsageTracking.EnableUsageTracking(
				shouldIncrease? "IncreaseIndent" : "DecreaseIndent",
				"FORMATTING",
				true);

			_shouldIncrease = shouldIncrease;
			// This message replaces the base warning and is the text thrown when the
			// protected-cell check fails in CommandValidate.
			ProtectedSheetWarning = Localization.ResourceStrings.Excel_ShortCutKeys_RunQuickKeyOnProtectedSheetWarning;
		}

		protected override bool CommandValidate(Range selection)
		{
			base.CommandValidate(selection);

			//is Protected && is Range contains locked cells ==> ERROR
			IEnumerable<Range> listOfUsedRanges = GetListOfUsedRangesFromGroupedSheets();
			// All of a negated check is the same as no range failing, so any single range with
			// protected cells throws.
			if (!listOfUsedRanges.All(range => !ValidateSelectionForProtectedCells(range)))
			{
				throw new System.Exception(ProtectedSheetWarning);
			}

			//Garbage collecting
			foreach (Range usedRng in listOfUsedRanges)
			{
				usedRng.Dispose();
			}
			// The selection is always accepted once the protection check passes, because the base
			// result is not used.
			return true;
		}

		/// <summary>
		/// Execute action
		/// </summary>
		/// <param name="selection"></param>
		protected override void Execute(Range selection)
		{
			ExecuteNativeFunctionality(selection);
		}

		protected void ExecuteNativeFunctionality(Range selection)
		{
			using (Application application = selection.Application)
			using (CommandBars commandBars = application.CommandBars)
			{
				// Only one of the two controls is looked up and run per call, based on the
				// direction fixed in the constructor.
				if (_shouldIncrease)
				{
					using (CommandBarControl commandBarControl = commandBars.FindControl(IncreaseIndentControlId))
					{
						commandBarControl.Execute();
					}
				}
				else
				{
					using (CommandBarControl commandBarControl = commandBars.FindControl(DecreaseIndentControlId))
					{
						commandBarControl.Execute();
					}
				}
			}
		}
	}
}
