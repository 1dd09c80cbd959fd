/*
 * Runs the behavior's command whenever the left mouse button goes down anywhere in the enclosing
 * UserControl but outside the associated element. Attaching only hooks Loaded. On load, the
 * RootUserControl setter puts a preview-click handler on that control, and detaching clears it
 * through the same setter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MITEZA.OfficeUi.Behaviors;
using MITEZA.OfficeUi;

namespace MITEZA.TraceUi.Behaviors
{
    class ExecuteCommandOnExternalClickBehavior : AbstractCommandBehavior<FrameworkElement>
    {
        /// <summary>
        /// Holds the control that currently carries the click handler; it changes only through the
        /// RootUserControl setter, which keeps handler and field in step.
        /// </summary>
        private UserControl _rootUserControl;

        static ExecuteCommandOnExternalClickBehavior()
        {
            // For this behavior type, the default values of Command and CommandParameter are null.
            CommandProperty.OverrideMetadata(typeof(ExecuteCommandOnExternalClickBehavior), new FrameworkPropertyMetadata(null));
            CommandParameterProperty.OverrideMetadata(typeof(ExecuteCommandOnExternalClickBehavior), new FrameworkPropertyMetadata(null));
        }

        #region Inherited
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;

            // Going through the setter removes the handler from the root, so clicks no longer run
            // the command once the behavior is detached.
            RootUserControl = null;
        }
        #endregion // Inherited

        protected UserControl RootUserControl
        {
            get
            {
                return _rootUserControl;
            }
            set
            {
                // Removing from the old root first means a second Loaded event moves the handler
                // instead of adding it twice.
                if (_rootUserControl != null)
                    _rootUserControl.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDownHandler));

                _rootUserControl = value;

                // The final true argument makes the handler run even when an inner element has
                // already marked the click handled.
                if (_rootUserControl != null)
                    _rootUserControl.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDownHandler), true);
            }
        }

        #region Events
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            RootUserControl = OfficeUi.UIHelper.GetTopMostAncestorOfType<UserControl>(AssociatedObject);
        }

        private void PreviewMouseLeftButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            if (!DidClickOriginateFromWithinAssociatedObject(e))
                ExecuteCommand();
        }

        private bool DidClickOriginateFromWithinAssociatedObject(MouseButtonEventArgs e)
        {
            var clickWasWithinAssociatedObject = false;

            var originalSource = e.OriginalSource as DependencyObject;
            if (originalSource != null)
                clickWasWithinAssociatedObject = OfficeUi.UIHelper.IsDescendent(AssociatedObject, originalSource);

            return clickWasWithinAssociatedObject;
        }
        #endregion // Events
    }
}
