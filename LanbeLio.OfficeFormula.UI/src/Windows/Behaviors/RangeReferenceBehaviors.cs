using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LanbeLio.OfficeFormula.UI.Windows.Converters;
using LanbeLio.OfficeFormula.UI.Windows.Events;

namespace LanbeLio.OfficeFormula.UI.Windows.Behaviors
{
    /// <summary>
    /// AttachedProperties for helping bind from a controller class to the View when the Reference is needed to select a 
    /// range is provided
    /// </summary>
    public static class RangeReferenceBehaviors
    {
        /// <summary>
        /// Function to enable someone setting the GetReference dependency property
        /// </summary>
        /// <param name="element">the element being modified (typically a textbox)</param>
        /// <param name="value">the value to be set</param>
        public static void SetGetReference(DependencyObject element, DependencyObject value)
        {
            // The setter takes any DependencyObject, but the changed callback casts the owner to
            // Button and the value to TextBox, so other types throw InvalidCastException.
            element.SetValue(GetReferenceProperty, value);
        }

        /// <summary>
        /// Given an element, determines the value of GetRefrence for it
        /// </summary>
        /// <param name="element">The element to get the property value from</param>
        /// <returns>The value of the property</returns>
        public static DependencyObject GetGetReference(DependencyObject element)
        {
            return (DependencyObject)element.GetValue(GetReferenceProperty);
        }

        /// <summary>
        /// Event handler when GetReference changes for a given object.
        /// </summary>
        /// <param name="obj">The object the attached property is being invoked on</param>
        /// <param name="args">Any additional arguments that came with this changed event</param>
        private static void OnGetReferenceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // A button may feed only one textbox; a second assignment throws while the first
            // mapping is still registered, and the mapping is dropped only when the button
            // unloads.
            if (args.NewValue != args.OldValue)
            {
                Button button = (Button)obj;
                TextBox textBox = (TextBox)args.NewValue;
                if (_buttonToTextBox.ContainsKey(button))
                {
                    throw new ArgumentException("Cannot provide a reference for multiple textboxes using one button.");
                }
                _buttonToTextBox[button] = textBox;
                // Click and Unloaded are added on every accepted assignment and never removed, so
                // the map entry is the only per-button state that is cleared.
                button.Click += bt_Click;
                button.Unloaded += bt_Unloaded;
            }
        }
        private static void bt_Click(object sender, RoutedEventArgs e)
        {
            Button bt = (Button)sender;
            TextBox tb = (TextBox)GetGetReference(bt);
            // The form is hidden before the pick so the user can select cells in the sheet;
            // GotRangeReferenceHandler publishes true to show it again.
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<SetFormVisibilityEvent>().Publish(false);
            // The textbox Text must be bound with a RangeReferenceConverter; without a binding
            // GetBindingExpression returns null and this line throws.
            RangeReferenceConverter converter = (RangeReferenceConverter)tb.GetBindingExpression(TextBox.TextProperty).ParentBinding.Converter;
            IRangeReferenceProvider provider = ServiceLocator.Current.GetInstance<IRangeReferenceProvider>();
            provider.Converter = converter;
            provider.TargetObject = tb;
            // A new provider is resolved on each click and is not disposed here; the callback
            // receives that provider, not the button.
            provider.AsyncGetReference(GotRangeReferenceHandler);
        }

        /// <summary>
        /// Handles when a cell reference has been returned from excel
        /// </summary>
        /// <param name="rangeRefProvider">the range reference provider that was created that had "asyncgetreference" on it</param>
        private static void GotRangeReferenceHandler(IRangeReferenceProvider rangeRefProvider)
        {
            // The form is shown again even when no reference came back, so cancelling a pick still
            // restores it.
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<SetFormVisibilityEvent>().Publish(true);
            if (rangeRefProvider.CurrentReference != null)
            {
                ((TextBox)rangeRefProvider.TargetObject).Text = rangeRefProvider.CurrentReference.RelativeAddressToString(false);
            }
        }
        
        /// <summary>
        /// Removing the entry lets the same button be given a textbox again after it is reloaded
        /// without hitting the duplicate check.
        /// </summary>
        private static void bt_Unloaded(object sender, RoutedEventArgs e)
        {
            Button bt = (Button)sender;
            _buttonToTextBox.Remove(bt);
        }

        /// <summary>
        /// Attached property linking a button to the textbox that receives the selected range reference
        /// </summary>
        public static readonly DependencyProperty GetReferenceProperty = DependencyProperty.RegisterAttached("GetReference", typeof(DependencyObject), typeof(RangeReferenceBehaviors), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnGetReferenceChanged)));

        private static Dictionary<Button, TextBox> _buttonToTextBox = new Dictionary<Button, TextBox>();

        /// <summary>
        /// Function to enable someone setting the AutoGetReference dependency property
        /// </summary>
        /// <param name="element">the element being modified (typically a textbox)</param>
        /// <param name="value">the value to be set</param>
        public static void SetAutoGetReference(DependencyObject element, RangeReferenceConverter value)
        {
            element.SetValue(AutoGetReferenceProperty, value);
        }

        /// <summary>
        /// Given an element, determines the value of GetRefrence for it
        /// </summary>
        /// <param name="element">The element to get the property value from</param>
        /// <returns>The value of the property</returns>
        public static RangeReferenceConverter GetAutoGetReference(DependencyObject element)
        {
            return (RangeReferenceConverter)element.GetValue(AutoGetReferenceProperty);
        }

        /// <summary>
        /// Event handler when AutoGetReference changes for a given object.
        /// </summary>
        /// <param name="obj">The object the attached property is being invoked on</param>
        /// <param name="args">Any additional arguments that came with this changed event</param>
        /// <remarks>this event gets more complicated because of AutoGetReference's use of our F4 functionality, which
        /// calls BeginEdit() on a range and then inserts a character into the textbox to signify the formula can now
        /// be edited, and then this changed event will trigger on the textbox itself, hence the multiple things 
        /// checking if it is null </remarks>
        private static void OnAutoGetReferenceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Unloaded is subscribed on every change, including the change to null, so repeated
            // changes add duplicate handlers.
            TextBox tb = (TextBox)obj;
            tb.Unloaded += tb_Unloaded;
            // Clearing the property reuses the unload path: focus handlers are removed and the
            // provider is disposed and unmapped.
            if (args.NewValue == null)
            {
                TextBox textbox = (TextBox)obj;
                tb_Unloaded(textbox, null);
            }
            else
            {
                //create the celref provider which will be the event handler and will
                //keep track of the state of the text box and when it is no longer usable
                //because of textbox's being replaced
                RangeReferenceConverter converter = (RangeReferenceConverter)args.NewValue;
                IRangeReferenceProvider rangereferenceprovider = ServiceLocator.Current.GetInstance<IRangeReferenceProvider>();
                rangereferenceprovider.Converter = converter;
                rangereferenceprovider.TargetObject = tb;
                // The handler reads CurrentReference again rather than the event argument, and
                // writing Text can raise the same property change again on this textbox.
                rangereferenceprovider.CurrentReferenceChanged += cellref =>
                    {
                        tb.Text = rangereferenceprovider.CurrentReference.RelativeAddressToString(false);
                    };

                tb.GotKeyboardFocus += tb_GotKeyboardFocus;
                tb.LostKeyboardFocus += tb_LostKeyboardFocus;
                // Assigning to the indexer replaces any earlier provider for this textbox without
                // disposing it.
                _textboxToAutoGetReferenceProvider[tb] = rangereferenceprovider;
            }
        }

        private static void tb_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // The focus handlers assume the map entry exists; after tb_Unloaded has removed it, a
            // focus event would throw KeyNotFoundException.
            _textboxToAutoGetReferenceProvider[tb].IsActive = true;
            tb.KeyUp -= tb_KeyUp;
            tb.KeyUp += tb_KeyUp;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "When you GotKeyboardFocus, this is the thing to check for specifically F4.")]
        private static void tb_KeyUp(object sender, KeyEventArgs e)
        {
            // Only F4 is handled; it is marked handled even when the text is blank, and then
            // nothing is toggled.
            if (e != null && e.Key == Key.F4)
            {
                e.Handled = true;
                TextBox tb = (TextBox)sender;
                if (!String.IsNullOrWhiteSpace(tb.Text))
                {
                    _textboxToAutoGetReferenceProvider[tb].ToggleCellFormat(tb.Text);
                }
            }
        }

        private static void tb_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // When focus leaves the application NewFocus is null; the provider stays active and
            // the KeyUp handler stays attached.
            if (e.NewFocus != null)
            {
                TextBox tb = (TextBox)sender;
                _textboxToAutoGetReferenceProvider[tb].IsActive = false;
                tb.KeyUp -= tb_KeyUp;
            }
        }

        /// <summary>
        /// Also called directly with null args when AutoGetReference is cleared.
        /// </summary>
        private static void tb_Unloaded(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.GotKeyboardFocus -= tb_GotKeyboardFocus;
            tb.LostKeyboardFocus -= tb_LostKeyboardFocus;
            if (e != null)
            {
                tb.Loaded -= tb_Loaded;
                tb.Loaded += tb_Loaded;
            }
            IRangeReferenceProvider refprovider;
            if (_textboxToAutoGetReferenceProvider.TryGetValue(tb, out refprovider))
            {
                refprovider.Dispose();
                _textboxToAutoGetReferenceProvider.Remove(tb);
                refprovider = null;
            }
        }

        private static void tb_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.Loaded -= tb_Loaded;
            RangeReferenceConverter converter = GetAutoGetReference(tb);
            if (converter != null && !_textboxToAutoGetReferenceProvider.ContainsKey(tb))
            {
                tb.Unloaded -= tb_Unloaded;
                OnAutoGetReferenceChanged(tb, new DependencyPropertyChangedEventArgs(AutoGetReferenceProperty, null, converter));
            }
        }

        private static Dictionary<TextBox, IRangeReferenceProvider> _textboxToAutoGetReferenceProvider = new Dictionary<TextBox, IRangeReferenceProvider>();

        /// <summary>
        /// Attached property for Auto reference fields, allowing you to type !A1 regardless of selection and then get the reference
        /// </summary>
        public static readonly DependencyProperty AutoGetReferenceProperty = DependencyProperty.RegisterAttached("AutoGetReference", typeof(RangeReferenceConverter), typeof(RangeReferenceBehaviors), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnAutoGetReferenceChanged)));

    }

}
