/*
 * Attached behaviors that fill form text boxes with cell references taken from an
 * ICellReferenceProvider resolved through the service locator. GetReference goes on a Button and
 * names a TextBox. A click hides the form through the event aggregator and asks a provider for a
 * reference asynchronously. The callback then shows the form again and writes the reference into
 * that TextBox. AutoGetReference goes on a TextBox together with a converter, and one provider per
 * TextBox is kept in a static map. That provider is active while the box has keyboard focus,
 * writes each changed reference into the text, and toggles cell format on F4. Unloading disposes
 * the provider, and a later Loaded event builds a new one.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LanbeLio.OfficeFormula.UI.Windows.Converters;
using LanbeLio.OfficeFormula.UI.Windows.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.Events;

namespace LanbeLio.OfficeFormula.UI.Windows.Behaviors
{
    public static class CellReferenceBehaviors
    {
        #region Get Reference Property

        // Create attached property 
        public static readonly DependencyProperty GetReferenceProperty =
            DependencyProperty.RegisterAttached("GetReference",
            typeof(DependencyObject),
            typeof(CellReferenceBehaviors),
            new FrameworkPropertyMetadata(OnGetReferenceChanged));

        // Get and set methods for the property
        public static void SetGetReference(DependencyObject element, DependencyObject value)
        {
            element.SetValue(GetReferenceProperty, value);
        }

        public static DependencyObject GetGetReference(DependencyObject element)
        {
            return (DependencyObject)element.GetValue(GetReferenceProperty);
        }

        // Map to keep multiple buttons working
        private static Dictionary<Button, TextBox> _buttonToTextBox = new Dictionary<Button, TextBox>();

        private static void OnGetReferenceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue != args.OldValue)
            {
                // The casts mean the property must be attached to a Button and its value must be a
                // TextBox, otherwise an InvalidCastException is thrown.
                Button button = (Button)obj;
                TextBox tb = (TextBox)args.NewValue;
                // A button can feed only one TextBox; assigning a second value while the button is
                // still mapped throws.
                if (_buttonToTextBox.ContainsKey(button))
                    throw new ArgumentException("Cannot provide a reference for multiple textboxes using one button.");

                _buttonToTextBox[button] = tb;
                // The map entry is removed on Unloaded, so after a reload the same button may be
                // assigned again.
                button.Click += bt_Click;
                button.Unloaded += bt_Unloaded;
            }
        }

        // Event handler for when the fire button is clicked
        private static void bt_Click(object sender, RoutedEventArgs e)
        {
            Button fireButton = (Button)sender;
            // The target is read back from the attached property, not from the map.
            TextBox tb = (TextBox)GetGetReference(fireButton);
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<SetFormVisibilityEvent>().Publish(false);
            // The TextBox Text binding must carry a CellReferenceConverter; with no binding this
            // throws, and with another converter type the cast fails.
            CellReferenceConverter crc = (CellReferenceConverter)tb.GetBindingExpression(TextBox.TextProperty).ParentBinding.Converter;
            ICellReferenceProvider cpp = ServiceLocator.Current.GetInstance<ICellReferenceProvider>();
            cpp.Converter = crc;
            cpp.TargetObject = tb;
            // The form stays hidden until the provider calls back, and the callback puts it back
            // on screen.
            cpp.AsyncGetReference((ICellReferenceProvider cppt) =>
            {
                GotCellReferenceHandler(cppt);
            });
        }
        private static void GotCellReferenceHandler(ICellReferenceProvider cellRefProvider)
        {
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<SetFormVisibilityEvent>().Publish(true);

            // A null reference still restores the form but leaves the text as it was.
            if (cellRefProvider.CurrentReference != null)
                ((TextBox)cellRefProvider.TargetObject).Text = cellRefProvider.CurrentReference.ToString();
        }

        // Unloaded event handler, used to remove textbox mapping.
        private static void bt_Unloaded(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            _buttonToTextBox.Remove(button);
        }

        #endregion
        #region Auto Get Reference Property

        // Create attached property 
        public static readonly DependencyProperty AutoGetReferenceProperty =
            DependencyProperty.RegisterAttached("AutoGetReference",
            typeof(CellReferenceConverter),
            typeof(CellReferenceBehaviors),
            new FrameworkPropertyMetadata(OnAutoGetReferenceChanged));

        // Get and set methods for the property
        public static void SetAutoGetReference(DependencyObject element, CellReferenceConverter value)
        {
            element.SetValue(AutoGetReferenceProperty, value);
        }

        public static CellReferenceConverter GetAutoGetReference(DependencyObject element)
        {
            return (CellReferenceConverter)element.GetValue(AutoGetReferenceProperty);
        }

        // Map to keep multiple textboxes working
        private static Dictionary<TextBox, ICellReferenceProvider> _textboxToAutoGetReferenceProvider = new Dictionary<TextBox, ICellReferenceProvider>();

        private static void OnAutoGetReferenceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            TextBox tb = (TextBox)obj;
            // Clearing the property also removes this state, so the handler is hooked even before
            // the null check.
            tb.Unloaded += tb_Unloaded;

            if (args.NewValue == null)
            {
                // Passing null args marks an explicit clear, which tears the provider down without
                // arranging re-creation on the next Loaded.
                tb_Unloaded(tb, null);
                return;
            }

            CellReferenceConverter crc = (CellReferenceConverter)args.NewValue;
            ICellReferenceProvider cpp = ServiceLocator.Current.GetInstance<ICellReferenceProvider>();
            cpp.Converter = crc;
            cpp.TargetObject = tb;
            // Each reference change overwrites the whole text with the provider's current
            // reference.
            cpp.CurrentReferenceChanged += (cellref) => { tb.Text = cpp.CurrentReference.ToString(); };
            tb.GotKeyboardFocus += tb_GotKeyboardFocus;
            tb.LostKeyboardFocus += tb_LostKeyboardFocus;

            // The indexer replaces any earlier entry for this TextBox instead of throwing.
            _textboxToAutoGetReferenceProvider[tb] = cpp;
        }

        private static void tb_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            _textboxToAutoGetReferenceProvider[tb].IsActive = true;
            // Removing first keeps repeated focus gains from stacking KeyUp handlers.
            tb.KeyUp -= tb_KeyUp;
            tb.KeyUp += tb_KeyUp;
        }

        private static void tb_KeyUp(object sender, KeyEventArgs e)
        {
            if (e != null)
            {
                if (e.Key == Key.F4)
                {
                    e.Handled = true;
                    TextBox tb = (TextBox)sender;
                    // Blank text is not passed to ToggleCellFormat, so F4 on an empty box does
                    // nothing.
                    if (!string.IsNullOrWhiteSpace(tb.Text))
                        _textboxToAutoGetReferenceProvider[tb].ToggleCellFormat(tb.Text);
                }
            }
        }

        private static void tb_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus moving to no element leaves the provider active and F4 still hooked; only
            // focus moving to another element turns them off.
            if (e.NewFocus != null)
            {
                TextBox tb = (TextBox)sender;
                _textboxToAutoGetReferenceProvider[tb].IsActive = false;
                tb.KeyUp -= tb_KeyUp;
            }
        }

        // Unloaded event handler, used to remove textbox mapping.
        private static void tb_Unloaded(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.GotKeyboardFocus -= tb_GotKeyboardFocus;
            tb.LostKeyboardFocus -= tb_LostKeyboardFocus;
            // A real unload (non-null args) hooks Loaded once, so the box regains a provider if it
            // is shown again.
            if (e != null)
            {
                tb.Loaded -= tb_Loaded;
                tb.Loaded += tb_Loaded;
            }

            ICellReferenceProvider cpp = null;
            if (_textboxToAutoGetReferenceProvider.TryGetValue(tb, out cpp))
            {
                // The provider is disposed and dropped, so focus handlers must not run for this
                // box until tb_Loaded rebuilds the entry.
                cpp.Dispose();
                _textboxToAutoGetReferenceProvider.Remove(tb);
                cpp = null;
            }
        }

        private static void tb_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.Loaded -= tb_Loaded;
            CellReferenceConverter crc = GetAutoGetReference(tb);
            // Rebuilds only when the converter is still set and no provider exists yet, for
            // example after an unload followed by a reload.
            if (crc != null && !_textboxToAutoGetReferenceProvider.ContainsKey(tb))
            {
                // OnAutoGetReferenceChanged hooks Unloaded again, so it is removed here to keep a
                // single subscription.
                tb.Unloaded -= tb_Unloaded;
                OnAutoGetReferenceChanged(tb, new DependencyPropertyChangedEventArgs(AutoGetReferenceProperty, null, crc));
            }
        }

        #endregion
    }
}
