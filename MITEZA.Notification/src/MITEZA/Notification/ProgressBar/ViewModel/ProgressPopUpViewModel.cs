/*
 * View model for the progress popup's placement and state: a rectangle, height, width, vertical
 * and horizontal offsets, whether it is open, and the view model of the content it shows. Each
 * property uses the same pattern as the progress bar's view model: the field is read or written
 * under one shared lock, then PropertyChanged is raised with the property's name after the lock is
 * released. No relationship is kept between Rectangle and the separate Height, Width and offset
 * values; each one is set on its own.
 */
using MITEZA.Notification.Util;
using System;
using System.ComponentModel;
using System.Windows;

namespace MITEZA.Notification.ProgressBar.ViewModel
{
    //Add Binding for Progress Pop Up.This will have bindings for PopUp Position and Size
    public class ProgressPopUpViewModel : INotifyPropertyChanged
    {
       #region Private variables
        /// <summary>
        /// Rect is a value type, so the getter hands back a copy; changing a field of that copy
        /// leaves the stored rectangle alone, and callers must assign a whole new Rect.
        /// </summary>
        private Rect _rectangle;
        private double _height;
        private double _width;
        private double _verticalOffset;
        private double _horizonalOffset;
        /// <summary>
        /// Holds the content's view model; ProgressBarUserControlViewModel implements
        /// IViewModelBase, so it can be assigned here.
        /// </summary>
        private IViewModelBase _loadedControl;
        private bool _isOpen;
        private object synchObj = new Object();
        #endregion
        #region Public Properties
        public Rect Rectangle
        {
            get
            {
                // The empty Rect is only an initial value and is replaced by the stored field
                // inside the lock.
                Rect value = new Rect();
                lock (synchObj)
                {
                    value = _rectangle;
                }
                return value;
            }

            set
            {
                lock (synchObj)
                {
                    _rectangle = value;
                }
                OnPropertyChanged("Rectangle");
            }
        }
        public double Height
        {
            get
            {
                double value = 0;
                lock (synchObj)
                {
                    value = _height;
                }
                return value;
            }

            set
            {
                lock (synchObj)
                {
                    _height = value;
                }
                OnPropertyChanged("Height");
            }
        }

        public double Width
        {
            get
            {
                double value = 0;
                lock (synchObj)
                {
                    value = _width;
                }
                return value;
            }

            set
            {
                lock (synchObj)
                {
                    _width = value;
                }
                OnPropertyChanged("Width");
            }
        }

        public double VerticalOffset
        {
            get
            {
                double value = 0;
                lock (synchObj)
                {
                    value = _verticalOffset;
                }
                return value;
            }

            set
            {
                lock (synchObj)
                {
                    _verticalOffset = value;
                }
                OnPropertyChanged("VerticalOffset");
            }
        }

        /// <summary>
        /// The property name is spelled "HorizonalOffset"; binding paths and the notification
        /// string must use that same spelling or updates will not reach the view.
        /// </summary>
        public double HorizonalOffset
        {
            get
            {
                double value = 0;
                lock (synchObj)
                {
                    value = _horizonalOffset;
                }
                return value;
            }

            set
            {
                lock (synchObj)
                {
                    _horizonalOffset = value;
                }
                OnPropertyChanged("HorizonalOffset");
            }
        }

        public IViewModelBase LoadedControl
        {
            get
            {
                IViewModelBase value = null;
                lock (synchObj)
                {
                    value = _loadedControl;
                }
                return value;
            }

            set
            {
                lock (synchObj)
                {
                    _loadedControl = value;
                }
                OnPropertyChanged("LoadedControl");
            }
        }

        /// <summary>
        /// Starts false, so the popup stays closed until a caller sets this to true.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                bool value = false;
                lock (synchObj)
                {
                    value = _isOpen;
                }
                return value;
            }

            set
            {
                lock (synchObj)
                {
                    _isOpen = value;
                }
                // Raised after the lock is released, so a handler that reads IsOpen back does so
                // outside the setter's lock.
                OnPropertyChanged("IsOpen");
            }
        }
        #endregion

        #region "INotifyPropertyChanged Members"
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        protected void OnPropertyChanged(string name)
        {
            // A local copy of the delegate keeps a handler removed on another thread from causing
            // a null call between the check and the invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
