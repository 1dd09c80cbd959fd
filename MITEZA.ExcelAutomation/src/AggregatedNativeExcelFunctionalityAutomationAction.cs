/*
 * Runs a list of native Excel ribbon controls as one action by reusing the single-control base
 * class. Each loop step writes the next control id into the inherited _msoControlName field and
 * then calls the base method that reads that field. Availability is checked the same way, control
 * by control, and exceptions from the action are discarded.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.OfficeAutomation;
using FENDALIO.ExcelUndo;
using System;
using System.Collections.Generic;

namespace MITEZA.ExcelAutomation
{
    public class AggregatedNativeExcelFunctionalityAutomationAction : NativeExcelFunctionalityAutomationAction
    {
        protected List<string> _msoControlNames;

        public AggregatedNativeExcelFunctionalityAutomationAction(ExcelAutomationContext context, List<string> msoControlNames, string activityType, string category)
          : base(context, string.Empty, activityType, category)
        {
            _app = context.ExcelApplication;
            _msoControlNames = msoControlNames;
        }

        protected override void ExecuteCommand()
        {
            // Base ExecuteCommand swallows each control's error, so one failing control does not
            // stop the later ones. After the loop, _msoControlName holds the last name in the
            // list.
            foreach (string msoControlName in _msoControlNames)
            {
                _msoControlName = msoControlName;
                base.ExecuteCommand();
            }
        }

        protected override void AutomationTask()
        {
            ExecuteCommand();
        }

        /// <summary>
        /// Checks that every aggregated control can be executed
        /// </summary>
        /// <returns></returns>
        protected override bool CanExecute()
        {
            // An empty list leaves this false, so an aggregate with no controls never reports
            // itself runnable.
            bool canExecute = false;
            foreach (string msoControlName in _msoControlNames)
            {
                _msoControlName = msoControlName;
                // The first disabled control stops the scan and makes the result false.
                if (!base.CanExecute())
                {
                    canExecute = false;
                    break;
                }
                canExecute = true;
            }
            return canExecute;
        }

        protected override void HandleExceptions(Exception e) { }
    }
}
