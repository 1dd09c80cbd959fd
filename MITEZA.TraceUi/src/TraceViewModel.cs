/*
 * Wraps one type-specific trace view model, for precedents or dependents, for a workbook window
 * and forwards its Title, RefreshTooltip and Type to bindings. Refresh either reruns the current
 * trace or, when a different type is requested, builds a replacement. The private setter disposes
 * the outgoing view model and raises change notices for every forwarded property.
 * ErrorMessageViewModel is a separate holder for one notifying message text.
 */
using System;
using FENDALIO.ExcelWrappers;
using MITEZA.ExcelWrappers;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using MITEZA.Trace;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Holds one message string and raises PropertyChanged for Text whenever it is assigned,
    /// including in the constructor.
    /// </summary>
    internal class ErrorMessageViewModel : NotifyPropertyChanged
    {
        string _text;
        public ErrorMessageViewModel(string text)
        {
            Text = text;
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }
    }

    public class TraceViewModel : NotifyPropertyChanged, IDisposable
    {
        private PubSubManager _pubSub;
        private string _workbookWindowHandle;
        public ITraceViewModel _typeSpecificViewModel;
        ITraceHelper _helper { get; }

        public TraceType Type { get { return this._typeSpecificViewModel.Type; } }

        public TraceViewModel(string workbookWindowHandle, TraceType type, PubSubManager pubSub)
        {
            this._pubSub = pubSub;
            this._workbookWindowHandle = workbookWindowHandle;
            TypeSpecificViewModel = this.GetTypeSpecificViewModel(type, pubSub);
        }

        private ITraceViewModel GetTypeSpecificViewModel(TraceType type, PubSubManager pubSub)
        {
            if (type == TraceType.Precedents)
            {
                var precedentsTracer = new TracePrecedentsViewModel(this._workbookWindowHandle, pubSub);
                // If our top element is a Formula Cell that has no computational precedents, then bail out.
                FormulaCellViewModel fCell = precedentsTracer.RootCellViewModel as FormulaCellViewModel;
                // A root that is not a formula cell, or whose formula tree has no display element,
                // throws NoSelectionException, so the constructor or Refresh throws and the
                // current view model stays in place.
                if (fCell == null || !fCell.FormulaTree.ContainsDisplayElement)
                    throw new NoSelectionException(ResourceStrings.Excel_ShortCutKeys_TracePrecedents_NoRefs);
                return precedentsTracer;
            }
            // Every type other than Precedents gets a dependents view model, with no selection
            // check.
            return new TraceDependentsViewModel(this._workbookWindowHandle, pubSub);
        }


        public string Title
        {
            get
            {
                return this.TypeSpecificViewModel.Title;
            }
        }

        public string RefreshTooltip
        {
            get
            {
                return this.TypeSpecificViewModel.RefreshTooltip;
            }
        }

        public string SettingsTooltip
        {
            get
            {
                return ResourceStrings.Trace_SettingsToolTip;
            }
        }
        
        // change the type of this, causing the whole tree to be reset and refreshed.
        internal void Refresh(TraceType? type)
        {
            // Example: a Dependents view asked for Precedents is replaced; asked for Dependents or
            // null, it only reruns RefreshTrace.
            if (type != null && this._typeSpecificViewModel.Type != type)
                this.TypeSpecificViewModel = this.GetTypeSpecificViewModel((TraceType)type, this._pubSub);
            else
                this._typeSpecificViewModel.RefreshTrace();
        }

        public ITraceViewModel TypeSpecificViewModel
        {
            get
            {
                return _typeSpecificViewModel;
            }
            private set
            {
                // The old view model is disposed before the new one is stored and before bindings
                // are told about it.
                if (_typeSpecificViewModel != null)
                    _typeSpecificViewModel.Dispose();

                _typeSpecificViewModel = value;
                OnPropertyChanged("TypeSpecificViewModel");
                // Title, RefreshTooltip and Type read through the type-specific view model, so
                // they are announced along with it.
                OnPropertyChanged("Title");
                OnPropertyChanged("RefreshTooltip");
                OnPropertyChanged("Type");
            }
        }

        public void Dispose()
        {
            if (_typeSpecificViewModel != null)
                _typeSpecificViewModel.Dispose();
        }
    }
}
