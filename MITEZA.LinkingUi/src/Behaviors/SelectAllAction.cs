/*
 * A trigger action for WPF that acts on the TextBox in FocusTarget whenever its trigger fires: it
 * either focuses the TextBox and selects all of its text, or clears its selection, as chosen by
 * SelectAll.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace MITEZA.LinkingUi.Behaviors
{
    class SelectAllAction : TriggerAction<DependencyObject>
    {
        #region DP
        /// <summary>
        /// The default is null, and while it stays null Invoke does nothing.
        /// </summary>
        public static readonly DependencyProperty FocusTargetProperty =
            DependencyProperty.Register
                ("FocusTarget", typeof(TextBox), typeof(SelectAllAction),
                    new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The default is true, so the action selects all the text unless this is set to false.
        /// </summary>
        public static readonly DependencyProperty SelectAllProperty =
            DependencyProperty.Register
                ("SelectAll", typeof(bool), typeof(SelectAllAction), new FrameworkPropertyMetadata(true));
        #endregion
        #region Props
        public TextBox FocusTarget
        {
            get { return (TextBox)GetValue(FocusTargetProperty); }
            set { SetValue(FocusTargetProperty, value); }
        }

        public bool SelectAll
        {
            get { return (bool)GetValue(SelectAllProperty); }
            set { SetValue(SelectAllProperty, value); }
        }
        #endregion
        #region Overrides
        /// <summary>
        /// The trigger's parameter is ignored, so SelectAll alone picks the branch.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            if (FocusTarget != null)
            {
                if (SelectAll)
                {
                    SelectAllText();
                }
                else
                {
                    DeselectAllText();
                }
            }
        }
        #endregion
        #region Non Ovverides
        void SelectAllText()
        {
            FocusTarget.Focus();
            FocusTarget.SelectAll();
        }

        void DeselectAllText()
        {
            // This sets a zero-length selection at the start of the text, and unlike SelectAllText
            // it does not move focus.
            FocusTarget.Select(0,0);
        }
        #endregion
    }
}
