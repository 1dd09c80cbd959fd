using FENDALIO.Exceptions;
using FENDALIO.ExcelLinking;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using System;

namespace MITEZA.OfficeLinking
{
    /// <summary>
    /// This class implements the Task that need to be performed while Sending content from excel to PowerPoint or Word or Outlook
    /// </summary>
    public class ExcelSelectionValidationAutomationAction : ExcelStateValidationAutomationAction
    {
        #region Fields

        /// <summary>
        /// Excel's Application Handle
        /// </summary>
        protected Application _application;

        /// <summary>
        /// Destination type of the Action
        /// </summary>
        private DestinationType _destinationType;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for Action
        /// </summary>
        /// <param name="application">Excel's Application Handle</param>
        /// <param name="activityTypeId">ActivityTypeId</param>
        /// <param name="category">Category</param>
        /// <param name="dt">Destination Type</param>
        public ExcelSelectionValidationAutomationAction(Application application,
                                                        string activityTypeId,
                                                        string category,
                                                        DestinationType dt = DestinationType.Download)
            : base(new ExcelAutomationContext(application), activityTypeId, category)
        {
            // Shared with derived classes, which read the Excel selection and set
            // SendToPPT_InProgress through this field.
            _application = application;
            _destinationType = dt;
        }

        #endregion

        #region Automation Pipeline Methods

        /// <summary>
        /// Pre Automation Tasks
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // A failed validation throws for Picture, Table and Text; for other destination types
            // the run continues.
            if (!ValidateSelection())
                DisplayInvalidSelectionToastMessage();
        }

        /// <summary>
        /// Automation Task
        /// </summary>
        protected override void AutomationTask()
        {
            // Runs the base task first, then copies the selection onto the link clipboard that the
            // Word and PowerPoint pastes read from.
            base.AutomationTask();

            //Perform the Copy Operation
            ExcelLinkManager.Copy(_application);
        }

        /// <summary>
        /// Can the action execute
        /// </summary>
        /// <returns>true if the action can execute</returns>
        protected override bool CanExecute()
        {
            // The whole decision about whether the action can run rests on the current selection.
            return ValidateSelection();
        }

        /// <summary>
        /// Validate Selection
        /// </summary>
        /// <returns>Returns if the Selection is valid</returns>
        private bool ValidateSelection()
        {
            using (Selection selection = _application.Selection)
            {
                if (selection != null)
                {
                    Range selectedRange = null;
                    //Checks whether the selection is a valid selection for supported copy elements
                    //Checks if the Range is valid for copy => None of the Cells are Locked With Password
                    if (selection.TryGetRange(out selectedRange))
                    {
                        using (selectedRange)
                        {
                            // A range that is not valid for copy is rejected before the areas are
                            // inspected.
                            if (!selectedRange.IsValidForCopy)
                                return false;

                            //Ungroup Columns/Rows causes XL crash
                            //Any selection in a outlined sheet will only have ONE Area                            
                            //If the areas count is more than 1, then the selection is not valid for any Link
                            using (Areas areas = selectedRange.Areas)
                            {
                                // A multi-area selection is allowed only for picture, text and
                                // chart links; table and download links need a single rectangular
                                // area.
                                if (areas.Count > 1)
                                {
                                    switch (_destinationType)
                                    {
                                        //Disable Table and Download links with Multiple Selections
                                        case DestinationType.TableRowsAsColumns:
                                        case DestinationType.TableColumnsAsColumns:
                                        case DestinationType.Download:
                                        // Other destination types fall through and are still
                                        // checked for merged cells below.
                                        case DestinationType.DownloadScreenshot:
                                            {
                                                return false;
                                            }
                                    }
                                }

                            }


                            // PRB41739 Mergecell support for textlink : Paste as text should fail in copying merged cells.
                            // adding the check for unsupported content
                            if (selectedRange.MergeCellsAggregated == FENDALIO.OfficeWrappers.OfficeWrapperEnums.AggregatedBoolResult.ConsistentFalse && selectedRange.CellCount > 1 && _destinationType == DestinationType.Text)
                            {
                                // Text links reject a multi-cell range whose merge state reads
                                // ConsistentFalse.
                                return false;
                            }
                            return true;
                        }
                    }//If
                    else if (AreAllSelectedShapesCharts())
                    {
                        //If it is a chart - add support for rows as column link
                        switch (_destinationType)
                        {
                            //Disable the Table and Download links if a chart is selected
                            case DestinationType.TableRowsAsColumns:
                            // A chart selection cannot back table or download links.
                            case DestinationType.TableColumnsAsColumns:
                            case DestinationType.Download:
                            case DestinationType.DownloadScreenshot:
                                return false;
                            default:
                                break;
                        }
                        // Any other destination, including Chart, Picture and Text, is accepted
                        // for a chart selection.
                        return true;
                    }
                } //If
            } //Using
            // Reached when there is no selection, or when the selection is neither a range nor all
            // charts.
            return false;
        }

        /// <summary>
        /// To Check if all Selected Shapes are Charts
        /// </summary>
        /// <returns>True if selected shapes are charts</returns>
        private bool AreAllSelectedShapesCharts()
        {
            // Assigned only by TryGetShapeRange inside the catch.
            ShapeRange shapeRange;
            using (Selection selection = _application.Selection)
            {
                if (selection != null)
                {
                    try
                    {
                        //Try getting a handle to the active chart.
                        //If another selection is active, Exception will be thrown.
                        //Catch it and proceed with checking if all the shapes selected are charts
                        using (Application app = selection.Application)
                        {
                            using (Chart activeChart = app.GetActiveChart())
                            {
                                // An active chart counts as an all-chart selection without looking
                                // at individual shapes.
                                return true;
                            }
                        }
                    }
                    catch (NoActiveChartException)
                    {
                        // Reached only when no chart is active; then every selected shape must be
                        // a chart.
                        if (selection.TryGetShapeRange(out shapeRange))
                        {
                            using (shapeRange)
                            {
                                foreach (Shape shape in shapeRange)
                                {
                                    using (shape)
                                    {
                                        //Lets not take into consideration OLE Objects.
                                        if (shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelShapeType.Chart)
                                            continue;
                                        // The first shape that is not a chart ends the loop;
                                        // shapes disposed via using before returning.
                                        return false; //If any of the shapes is not a chart
                                    }
                                }
                            }
                        } // if (selection.TryGetShapeRange(out shapeRange))
                        else
                        {
                            return false;
                        }
                    }
                } // if (selection != null)
            }
            // Also reached with a null selection or an empty shape range, which both count as all
            // charts here.
            return true;
        }

        private bool CheckIfWorkBookIsSaved()
        {
            Workbook workbook = null;
            try
            {
                bool checkResult = true;
                // With no active workbook the result stays true; only a workbook with a null
                // wrapper or an empty path counts as unsaved.
                if (_application.TryGetActiveWorkbook(out workbook))
                {
                    using (workbook)
                    {
                        if (workbook.IsUnderlyingWrapperNull() || string.IsNullOrEmpty(workbook.Path))
                        {
                            checkResult = false;
                        }
                    }
                }
                return checkResult;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            finally
            {
                // Disposed a second time after the using block; the wrapper is expected to
                // tolerate that.
                if (workbook != null)
                    workbook.Dispose();
            }
        }

        /// <summary>
        /// To Display a Toast Notification if selection is not valid
        /// </summary>
        public void DisplayInvalidSelectionToastMessage()
        {
            // Despite the name, this throws for Picture, Table and Text, and the message is shown
            // later by HandleExceptions; other types return without doing anything.
            switch (_destinationType)
            {
                case DestinationType.Picture:
                    throw new ExcelToPptException(ResourceStrings.SendToPptWord_InvalidSelection_Picture);
                case DestinationType.TableRowsAsColumns:
                case DestinationType.TableColumnsAsColumns:
                    throw new ExcelToPptException(ResourceStrings.SendToPptWord_InvalidSelection_Table);
                case DestinationType.Text:
                    throw new ExcelToPptException(ResourceStrings.SendToPptWord_InvalidSelection_Text);
            }
        }

        protected override void HandleExceptions(Exception e)
        {
            // Every listed destination type gets the same error toast; for any other type the
            // exception is swallowed with no message.
            if (e is ExcelToPptException)
            {
                switch (_destinationType)
                {
                    case DestinationType.Picture:
                        ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Error);
                        break;
                    case DestinationType.TableRowsAsColumns:
                    case DestinationType.TableColumnsAsColumns:
                        ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Error);
                        break;
                    case DestinationType.Text:
                        ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Error);
                        break;
                }
            }
            else if (e is ExcelToWordException)
            {
                // Word-side failures raised by the derived action are shown as errors here.
                ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Error);
            }
            else if (e is WorkbookNotValidForCopyException)
                return;
            else if (e is WordSelectionOutsideOfBoundsException)
            {
                ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Error);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }

        #endregion
    }
}
