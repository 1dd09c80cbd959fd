using System;
using FENDALIO.ComWrappers;
using FENDALIO.Logging;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Excel application class for selections
    /// </summary>
    public class Selection : ComWrapper<object>
    {
        #region Construction
        /// <summary>
        /// Creates a wrapper around the selected object, taking one from the wrapper pool when available.
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns></returns>
        public static Selection CreateWrapper(object wrappedObject)
        {
            // Pooled factory. The wrapped object can be any selection type, so the typed accessors
            // below are used to inspect it.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(Selection)) as Selection;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Selection(wrappedObject);
            }
            return wrapper;
        }

        /// <summary>
        /// Returns the underlying excel object of this selection
        /// </summary>
        /// <returns></returns>
        public object GetUnsafeSelection()
        {
            // Returns the raw COM object without taking an extra reference, so the caller must not
            // release it.
            return WrappedObject;
        }

        /// <summary>
        /// selects the item using excel's API
        /// </summary>
        public void Select()
        {
            object obj = this.WrappedObject;
            // The selection is untyped, so Select is late-bound through reflection. It throws if
            // the object has no Select member.
            obj.GetType().InvokeMember("Select",
                                        System.Reflection.BindingFlags.InvokeMethod,
                                        null,
                                        obj,
                                        null);
        }

        private Selection(object wrappedObject) : base(wrappedObject) { }
        #endregion

        #region Properties

        public Application Application
        {
            get
            {
                try
                {
                    // The Application property is read by late binding because the concrete
                    // selection type is unknown.
                    return ExcelWrappers.Application.CreateWrapper((Microsoft.Office.Interop.Excel.Application)WrappedObject.GetType().InvokeMember("Application",
                                                               System.Reflection.BindingFlags.GetProperty,
                                                               null,
                                                               WrappedObject,
                                                               null));

                }
                catch (System.Exception e)
                {
                    // Any failure is logged and turned into null, so callers must check for null.
                    Logger.Default.Error(e);
                    return null;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// true if current selection is a range, irrespective of if its 1 cell or multiple cells,
        /// false otherwise
        /// </summary>
        /// <returns></returns>
        public bool IsXlRange()
        {
            return WrappedObject is Microsoft.Office.Interop.Excel.Range;
        }

        /// <summary>
        /// Returns true if the current selection is a range
        /// irrespective of if its 1 cell or multiple cells
        /// returns false if the current selection is not a range
        /// returns true and outputs the selected range in parameter, if the current selection is a range
        /// 
        /// You should call Dispose on the range once, after you
        /// are done using it
        /// </summary>
        /// <param name="selectedRange"></param>
        /// <returns></returns>
        public bool TryGetRange(out Range selectedRange)
        {
            if (IsXlRange())
            {
                // An extra reference is added to the runtime callable wrapper first, so disposing
                // the returned Range does not release the COM object this Selection still holds.
                Microsoft.Office.Interop.Excel.Range xlRange = ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Microsoft.Office.Interop.Excel.Range;                
                selectedRange = Range.CreateWrapper(xlRange);
                return true;
            }
            else
            {
                selectedRange = null;
                return false;
            }
        }

        /// <summary>
        /// true if current selection is a Picture, false otherwise
        /// </summary>
        /// <returns></returns>
        public bool IsXlPicture()
        {
            return WrappedObject is Microsoft.Office.Interop.Excel.Picture;
        }

        /// <summary>
        /// Returns true if the current selection is a Picture
        /// returns false if the current selection is not a Picture
        /// returns true and outputs the selected Picture in parameter, if the current selection is a Picture
        /// 
        /// You should call Dispose on the Picture once, after you
        /// are done using it
        /// </summary>
        /// <param name="selectedPicture"></param>
        /// <returns></returns>
        public bool TryGetPicture(out Picture selectedPicture)
        {
            if (IsXlPicture())
            {
                // The extra reference lets the Picture wrapper and this Selection be disposed
                // independently of each other.
                Microsoft.Office.Interop.Excel.Picture xlPicture = ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Microsoft.Office.Interop.Excel.Picture;
                selectedPicture = Picture.CreateWrapper(xlPicture);
                return true;
            }
            else
            {
                selectedPicture = null;
                return false;
            }
        }

        /// <summary>
        /// true if current selection is a shape range, false otherwise
        /// </summary>
        /// <returns></returns>
        public bool IsXlShapeRange()
        {
            return WrappedObject is Microsoft.Office.Interop.Excel.ShapeRange;
        }

        /// <summary>
        /// Returns true if the current selection is a shape range
        /// returns false if the current selection is not a shape range
        /// returns true and outputs the selected shape range in parameter, if the current selection is a shape range
        /// 
        /// You should call Dispose on the shape range once, after you
        /// are done using it
        /// </summary>
        /// <param name="selectedShapeRange"></param>
        /// <returns></returns>
        public bool TryGetShapeRange(out ShapeRange selectedShapeRange)
        {
            if (IsXlShapeRange())
            {
                // The reference count goes up so the new ShapeRange wrapper owns its own
                // reference.
                var xlShapeRange = ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Microsoft.Office.Interop.Excel.ShapeRange;
                selectedShapeRange = ShapeRange.CreateWrapper(xlShapeRange);
                return true;
            }
            else if(WrappedObject is Microsoft.Office.Interop.Excel.DrawingObjects)
            {
                // When the selection is a DrawingObjects, its ShapeRange is returned instead. The
                // temporary DrawingObjects wrapper is disposed here, while the ShapeRange it
                // produced is handed on to the caller.
                using(var drawingObjects = DrawingObjects.CreateWrapper(ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Microsoft.Office.Interop.Excel.DrawingObjects))
                {
                    selectedShapeRange = drawingObjects.ShapeRange;
                    return true;
                }
            }
            else
            {
                selectedShapeRange = null;
                return false;
            }
        }

        /// <summary>
        /// On success the caller owns the returned DrawingObjects and must dispose it. On failure
        /// the output is null.
        /// </summary>
        public bool TryGetDrawingObjects(out DrawingObjects selectedShapeRange)
        {
            selectedShapeRange = null;
            if (WrappedObject is Microsoft.Office.Interop.Excel.DrawingObjects)
            {
                var xlDrawingObjects = ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Microsoft.Office.Interop.Excel.DrawingObjects;
                selectedShapeRange = DrawingObjects.CreateWrapper(xlDrawingObjects);
                return true;
            }
            return false;
        }

        /// <summary>
        /// true if current selection is a Chart, false otherwise
        /// </summary>
        /// <returns></returns>
        public bool IsXlChart()
        {
            return WrappedObject is Microsoft.Office.Interop.Excel.Chart;
        }

        /// <summary>
        /// Returns true if the current selection is a Chart
        /// returns false if the current selection is not a Chart
        /// returns true and outputs the selected Chart in parameter, if the current selection is a Chart
        /// 
        /// You should call Dispose on the Chart once, after you
        /// are done using it
        /// </summary>
        /// <param name="selectedChart"></param>
        /// <returns></returns>
        public bool TryGetChart(out Chart selectedChart)
        {
            if (IsXlChart())
            {
                // The extra reference matches the one the Chart wrapper releases on dispose.
                Microsoft.Office.Interop.Excel.Chart xlChart = ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Microsoft.Office.Interop.Excel.Chart;
                selectedChart = Chart.CreateWrapper(xlChart);
                return true;
            }
            else
            {
                selectedChart = null;
                return false;
            }
        }

        /// <summary>
        /// true if current selection is a ChartArea, false otherwise
        /// </summary>
        /// <returns></returns>
        public bool IsXlChartArea()
        {
            return WrappedObject is Microsoft.Office.Interop.Excel.ChartArea;
        }

        /// <summary>
        /// Returns true and outputs the selected ChartArea in parameter, if the current selection is a ChartArea,
        /// false otherwise
        /// 
        /// You should call Dispose on the ChartArea once, after you
        /// are done using it
        /// </summary>
        /// <param name="selectedChartArea"></param>
        /// <returns></returns>
        public bool TryGetChartArea(out ChartArea selectedChartArea)
        {
            if (IsXlChartArea())
            {
                // The extra reference keeps this Selection's own reference valid after the
                // ChartArea wrapper is disposed.
                Microsoft.Office.Interop.Excel.ChartArea xlChartArea = ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Microsoft.Office.Interop.Excel.ChartArea;
                selectedChartArea = ChartArea.CreateWrapper(xlChartArea);
                return true;
            }
            else
            {
                selectedChartArea = null;
                return false;
            }
        }

        /// <summary>
        /// true if current selection is a ChartObject, false otherwise
        /// </summary>
        /// <returns></returns>
        public bool IsXlChartObject()
        {
            return WrappedObject is Microsoft.Office.Interop.Excel.ChartObject;
        }

        /// <summary>
        /// Returns true and outputs the selected ChartObject in parameter, if the current selection is a ChartObject,
        /// false otherwise
        /// 
        /// You should call Dispose on the ChartObject once, after you
        /// are done using it
        /// </summary>
        /// <param name="selectedChartObject"></param>
        /// <returns></returns>
        public bool TryGetChartObject(out ChartObject selectedChartObject)
        {
            if (IsXlChartObject())
            {
                // The extra reference lets the returned ChartObject be disposed independently of
                // this Selection.
                Microsoft.Office.Interop.Excel.ChartObject xlChartObject = ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Microsoft.Office.Interop.Excel.ChartObject;
                selectedChartObject = ChartObject.CreateWrapper(xlChartObject);
                return true;
            }
            else
            {
                selectedChartObject = null;
                return false;
            }
        }

        /// <summary>
        /// true if current selection is a ChartObjects, false otherwise
        /// </summary>
        /// <returns></returns>
        public bool IsXlChartObjects()
        {
            return WrappedObject is Microsoft.Office.Interop.Excel.ChartObjects;
        }

        /// <summary>
        /// Returns true and outputs the selected ChartObjects in parameter, if the current selection is a ChartObjects,
        /// false otherwise
        /// 
        /// You should call Dispose on the ChartObjects once, after you
        /// are done using it
        /// </summary>
        /// <param name="selectedChartObjects"></param>
        /// <returns></returns>
        public bool TryGetChartObjects(out ChartObjects selectedChartObjects)
        {
            if (IsXlChartObjects())
            {
                // The extra reference is balanced by disposing the returned ChartObjects.
                Microsoft.Office.Interop.Excel.ChartObjects xlChartObjects = ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Microsoft.Office.Interop.Excel.ChartObjects;
                selectedChartObjects = ChartObjects.CreateWrapper(xlChartObjects);
                return true;
            }
            else
            {
                selectedChartObjects = null;
                return false;
            }
        }

        /// <summary>
        /// true if current selection is a TextBox, false otherwise
        /// </summary>
        /// <returns></returns>
        public bool IsXlTextBox(){
            return WrappedObject is Microsoft.Office.Interop.Excel.TextBox;
        }

        /// <summary>
        /// Returns true if the current selection is a TextBox
        /// returns false if the current selection is not a TextBox
        /// returns true and outputs the selected TextBox in parameter, if the current selection is a TextBox
        /// 
        /// You should call Dispose on the TextBox once, after you
        /// are done using it
        /// </summary>
        /// <param name="selectedTextBox"></param>
        /// <returns></returns>
        public bool TryGetTextBox(out TextBox selectedTextBox)
        {
            if (IsXlTextBox())
            {
                // The extra reference lets the returned TextBox be disposed independently of this
                // Selection.
                Microsoft.Office.Interop.Excel.TextBox xlTextBox = ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Microsoft.Office.Interop.Excel.TextBox;
                selectedTextBox = TextBox.CreateWrapper(xlTextBox);
                return true;
            }
            else
            {
                selectedTextBox = null;
                return false;
            }
        }

        /// <summary>
        /// checks to see if the current sleected object is an object which as a type
        /// Microsoft.Office.Interop.Excel.Range; if it has then it returns by ref parameter the
        /// formula for the first cell in the range. Otherwise it returns null
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        public bool TryGetCellFormula(out string formula)
        {
            Range range = null;

            if (this.TryGetRange(out range))
            {
                // Disposing the range here releases the extra reference that TryGetRange added.
                using (range)
                {
                    // For a range of several cells, Formula may return an array, so the formula
                    // of its first cell is taken.
                    object value = range.Formula;
                    var cells = value as Array;
                    if (cells != null)
                        value = cells.GetValue(cells.GetLowerBound(0), cells.GetLowerBound(1));
                    formula = value.ToString();
                    return true;
                }
            }
            else
            {
                formula = null;
                return false;
            }
        }

        /// <summary>
        /// If only a shape is selected it identifies the shape by its name and then returns the shape from the 
        /// list and returns it as an object. Otherwise it returns null
        /// </summary>
        /// <returns></returns>
        public Shape GetSelectedDrawingShapeByName()
        {
            Shape drawingBoard = null;
            try
            {
                // The selected object's Name is read by late binding. Selections that have no Name
                // throw, and that lands in the catch below, which returns null.
                string shapeName = WrappedObject.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty,
                                                                        null, WrappedObject, null).ToString();

                using (var activeSheet = (Worksheet)this.Application.GetActiveSheet())
                {
                    using (Shapes shapes = activeSheet.Shapes)
                    {
                        // Every shape being enumerated is disposed. The match is cloned so that
                        // the returned wrapper outlives the using block.
                        foreach (Shape shape in shapes)
                        {
                            using (shape)
                            {
                                if (shape.Name == shapeName)
                                {
                                    drawingBoard = shape.Clone();
                                    return drawingBoard;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            // This returns null whenever no shape matched, or whenever any step above threw,
            // because the catch swallows every exception.
            return drawingBoard;
        }
        #endregion
    }
}
