using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using FENDALIO.UIHelper;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;
using FENDALIO.UsageTracking;
using LanbeLio.OfficeFormula.UI.Windows.Events;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using LanbeLio.OfficeFormula.UI.Windows.Forms.Integration;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using FormProp = LanbeLio.OfficeFormula.UI.Windows.Sticky.FormPropertyCollection.Property;
using LanbeLio.OfficeFormula.UI.Windows.Sticky;

namespace LanbeLio.OfficeFormula.UI.Windows
{
   /// <summary>
   /// Base class from which most of our WPF windows derive.  It handles such things as lifetime notifications, CancelCommands, CancelButton handling, etc.
   /// Most any WPF window in can be used as the content to be hosted in a System.Windows.Forms.Form.
   /// To be explicit, some notable differences between a WPF window extensions and a System.Windows.Form extension are:
   /// 1) You're not going to have DialogResult, but because you're really just hosting your content into a winform which has one- we'll piggyback off of that
   /// 2) Similarly, we don't have properties such as ShowInTaskbar, so as with the previous example, we piggyback off the winform.
   /// 3) You don't have Activated, Close or Deactivate events
   /// 
   /// </summary>
   /// <remarks>
   /// Any property you need to expose which has the same name as one in System.Windows.Forms.Form must use the "new" key modifier since
   /// System.Windows.Forms.Form has overridden System.Windows.Interop.Window.
   /// Any methods you call which are also contained in System.Windows.Forms.Form, e.g. "Close" or "Activate" are ambiguous and if you don't
   /// mean to call the winforms method, be explicit in how you call it, e.g. "this.Close()"
   /// </remarks>

   public class BaseOfficeWPFForm : UserControl, IOfficeForm
   {
       #region constructors

       /// <summary>
       /// Registered once per process for every UIElement, so the access key filter applies to all
       /// WPF content, not only to these forms.
       /// </summary>
       static BaseOfficeWPFForm()
       {
           EventManager.RegisterClassHandler(typeof(UIElement), AccessKeyManager.AccessKeyPressedEvent, new AccessKeyPressedEventHandler(OnAccessKeyPressed));
       }

       public BaseOfficeWPFForm()
      {
         _formId = this.GetType().FullName;
         // Each WPF form owns its own WinForms container, keyed by the full type name, so saved
         // sticky settings are shared by every instance of the same type.
         _form = new BaseOfficeWinForm( _formId );
         _elementHost = new ResizableElementHost(_form, this);
         _form.Load += OnFormLoad;
         _form.Closing += OnClosing;
         _form.FormClosing += OnFormClosing;
         _form.Shown += OnFormShown;
         _form.SetWndProcPreprocessor(PreprocessContainerFormWndProc);
         _form.SetWndProcPostprocessor(PostprocessContainerFormWndProc);
         _form.LocationChanged += OnFormLocationChanged;
         this.DataContextChanged += _form_DataContextChanged;

         // In the designer, return before the service locator is used and before the cancel button
         // is created.
         if( DesignerProperties.GetIsInDesignMode( this ) )
         {
            return;
         }

         ServiceLocator.Current.GetInstance<IEventAggregator>()
            .GetEvent<SetFormVisibilityEvent>()
            .Subscribe( OnSetFormVisibility );

         // A hidden WinForms button serves as CancelButton so that Escape in the host form reaches
         // CancelCommand.
         _cancelButton = new System.Windows.Forms.Button();
         _cancelButton.Click += cancelButton_Click;
         _form.CancelButton = _cancelButton;

         IsRightDocked = false;
         IsIndependent = false;
      }

      public BaseOfficeWPFForm( IRegionManager regionManager ) : this()
      {
         // Setting the region manager on this control lets regions declared in its content
         // resolve; UnsetRegionManager undoes it on close.
         RegionManager.SetRegionManager( this, regionManager );
         RegionManager.UpdateRegions();
         _regionManagerSet = true;
      }

      #endregion constructors

      #region Dispatcher extensions

      /// <summary>
      /// Extension for invoking actions on the UI thread asynchronously.  This will not wait for the operation to complete.  When invoking the action on the UI thread,
      /// exceptions will be caught and logged, so good programming practice dictates that callers should be aware of this and ensure that any 
      /// anonymous method calls are wrapped so that the appropriate exception handling can occur.
      /// 
      /// <b>Note that this method is overloaded;  please read the documentation for each overload to ensure that the correct 
      /// thread it used</b>
      /// </summary>
      public static void InvokeAsync( System.Action action )
      {
         System.Delegate del = action;
         // Queued at Normal priority and not awaited, so exceptions surface on the dispatcher
         // rather than to the caller.
         Application.Current.Dispatcher.BeginInvoke( DispatcherPriority.Normal, del );
      }

      #endregion Dispatcher extensions

      #region properties

      protected BaseOfficeWinForm ContainerForm
      {
         get { return _form; }
      }

      /// <summary>
      /// Allows owning object to peek at the Message before it gets processed by default window procedure (Which includes default
      /// WM_NCACTIVATE processing).  This is useful, for example, if you want to intercept a WM_NCACTIVATE message before the default
      /// WindowProc call.  
      /// </summary>
      protected virtual bool PreprocessContainerFormWndProc(ref System.Windows.Forms.Message m)
      {
          return false;
      }

      /// <summary>
      /// Allows owning object to peek at the Message after Window default procedure and handlers have been called on it.  This is useful in
      /// scenarios where we want to intercept the final result of a message.  For example, say we want to know when an event is tentatively
      /// sent out by WinForms (but we've seen no strong indication that the user actually activated or deactivated us yet), then we don't allow
      /// User32 posted messages to get through to the default window procedure (specifically, WM_NCACTIVATE).  Later however, we call
      /// WM_ACTIVATE on the browser container at which point we allow the posted WM_NCACTIVATE message(s) to go through (and hence call SetActiveWindow
      /// if we are under the same thread in this case).  And then at this method override we're able to see the WM_NCACTIVATE message being
      /// dispatched after Window.WndProc gets a look at it, which we can then take appropriate action to let the browser know this if necessary.
      /// This is often used in conjunction with <see cref="PreprocessContainerFormWndProc"/> method.
      /// </summary>
      protected virtual void PostprocessContainerFormWndProc(ref System.Windows.Forms.Message m)
      {
      }
      #endregion properties

      #region methods

      public void Activate()
      {
         if( _form != null )
            _form.Activate();
      }

      /// <summary>
      /// Overloaded version of ShowForm default owner.  Owner is necessary to set WPF windows as TopMost,
      /// e.g. a Modal dialog should have it's Owner set 
      /// </summary>
      /// <remarks>
      /// If you pass in an owner which isn't a Form, then WS_POPUP will be applied in the
      /// CreateParams highlighted above.  This will help misc IntPtr.Zero handle errors.
      /// </remarks>
      public void ShowOfficeForm( System.Windows.Forms.IWin32Window owner = null )
      {
         _form.ShowOfficeForm( owner );
      }

      public void ShowOfficeForm( int xOffset, int yOffset )
      {
         _form.ShowOfficeForm( xOffset, yOffset, null );
      }

      /// <summary>
      /// Show the form as a modal dialog
      /// </summary>
      /// <returns>The dialog result.</returns>
      public System.Windows.Forms.DialogResult ShowOfficeDialog()
      {
         var result = _form.ShowOfficeDialog();
         // The container is disposed once the modal loop returns, so this instance cannot be shown
         // again.
         _form.Dispose();
         return result;
      }

      public System.Windows.Forms.DialogResult ShowOfficeDialog( int xOffset, int yOffset )
      {
         // Unlike the overload without arguments, this does not dispose the container form.
         return _form.ShowOfficeDialog( xOffset, yOffset );
      }

      private void OnFormLocationChanged( object sender, System.EventArgs e )
      {
         // Repaints the host after a move so the hosted WPF content redraws at the new position.
         _form.Refresh();
      }

      #endregion methods

      #region public properties

      /// <summary>
      /// Gets or sets the caption in the title bar of the window displayed by this Office Form class
      /// </summary>
      public string Title
      {
         get { return _form.Text; }
         set { _form.Text = value; }
      }

      /// <summary>
      /// Gets or sets the boolean value indicating whether the Office Form is visible
      /// </summary>
      /// <remarks>
      /// if you use the ShowOfficeForm method, setting this to false will result in the Window still
      /// being active in the background
      /// </remarks>
      public bool Visible
      {
         get { return _form.Visible; }
         set { _form.Visible = value; }
      }

      /// <summary>
      /// Gets or sets the size of the window
      /// </summary>
      public Size DefaultFormSize
      {
         get { return _defaultFormSize; }
         set
         {
            _defaultFormSize = value;
            // When the size is sticky, the saved size wins over the new default; DefaultFormSize
            // still holds the value given here.
            FormSize = IsFormSizeSticky ? GetSavedFormSizeOrDefault() : _defaultFormSize;
            // Records the pixel size actually applied, which is the saved size whenever one was
            // found.
            _form.SetDefaultSize(_form.Size);
         }
      }

      /// <summary>
      /// Gets or sets the size of the window 
      /// </summary>
      public Size FormSize
      {
          get { return _formSize; }
          set
          {
              _formSize = value;
              // _formSize is kept in WPF units; the form needs device pixels, so the value is
              // converted with the current DPI scale.
              Vector scale = HostUtils.GetScale(this);

              System.Drawing.Size ws_size = Convert.ToSystemDrawingSize(_formSize, scale);

              _form.Size = ws_size;
          }
      }

      /// <summary>
      /// Gets or sets the minimum size of the window
      /// </summary>
      /// <remarks>
      /// If you don't want the user to be able to shrink the window, set this to the same value as the FormSize.
      /// If this is ever greater than FormSize your window will display the max of the two.
      /// </remarks>
      public Size FormMinimumSize
      {
          get
          {
              Vector scale = HostUtils.GetScale(this);
              return Convert.ToSystemWindowsSize(_form.MinimumSize, scale);
          }
          set 
          {
              Vector scale = HostUtils.GetScale(this);
              _form.MinimumSize = Convert.ToSystemDrawingSize(value, scale);
          }
      }

      /// <summary>
      /// Gets or sets the sticky size setting.  A "sticky" point will reset the size of the window to the last known size, persisted in the user profile.
      /// So after making the window sticky, a call to set FormSize will be discarded in favor of the last setting the user changed it to.
      /// </summary>
      public bool IsFormSizeSticky 
      { 
         get{ return _form.IsFormSizeSticky; }
         set { _form.IsFormSizeSticky = value; }
      }

      /// <summary>
      /// Gets or sets whether or not to show the window at its last known location on screen, persisted in the user profile.
      /// </summary>
      public bool IsFormLocationSticky 
      { 
         get { return _form.IsFormLocationSticky; }
         set
         {
            // A non-empty registry setting overrides the caller: "false" turns location sticking
            // off, any other value turns it on. The value passed in is used only when the setting
            // is empty or missing.
            string formSticky = RegistryOfficeSettings.Default.FormSticky;
            if (formSticky == null || formSticky == "")
            {
                _form.IsFormLocationSticky = value;
                return;
            }
            if (formSticky == "false")
            {
                _form.IsFormLocationSticky = false;
                return;
            }
            _form.IsFormLocationSticky = true;
         }
      }

      /// <summary>
      /// Gets or sets whether or not the minimize button is shown in the window
      /// </summary>
      public bool CanMinimize { get { return _form.MinimizeBox; } set { _form.MinimizeBox = value; } }

      /// <summary>
      /// Gets or sets whether or not the maximize button is shown in the window
      /// </summary>
      public bool CanMaximize { get { return _form.MaximizeBox; } set { _form.MaximizeBox = value; } }

      /// <summary>
      /// Gets or sets the border style of the window (FormBorderStyle::None will remove the border and caption
      /// </summary>
      public System.Windows.Forms.FormBorderStyle FormBorderStyle { get { return _form.FormBorderStyle; } set { _form.FormBorderStyle = value; } }

      /// <summary>
      /// Gets or sets whether or not the window should show in the taskbar.  Defaults to false
      /// </summary>
      public bool ShowInTaskbar { get { return _form.ShowInTaskbar; } set { _form.ShowInTaskbar = value; } }

      /// <summary>
      /// Gets or sets the value indicating whether the Office form is displayed as a top-level window.
      /// </summary>
      public bool TopLevel { get { return _form.TopLevel; } set { _form.TopLevel = value; } }

      /// <summary>
      /// Gets or sets whether the window is top-most (other windows cannot obscure it if set to true). It still won't be modal.
      /// </summary>
      public bool TopMost { get { return _form.TopMost; } set { _form.TopMost = value; } }

      /// <summary>
      /// Command (with no paramaters) to be executed when the Escape key is pressed, or by someone else invoking the command.
      /// </summary>
      public ICommand CancelCommand
      {
         get
         {
            if (_cancelCommand == null)
            {
               // Created lazily, so a derived form can replace it before first use; the default
               // closes with Cancel.
               _cancelCommand = new DelegateCommand(
                   () =>
                   {
                      Close(System.Windows.Forms.DialogResult.Cancel);
                   }
               );
            }
            return _cancelCommand;
         }
         set
         {
            _cancelCommand = value;
         }
      }

      public virtual void Close( System.Windows.Forms.DialogResult result )
      {
         // DialogResult is set before Close so that OnFormClosing sees it when choosing between
         // tracking success and cancellation.
         _form.DialogResult = result;
         _form.Close();
      }

      public virtual void Close()
      {
          if (_form != null)
          {
              _form.Close();
          }
      }

      protected void MakeIndependent()
      {
          _form.MakeIndependent();
      }

      #region DialogResult stuff
      /// <summary>
      /// Gets or sets the dialog result of the container form.
      /// </summary>
      public System.Windows.Forms.DialogResult DialogResult
      {
         get { return _form.DialogResult; }
         set
         {
            _form.DialogResult = value;
         }
      }
      #endregion DialogResult stuff
      #endregion public properties

      #region private data members and methods

      private void cancelButton_Click( object sender, System.EventArgs e )
      {
         // Setting Cancel first means a replaced CancelCommand still leaves the dialog result at
         // Cancel.
         DialogResult = System.Windows.Forms.DialogResult.Cancel;
         CancelCommand.Execute( null );
      }

      #region data members

      private string _formId;
      BaseOfficeWinForm _form;
      ResizableElementHost _elementHost;
      private System.Windows.Forms.Button _cancelButton;
      private ICommand _cancelCommand;
      private System.Windows.Size _formSize = new System.Windows.Size();
      private System.Windows.Size _defaultFormSize = new System.Windows.Size();
      private bool _regionManagerSet;
      /// <summary>
      /// This object allows us to easily persist a bag of WPF properties to disk.  Currently used for caching window positions and sizes,
      /// but may be extended to cache other UI properties in the future.
      /// </summary>

      public LanbeLio.OfficeFormula.UI.Windows.Sticky.FormPropertyCollection StickyProperties
      {
         get { return _form.StickyProperties; }
      }
      #endregion data members

      /// <summary>
      /// Derived forms are encouraged to override this method and do any disposal/saving as necessary
      /// </summary>
      protected virtual void OnFormClosing( object sender, System.Windows.Forms.FormClosingEventArgs e )
      {
         try
         {
            // Only OK and Yes count as success; every other result, including None, is tracked as
            // cancelled.
            if (UsageTrackingToken != null)
            {
               if (DialogResult == System.Windows.Forms.DialogResult.OK || DialogResult == System.Windows.Forms.DialogResult.Yes)
               {
                  UsageTracking.TrackSuccess(UsageTrackingToken);
               }
               else
               {
                  UsageTracking.TrackCancelled(UsageTrackingToken);
               }
            }
            // Detaches every handler and disposes the host so the form and this control do not
            // keep each other alive after closing.
            _form.Load -= OnFormLoad;
            _form.Shown -= OnFormShown;
            _form.Closing -= OnClosing; 
            _form.FormClosing -= OnFormClosing;
            _form.SizeChanged -= _form_SizeChanged;
            this.DataContextChanged -= _form_DataContextChanged;
            if (this.DataContext is IDialogCloser)
            {
                // unsubscribe from the request close event
                (this.DataContext as IDialogCloser).RequestClose -= Close; 
            }
            _cancelButton.Click -= cancelButton_Click;
            _form.CancelButton = null;
            _cancelButton.Dispose();
            _elementHost.Dispose();

            // The visibility event subscription is dropped here, matching the subscription made in
            // the constructor.
            ServiceLocator.Current.GetInstance<IEventAggregator>()
               .GetEvent<SetFormVisibilityEvent>()
               .Unsubscribe( OnSetFormVisibility );
         }
         finally
         {
            // Runs in finally so the region manager is released even if the cleanup above throws.
            UnsetRegionManager();
         }
      }

      /// <summary>
      /// Derived forms are encouraged to override this method and do any disposal/saving as necessary
      /// </summary>
      protected virtual void OnClosing( object sender, System.ComponentModel.CancelEventArgs e )
      {
      }

      /// <summary>
      /// Derived forms are encouraged to override this method and set any desired size persistence or other post-activation work 
      /// </summary>
      protected virtual void OnFormLoad( object sender, System.EventArgs e )
      {
         _form.SuspendLayout( );
         // Focus goes to the element host so keyboard input reaches the WPF content.
         _form.ActiveControl = _elementHost;

         // WPF will render at 96DPI (unlike WF), so force display text formatting to keep text crisp when hosted.
         TextOptions.SetTextFormattingMode( this, TextFormattingMode.Display );

         _form.ResumeLayout( false );
      }

      /// <summary>
      /// Derived forms are encouraged to override this method and do any post-shown work
      /// </summary>
      protected virtual void OnFormShown( object sender, System.EventArgs e )
      {
         // Size tracking starts only after Shown, so sizes set during setup and load do not
         // overwrite _formSize.
         _form.SizeChanged += _form_SizeChanged;
      }

      void _form_SizeChanged( object sender, System.EventArgs e )
      {
         /// The window size changes internally, however, the change
         /// becomes external only when the user moves/resizes the 
         /// window.

         Vector scale = HostUtils.GetScale( this );

         // Converts device pixels back to WPF units; for example, at a scale of 1.5 a form width
         // of 600 pixels gives 400.
         System.Windows.Size ws_size = Convert.ToSystemWindowsSize( _form.Size, scale );
         _formSize = ws_size;
      }

      // We use this datacontext changed handler to hook up the request close event and pass the usage tracking token to the view model.
      private void _form_DataContextChanged( object sender, DependencyPropertyChangedEventArgs e )
      {
         // we shouldn't be assigning the same data context, however the below subscription in prism means we need to unsubscriube from the events
         // https://msdn.microsoft.com/en-us/library/gg314992(v=pandp.30).aspx
         if ( ( e.OldValue != e.NewValue ) )
         {

             IDialogCloser ndx = ( e.NewValue as IDialogCloser );
             IDialogCloser odx = ( e.OldValue as IDialogCloser );
             if( odx != null )
             {
                 // unsubscribe the old datacontext from the request close event
                 odx.RequestClose -= Close;
             }

             if( ndx != null )
             {
                 // subscribe the new (active) data context  the request close event
                 ndx.RequestClose += Close;
             }
             // If we're transitioning from having a data context that isn't a MelmefenViewModelBase to one that is or vice verca we are presumably 
             // transitioning from a tab with a usage tracking token to one without, or vice versa.  We need to assign the token so that future changes can be tracked.
             var oldVM = e.OldValue as MelmefenViewModelBase;
             if (oldVM != null && e.OldValue != null)
             {
                oldVM.UsageTrackingToken = null;
             }
             var newVM = e.NewValue as MelmefenViewModelBase;
             if(newVM != null && e.NewValue != null)
             {
                newVM.UsageTrackingToken = this.UsageTrackingToken;
             }

         }    
      }

      private void UnsetRegionManager()
      {
         if( _regionManagerSet )
         {
            RegionManager.SetRegionManager( this, null );
            RegionManager.UpdateRegions();
            _regionManagerSet = false;
         }
      }

      /// <summary>
      /// Called when <see cref="LanbeLio.OfficeFormula.UI.Windows.Events.SetFormVisibilityEvent"/> is sent
      /// </summary>
      /// <param name="visible">if set to <c>true</c> [visible].</param>
      private void OnSetFormVisibility( bool visible )
      {
         // Only forms whose WPF host has focus respond to the global visibility event.
         if( _form.ActiveControl == _elementHost )
         {
            _form.Visible = visible;
         }
      }

      protected UsageTrackingToken UsageTrackingToken { get; set; }


			/// <summary>
			/// Trap Alt+key combinations so they don't steal focus from first cell
			/// </summary>
			private static void OnAccessKeyPressed(object sender, AccessKeyPressedEventArgs e)
			{
				int key = 0;
				// Only single-character keys are inspected; longer or null keys leave key at 0 and
				// reach the check below.
				if (e.Key != null && e.Key.Length == 1)
				{
					key = System.Convert.ToInt32(e.Key[0]);
				}

				// Return and Escape are let through so default and cancel buttons still fire.
				if (key == (int)System.Windows.Forms.Keys.Return || key == (int)System.Windows.Forms.Keys.Escape)
				{
					return;
				}

				// A key press without Alt and with no scope is marked handled with no target, so a
				// plain letter does not trigger an access key.
				if (!e.Handled && e.Scope == null && ((Keyboard.Modifiers & ModifierKeys.Alt) != ModifierKeys.Alt))
				{
					e.Target = null;
					e.Handled = true;
				}
			}

      /// <summary>
      /// Loads the saved size from disk, or uses the default if it is not found.
      /// </summary>
      /// <returns>Saved size</returns>
      private Size GetSavedFormSizeOrDefault()
      {
         // Each dimension falls back to the default on its own, so a saved height with no saved
         // width still keeps the default width.
         Size size = _defaultFormSize;
         string val;
         double numVal;

         val = StickyProperties.GetProperty(c_formSizeHeightKey);
         if( val != null && double.TryParse( val, out numVal ) )
         {
            size.Height = numVal;
         }

         val = StickyProperties.GetProperty( c_formSizeWidthKey );
         if (val != null && double.TryParse(val, out numVal) )
         {
            size.Width = numVal;
         }

         return size;
      }

      /// <summary>
      /// Gets the form left.
      /// </summary>
      /// <value>
      /// The left.
      /// </value>
      public int FormLeft
      {
         get { return _form.Left; }
         set
         {
            _form.Left = value;
         }
      }

      /// <summary>
      /// Gets the form top.
      /// </summary>
      /// <value>
      /// The top.
      /// </value>
      public int FormTop
      {
         get { return _form.Top; }
         set
         {
            _form.Top = value;
         }
      }

      /// <summary>
      /// Gets the form location.
      /// </summary>
      /// <value>
      /// The location.
      /// </value>
      public System.Drawing.Point FormLocation
      {
         get { return _form.Location; }
         set
         {
            _form.Location = value;
         }
      }

      #endregion data members and methods

      #region IOfficeForm Members


       /// <summary>
       /// Show the form
       /// </summary>
       public void Show()
       {
           // Shows without an owner; ShowOfficeForm handles the null owner.
           ShowOfficeForm( null );
       }

       #endregion

      #region Form Property Keys
      private const string c_formSizeHeightKey = "FormHeight";
      private const string c_formSizeWidthKey = "FormWidth";
      #endregion

      /// <summary>
      /// Static, so the value is shared by every form in the process; each constructor resets both
      /// flags to false.
      /// </summary>
      public static bool IsRightDocked
      {
          get { return _isRightDocked; }
          set { _isRightDocked = value; }
      }
      private static bool _isRightDocked;
      public static bool IsIndependent
      {
          get { return _isIndependent; }
          set { _isIndependent = value; }
      }
      private static bool _isIndependent;
   }
}
