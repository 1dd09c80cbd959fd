/*
 * Shows a quick key conflict prompt. Show builds the window, sets a view model that wraps the
 * adapter as its DataContext, and opens it through ShowOfficeForm. The view model reads the
 * remind-me interval from the adapter once, at construction. It uses that interval to pick the
 * reminder caption. When the window is closed through CloseCommand with RemindMeLater ticked, it
 * hands the same interval back to the adapter before closing. RemindMeLater always starts
 * unticked.
 */
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using System.Windows;
using System.Windows.Input;
using FENDALIO.Utilities;

namespace MITEZA.OfficeToolsManagerUi.QuickKeyConflictPrompt
{
    public partial class QuickKeyConflictPrompt : BaseOfficeWPFHost
    {
        public static void Show(IQuickKeyConflictAdapter adapter)
        {
            QuickKeyConflictPrompt view = new QuickKeyConflictPrompt();
            view.DataContext = new QuickKeyConflictPromptViewModel(adapter);
            view.ShowOfficeForm();
        }

        public QuickKeyConflictPrompt() : base(ResourceStrings.OTM_QuickKeyConflictUI_Title)
        {
            InitializeComponent();
            FormSize = new Size(525, 450);
        }
    }

    public class QuickKeyConflictPromptViewModel : BaseViewModel
    {
        /// <summary>
        /// Design-time constructor, backed by a mock adapter.
        /// </summary>
        public QuickKeyConflictPromptViewModel() : this(new MockQuickKeyConflictAdapter())
        {
        }
        /// <summary>
        /// An interval equal to this value selects the one-day caption instead of the formatted
        /// one.
        /// </summary>
        private readonly int LAST_TIME_INTERVAL = 1;
        public QuickKeyConflictPromptViewModel(IQuickKeyConflictAdapter adapter)
        {
            this.Adapter = adapter;
            this.CloseCommand = new RelayCommand<BaseOfficeWPFHost>(CloseWindow);
            this.RemindMeLater = false;
            // Read only here. RemindMeLaterText raises no change notification, so the caption
            // reflects the interval at construction.
            _remindMeTimeInterval = this.Adapter.GetRemindMeTimeInterval();
        }

        public IQuickKeyConflictAdapter Adapter { get; protected set; }

        private bool _remindMeLater;
        public bool RemindMeLater
        {
            get { return _remindMeLater; }
            set
            {
                if (_remindMeLater != value)
                {
                    _remindMeLater = value;
                    OnPropertyChanged(nameof(RemindMeLater));
                }
            }
        }

        private int _remindMeTimeInterval;
        public string RemindMeLaterText
        {
            get
            {
                string remindMeLaterText = "";
                // For example, an interval of 1 gives the one-day string, while 3 is inserted into
                // the formatted string.
                if(_remindMeTimeInterval == LAST_TIME_INTERVAL)
                {
                    remindMeLaterText = ResourceStrings.QuickKeyConflictRemindMeLater_1Day;
                }
                else
                {
                    remindMeLaterText = string.Format(ResourceStrings.QuickKeyConflictRemindMeLater, _remindMeTimeInterval);
                }

                return remindMeLaterText;
            }
        }

        public ICommand CloseCommand { get; private set; }
        /// <summary>
        /// The command parameter must be the hosting window, because Close is called on it in every
        /// case. With RemindMeLater unticked, the adapter is not told anything.
        /// </summary>
        private void CloseWindow(BaseOfficeWPFHost prompt)
        {
            if (RemindMeLater)
            {
                this.Adapter.SetRemindMeAgain(_remindMeTimeInterval);
            }
            prompt.Close();
        }
    }
}
