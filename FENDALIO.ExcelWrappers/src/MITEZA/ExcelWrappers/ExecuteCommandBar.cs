/*
 * Runs a plugin command by walking Excel's legacy command bars from the worksheet menu bar to an
 * add-in popup, then to the first popup inside it, and executing each control there whose caption
 * equals the given text. Every COM object touched along the way is handed to a lifetime manager
 * that is disposed when the using block ends. Any exception, including a missing bar or a failed
 * popup cast, is logged and not thrown, so callers get no sign of failure.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace MITEZA.ExcelWrappers
{
    public class ExecuteCommandBar
    {
        //For the add-in's menu, commandbar clicks execute commands in the plugin
        public static void ExecuteMelmefenExcelCommandBar(string text, FENDALIO.ExcelWrappers.Application app, bool needWait = false, int timeout = 1000)
        {
            try
            {
                //access the commandbars object via its hierachy
                using (var ohm = new FENDALIO.ComWrappers.ComObjectLifetimeManager())
                {
                    var commandBars = ((_Application)app.GetUnsafeApplication()).CommandBars;
                    var menuBar = commandBars["Worksheet Menu Bar"];
                    var mBarControls = menuBar.Controls;
                    var addInCommandBarPopup = mBarControls["S&&P Capital I&Q"] as Microsoft.Office.Core.CommandBarPopup;
                    var addInControls = addInCommandBarPopup.Controls;
                    // Command bar control collections count from one, so this is the first control
                    // of the add-in popup.
                    var buttonBarPopup = addInControls[1];
                    var buttonCmdPopup = (buttonBarPopup as Microsoft.Office.Core.CommandBarPopup);
                    var controls = buttonCmdPopup.Controls;
                    ohm.Add(commandBars);
                    ohm.Add(menuBar);
                    ohm.Add(addInCommandBarPopup);
                    ohm.Add(addInControls);
                    ohm.Add(buttonBarPopup);
                    ohm.Add(mBarControls);
                    ohm.Add(buttonCmdPopup);
                    ohm.Add(controls);
                    //find the command bar control that matches the specified text and execute it
                    foreach (Microsoft.Office.Core.CommandBarControl control in controls)
                    {
                        if (control.Caption.Equals(text))
                        {
                            control.Execute();
                        }
                        ohm.Add(control);
                    }
                }
            }
            catch (Exception e)
            {
                FENDALIO.Logging.Logger.Default.Error("CommandBar Missing: " + text + "Exception: " + e?.ToString());
            }
        }  
    }
}
