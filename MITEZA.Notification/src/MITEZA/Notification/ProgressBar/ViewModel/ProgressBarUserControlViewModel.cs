/*
 * View model for a progress display: three flags choose whether percentage, slide or page number,
 * and time are shown, and four strings plus a title carry the text. Every property reads or writes
 * its backing field while holding the one shared lock object, then raises PropertyChanged with its
 * own name after the lock is released. Two properties change values on the way through: Title is
 * upper-cased when read, and Percentage gets " %" appended when set.
 */
using MITEZA.Notification.Util;
using System;
using System.ComponentModel;

namespace MITEZA.Notification.ProgressBar.ViewModel
{
    public class ProgressBarUserControlViewModel : INotifyPropertyChanged, IViewModelBase
    {
        #region Private properties

        private string _title;
        private string _subTitle;
        private string _slideOrPageNumber;
        private string _time;
        private string _percentage;
        /// <summary>
        /// One lock object for all eight backing fields, so a read never sees a field half way
        /// through a write from another thread; it guards only the field access, not the change
        /// notification.
        /// </summary>
        private object synchObj = new Object();        
        /// <summary>
        /// All three visibility flags start true, so every part is shown until a caller sets a flag
        /// to false.
        /// </summary>
        private bool _isPercentageVisible = true;
        private bool _isSlideOrPageNumberVisible = true;
        private bool _isTimeVisible = true; 
        #endregion

        #region Public Properties
        public bool isPercentageVisible
        {
            get
            {
                bool value = false;
                lock (synchObj)
                {
                    value = _isPercentageVisible;
                }
                return value;
            }
            set
            {
                lock (synchObj)
                {
                    _isPercentageVisible = value;
                }
                // Raised after the lock is released, so handlers never run while the lock is held;
                // the name string must match the property exactly, including the lower-case "is",
                // or bindings will not refresh.
                OnPropertyChanged("isPercentageVisible");
            }
        }

        public bool isSlideOrPageNumberVisible
        {
            get
            {
                bool value = false;
                lock (synchObj)
                {
                    value = _isSlideOrPageNumberVisible;
                }
                return value;
            }
            set
            {
                lock (synchObj)
                {
                    _isSlideOrPageNumberVisible = value;
                }
                OnPropertyChanged("isSlideOrPageNumberVisible");
            }
        }

        public bool isTimeVisible
        {
            get
            {
                bool value = false;
                lock (synchObj)
                {
                    value = _isTimeVisible;
                }
                return value;
            }
            set
            {
                lock (synchObj)
                {
                    _isTimeVisible = value;
                }
                OnPropertyChanged("isTimeVisible");
            }
        }

        public string Title
        {
            get
            {
                string value = "";
                lock (synchObj)
                {
                    value = _title;
                }
                // Upper-casing happens on read, so the stored value keeps its case: storing "slide
                // export" gives "SLIDE EXPORT" here, using the current culture's rules. A null
                // title is returned as null, not upper-cased.
                return value != null ? value.ToUpper() : value;
            }
            set
            {
                lock (synchObj)
                {
                    _title = value;
                }
                OnPropertyChanged("Title");
            }
        }

        public string SubTitle
        {
            get
            {
                string value = "";
                lock (synchObj)
                {
                    value = _subTitle;
                }
                return value;
            }
            set
            {
                lock (synchObj)
                {
                    _subTitle = value;
                }
                OnPropertyChanged("SubTitle");
            }
        }

        public string SlideOrPageNumber
        {
            get
            {
                string value = "";
                lock (synchObj)
                {
                    value = _slideOrPageNumber;
                }
                return value;
            }
            set
            {
                lock (synchObj)
                {
                    _slideOrPageNumber = value;
                }
                OnPropertyChanged("SlideOrPageNumber");
            }
        }

        public string Time
        {
            get
            {
                string value = "";
                lock (synchObj)
                {
                    value = _time;
                }
                return value;
            }
            set
            {
                lock (synchObj)
                {
                    _time = value;
                }
                OnPropertyChanged("Time");
            }
        }

        public string Percentage
        {
            get
            {
                string value = "";
                lock (synchObj)
                {
                    value = _percentage;
                }
                return value;
            }
            set
            {
                lock (synchObj)
                {
                    // The suffix is added on every set: "45" is stored as "45 %", and null becomes
                    // " %". The getter returns the suffixed text, so writing the read value back
                    // gives "45 % %".
                    _percentage = value + " %";
                }
                OnPropertyChanged("Percentage");
            }
        }

        #region "INotifyPropertyChanged Members"
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #endregion

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
