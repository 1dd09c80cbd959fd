/*
 * Drives the linked item manager window: it loads summary counts from the linking adapter and
 * shows the links by location or by source through a swappable child view model. It exposes
 * commands that change source, unlink, update, validate and highlight the selected links. Most
 * commands pass a clipboard check, may show a cloud linking prompt, and call the adapter with the
 * selection as a JSON string list. They then rebuild the child view and reload counts through
 * RefreshView. Validation results land in _validationResponse and either open a dialog or turn on
 * validation mode.
 */
using FENDALIO.Interfaces;
using FENDALIO.Linking.Api;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Utilities;
using MITEZA.LinkingUi.ChangeSource;
using MITEZA.LinkingUi.CloudLinking.FeatureDiscovery;
using MITEZA.LinkingUi.Validation;
using MITEZA.LinkingUi.Validation.ValidationDialog;
using MITEZA.LinkingUi.ViewBy;
using MITEZA.LinkingUi.ViewBy.ViewByLocation;
using MITEZA.LinkingUi.ViewBy.ViewBySource;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.ConfirmationDialog;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.WindowsHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using UserControl = System.Windows.Controls.UserControl;
using Message = MITEZA.PubSub.Message;


namespace MITEZA.LinkingUi
{
  public class LinkedItemManagerViewModel : NotifyPropertyChanged, IDisposable
  {
    /// <summary>
    /// Every command, child view model and dialog here goes through this adapter; DisposeAdapter
    /// calls Cleanup on it and sets it to null.
    /// </summary>
    private ILinkingAdapter _adapter;
    private OfficeApplicationType _appType;
    /// <summary>
    /// Shared with the hosting window and handed to each child view model and validation view;
    /// ShowOnlyErrors publishes on it.
    /// </summary>
    private PubSubManager _pubSub;
    /// <summary>
    /// Last validation result, written by update, validate and the LaunchValidation broadcast; it
    /// must be set before IsValidation turns true, because the ValidationViewModel is built from
    /// it.
    /// </summary>
    private ValidationResponseModel _validationResponse;
    /// <summary>
    /// The location or source list model, replaced by a new instance on every ViewByLocation set.
    /// </summary>
    private ViewByBaseViewModel _currentViewByModel;
    private NotifyPropertyChanged _validationView;
    private bool _viewByLocation;
    private bool isValidation;
    private ApiLimInitializeViewModel _limInfo;
    private bool _showOnlyErrors;
    /// <summary>
    /// Result values compared in ProcessValidationAndOpenView; any other Result value opens the
    /// validation view instead of a dialog.
    /// </summary>
    private readonly string validationSuccess = "SUCCESS";
    private readonly string validationGlobalError = "GLOBALERROR";

    /// <summary>
    /// Uses MockLinkingAdapter; no PubSubManager is set and no commands are created.
    /// </summary>
    public LinkedItemManagerViewModel()
    {
      _adapter = new MockLinkingAdapter();

      this.LimInfo = InitializeLIMViewModel();

      this.ViewByLocation = true;
      this.IsValidation = false;

      _appType = OfficeApplicationType.PowerPoint;
      _showOnlyErrors = true;
    }

    /// <summary>
    /// The fields are assigned before ViewByLocation = true because that setter builds the child
    /// view model from _adapter, _appType and _pubSub. LimInfo is loaded early because the
    /// can-execute checks read LimInfo.LinkCount.
    /// </summary>
    public LinkedItemManagerViewModel(IAdapterFactory<ILinkingAdapter> adapterFactory, OfficeApplicationType appType, PubSubManager pubsub)
    {
      _pubSub = pubsub;
      _adapter = adapterFactory.CreateAdapter();
      this.LimInfo = InitializeLIMViewModel();
      _appType = appType;
      _showOnlyErrors = true;

      // Commands gated by CanExecuteLinkingCommands are disabled while validation mode is on.
      // Update-all checks only the link count, and back and close have no guard.
      ChangeSourceCommand = new RelayCommand<object>(this.ChangeSource, CanExecuteLinkingCommands);
      UnlinkCommand = new RelayCommand<object>(Unlink, CanExecuteLinkingCommands);

      UpdateSelectedLinksCommand = new RelayCommand<object>(UpdateSelectedLinks, CanExecuteLinkingCommands);
      UpdateAllLinksCommand = new RelayCommand<object>(UpdateAllLinks, CanUpdateAllLinks);

      ValidateLinksCommand = new RelayCommand<object>(ValidateLinks, CanExecuteLinkingCommands);
      BackToViewCommand = new RelayCommand<object>(BackToView);

      CloseWindowCommand = new RelayCommand<Visual>(CloseWindow);
      HighlightLinksCommand = new RelayCommand<object>(HighlightLinks, CanExecuteLinkingCommands);

      ViewByLocation = true;
      IsValidation = false;

      // These are static broadcasts, not the instance _pubSub; Dispose must run to remove these
      // handlers.
      PubSubManager.SubscribeToBroadcast(PubSubEvents.LinkedItemManager.RefreshLinks, RefreshLimView);
      PubSubManager.SubscribeToBroadcast(PubSubEvents.LinkedItemManager.LaunchValidation, LaunchValidation);
    }

    private void RefreshLimView(object sender, Message msg)
    {
      this.RefreshView();
    }

    /// <summary>
    /// Content is read as ValidationResponseModel JSON and stored before IsValidation is set, so
    /// the setter can build the validation view from it; RefreshView then rebuilds the list and
    /// reloads the counts.
    /// </summary>
    private void LaunchValidation(object sender, Message msg)
    {
      string json = msg.Content.ToString();
      _validationResponse = JsonUtilities.ParseJson<ValidationResponseModel>(json);
      this.IsValidation = true;
      this.RefreshView();
    }


    /// <summary>
    /// Asks the adapter for its summary JSON and parses it into an ApiLimInitializeViewModel;
    /// RefreshView calls this again so the header counts follow each change.
    /// </summary>
    public ApiLimInitializeViewModel InitializeLIMViewModel()
    {
      return JsonUtilities.ParseJson<ApiLimInitializeViewModel>(_adapter.GetInitializeLimInformation());
    }

    #region Binding Properties

    public ViewByBaseViewModel CurrentViewByModel
    {
      get => _currentViewByModel;
      set
      {
        if (_currentViewByModel != value)
        {
          _currentViewByModel = value;
          OnPropertyChanged(nameof(CurrentViewByModel));
        }
      }
    }

    public NotifyPropertyChanged ValidationView
    {
      get => _validationView;
      set
      {
        if (_validationView != value)
        {
          _validationView = value;
          OnPropertyChanged(nameof(ValidationView));
        }
      }
    }

    /// <summary>
    /// There is no equality check: every set, even to the current value, disposes the active child
    /// view model and builds a new one, and RefreshView relies on this to reload the list.
    /// </summary>
    public bool ViewByLocation
    {
      get => _viewByLocation;
      set
      {
        DisposeActiveViewModel();

        if (value)
        {
          CurrentViewByModel = new ViewByLocationViewModel(_adapter, _appType, _pubSub);
        }
        else
        {
          CurrentViewByModel = new ViewBySourceViewModel(_adapter, _appType, _pubSub);
        }

        _viewByLocation = value;
        OnPropertyChanged(nameof(ViewByLocation));
      }
    }

    /// <summary>
    /// Each set disposes the previous validation view; true builds a new ValidationViewModel from
    /// _validationResponse and the current ShowOnlyErrors. BackToViewText is notified too, since
    /// the back label follows the mode.
    /// </summary>
    public bool IsValidation
    {
      get => isValidation;
      set
      {
        DisposeValidationView();

        if (value)
        {
          ValidationView = new ValidationViewModel(_adapter, _appType, _pubSub, _validationResponse, this.ShowOnlyErrors);
        }

        isValidation = value;
        OnPropertyChanged(nameof(IsValidation));
        OnPropertyChanged(nameof(BackToViewText));
      }
    }

    /// <summary>
    /// Also raises LimInfoCount, because that text is computed from LimInfo.
    /// </summary>
    public ApiLimInitializeViewModel LimInfo
    {
      get => _limInfo;
      set
      {
        if (_limInfo != value)
        {
          _limInfo = value;
          OnPropertyChanged(nameof(LimInfo));
          OnPropertyChanged(nameof(LimInfoCount));
        }
      }
    }

    public string ViewByString
    {
      get
      {
        return _appType == OfficeApplicationType.PowerPoint ? ResourceStrings.Linking_Slide : ResourceStrings.Linking_Page;
      }
    }

    /// <summary>
    /// Example: PowerPoint, SlideCount 3, LinkCount 1 gives "3 " + Linking_Slides + ", 1 " +
    /// Linking_Link. Any count of 1 or less, including 0, takes the singular string.
    /// </summary>
    public string LimInfoCount
    {
      get
      {
        int slideCount = LimInfo.SlideCount;
        int linkCount = LimInfo.LinkCount;
        // Every app type other than PowerPoint gets the page wording.
        string viewByCount = _appType == OfficeApplicationType.PowerPoint ? GetPowerPointSlideCount(slideCount) : GetWordSlideCount(slideCount);
        string linkCountString = GetLinkCount(linkCount);

        return $"{viewByCount}, {linkCountString}";
      }
    }

    /// <summary>
    /// In location view the label returns to slide or page depending on the app type; in source
    /// view it returns to source.
    /// </summary>
    public string BackToViewText
    {
      get
      {
        if (ViewByLocation)
        {
          return _appType == OfficeApplicationType.PowerPoint ? ResourceStrings.LinkingBackToSlide : ResourceStrings.LinkingBackToPage;
        }
        else
        {
          return ResourceStrings.LinkingBackToSource;
        }
      }
    }

    private string GetPowerPointSlideCount(int slideCount)
    {
      string viewByCount;

      if (slideCount > 1)
      {
        viewByCount = slideCount.ToString() + " " + ResourceStrings.Linking_Slides;
      }
      else
      {
        viewByCount = slideCount.ToString() + " " + ResourceStrings.Linking_Slide;
      }

      return viewByCount;
    }

    private string GetWordSlideCount(int slideCount)
    {
      string viewByCount;

      if (slideCount > 1)
      {
        viewByCount = slideCount.ToString() + " " + ResourceStrings.Linking_Pages;
      }
      else
      {
        viewByCount = slideCount.ToString() + " " + ResourceStrings.Linking_Page;
      }

      return viewByCount;
    }

    public string GetLinkCount(int linkCount)
    {
      string linkCountString;

      if (linkCount > 1)
      {
        linkCountString = linkCount.ToString() + " " + ResourceStrings.Linking_Links;
      }
      else
      {
        linkCountString = linkCount.ToString() + " " + ResourceStrings.Linking_Link;
      }

      return linkCountString;
    }

    /// <summary>
    /// Serializes the current child view model's selected links into the JSON string the adapter
    /// methods take.
    /// </summary>
    private string GetSelectedLinksJson()
    {
      return JsonUtilities.ToJson(CurrentViewByModel.GetAllSelectedLinks());
    }

    private List<string> GetSelectedLinks()
    {
      return CurrentViewByModel.GetAllSelectedLinks();
    }

    private bool AreAllLinksFromSameSource()
    {
      return CurrentViewByModel.AreAllLinksFromSameSource();
    }

    /// <summary>
    /// The links are cloned first because re-setting ViewByLocation disposes the current child view
    /// model. The clone is then handed to the new model's RefreshView, and the counts are reloaded
    /// from the adapter.
    /// </summary>
    private void RefreshView()
    {
      ObservableCollection<ParentLinkViewModel> parentLinks = CurrentViewByModel.CloneAllLinks();

      // Both branches write the current value back only to trigger the setter's rebuild of the
      // child view model.
      if (ViewByLocation)
      {
        ViewByLocation = true;
      }
      else
      {
        ViewByLocation = false;
      }

      CurrentViewByModel.RefreshView(parentLinks);
      this.LimInfo = InitializeLIMViewModel();
    }
    #endregion

    /// <summary>
    /// The new value is published on _pubSub so subscribers can react, and it is also passed to
    /// each ValidationViewModel built afterwards.
    /// </summary>
    public bool ShowOnlyErrors
    {
      get => _showOnlyErrors;
      set
      {
        if (value != _showOnlyErrors)
        {
          _showOnlyErrors = value;
          var message = new Message(value);
          _pubSub.Notify(PubSubEvents.LinkedItemManager.ShowOnlyErrors, this, message);
          OnPropertyChanged(nameof(this.ShowOnlyErrors));
        }
      }
    }

    #region Commands

    #region Change Source

    public ICommand ChangeSourceCommand { get; private set; }

    /// <summary>
    /// Order: clipboard check, then the adapter's ChangeSourceInitialize with the selected links,
    /// then a confirmation when the selection spans more than one source, then the change source
    /// dialog with newVersionDetected false.
    /// </summary>
    protected void ChangeSource(object parameter)
    {
      string owner = string.Empty;
      // A true result stops the command with an alert naming the clipboard owner, or a generic
      // alert when the owner string is empty.
      if (ClipboardWrapper.GetClipboardOwner(out owner))
      {
        if (string.IsNullOrEmpty(owner))
        {
          ToastNotificationManager.Instance.Show(ResourceStrings.ClipboardBlockedExceptionMessageGeneric, ToastNotificationType.Alert);
          return;
        }

        var clipboardBlockedException = string.Format(ResourceStrings.ClipboardBlockedExceptionMessage, owner);
        ToastNotificationManager.Instance.Show(clipboardBlockedException, ToastNotificationType.Alert);
        return;
      }

      UserControl wpfUserControl = parameter as UserControl;
      BaseOfficeWinHost parentHost = UIHelper.GetParentHostForm(wpfUserControl);

      string selectedLinks = GetSelectedLinksJson();
      var changeSourceModel = JsonUtilities.ParseJson<ApiChangeSourceInitializeModel>(this._adapter.ChangeSourceInitialize(selectedLinks));

      string warningMessage = ResourceStrings.LIM_ChangeSourceMultipleSourceFileCaption;
      if (!AreAllLinksFromSameSource())
      {
        // Only Yes opens the change source dialog; any other answer returns. The parent style is
        // set back after the prompt either way.
        var dialogResult = this.LaunchConfirmationWithTitleModal(wpfUserControl, ResourceStrings.LIM_ChangeSourceMultipleSourceFilesTitle, warningMessage);
        UIHelper.SetParentStyle(parentHost, true);
        if (dialogResult == System.Windows.Forms.DialogResult.Yes)
        {
          OpenChangeSource(wpfUserControl, parentHost, changeSourceModel, false);
          parentHost.Activate();
        }
        return;
      }
      else
      {
        OpenChangeSource(wpfUserControl, parentHost, changeSourceModel, false);
        parentHost.Activate();
      }
    }
    /// <summary>
    /// Sizes the dialog 700 wide and 100 less than the owner's height, so an owner 800 high gives
    /// 700. Yes shows the all-links-updated message and refreshes. The parent style is switched off
    /// for the dialog and back on afterwards, whatever the result.
    /// </summary>
    protected void OpenChangeSource(UserControl owner, BaseOfficeWinHost parentHost, ApiChangeSourceInitializeModel changeSourceModel, bool newVersionDetected)
    {
      var uiController = new ChangeSourceView(changeSourceModel, _adapter, _appType, newVersionDetected);
      uiController.FormStyle = System.Windows.Forms.FormBorderStyle.None;
      uiController.FormSize = new System.Windows.Size(700, owner.ActualHeight - 100);

      UIHelper.SetParentStyle(parentHost, false);
      var result = uiController.ShowOfficeDialog(parentHost);
      if (result == System.Windows.Forms.DialogResult.Yes)
      {
        this.OpenValidationDialog(owner, false, ResourceStrings.LIMAllLinksSuccesUpdateResult);
        //Refresh results
        RefreshView();
      }

      UIHelper.SetParentStyle(parentHost, true);
    }

    #endregion

    #region Unlink

    public ICommand UnlinkCommand { get; set; }

    protected void Unlink(object parameter)
    {
      UserControl wpfUserControl = parameter as UserControl;

      var message = ResourceStrings.Linking_UnlinkConfirmation;
      // Only Yes sends the selected links to the adapter and refreshes the view.
      var dialogResult = LaunchConfirmationModal(wpfUserControl, message);
      if (dialogResult == System.Windows.Forms.DialogResult.Yes)
      {
        string selectedLinks = GetSelectedLinksJson();
        _adapter.UnlinkLinks(selectedLinks);

        RefreshView();
      }
    }
    #endregion

    #region Update
    /// <summary>
    /// True only when there is at least one link, the child view model reports that the selection
    /// can be updated, and validation mode is off.
    /// </summary>
    protected bool CanExecuteLinkingCommands(object param)
    {
      bool hasLinks = LimInfo.LinkCount > 0;
      return (CurrentViewByModel.CanUpdateSelectedLinks() && hasLinks) && !IsValidation;
    }

    private DialogResult LaunchConfirmationModal(UserControl owner, string message)
    {
      DialogResult dialogResult;
      using (var uiController = new ConfirmationDialogView(""))
      {
        var parent = UIHelper.GetParentHostForm(owner);
        UIHelper.SetParentStyle(parent, false);
        uiController.DataContext = new ConfirmationDialogViewModel(message);
        dialogResult = uiController.ShowOfficeDialog(parent);
        UIHelper.SetParentStyle(parent, true);
      }

      return dialogResult;
    }

    /// <summary>
    /// Unlike LaunchConfirmationModal, this does not toggle the parent style itself; ChangeSource
    /// sets it back afterwards.
    /// </summary>
    private DialogResult LaunchConfirmationWithTitleModal(UserControl owner, string title, string message)
    {
      DialogResult dialogResult;
      var parent = UIHelper.GetParentHostForm(owner);
      using (var uiController = new ConfirmationDialogViewWithTitle(""))
      {
        uiController.DataContext = new ConfirmationDialogWithTitleViewModel(title, message);
        dialogResult = uiController.ShowOfficeDialog(parent);
      }

      return dialogResult;
    }

    /// <summary>
    /// Returns true, meaning go ahead, only when the feature discovery dialog closes with No; any
    /// other result, including Yes, stops the update or validation.
    /// </summary>
    private bool LaunchCloudLinkingFeatureDiscovery(UserControl owner)
    {

      DialogResult dialogResult = DialogResult.None;
      using (var uiController = new FeatureDiscoveryView(this._adapter))
      {
        var parent = UIHelper.GetParentHostForm(owner);
        UIHelper.SetParentStyle(parent, false);
        dialogResult = uiController.ShowOfficeDialog(parent);
        UIHelper.SetParentStyle(parent, true);
      }

      if (dialogResult == DialogResult.No)
      {
        return true;
      }
      else
      {
        return false;
      }
    }


    #region All UpdateCommand

    public ICommand UpdateAllLinksCommand { get; set; }

    /// <summary>
    /// Passes no selection, so the adapter calls in RouteUpdateCommandToAppropriateView receive the
    /// null default for an update of all links.
    /// </summary>
    protected void UpdateAllLinks(object param)
    {
      UserControl wpfUserControl = param as UserControl;
      BaseOfficeWinHost parentHost = UIHelper.GetParentHostForm(wpfUserControl);


      RouteUpdateCommandToAppropriateView(wpfUserControl, parentHost);
    }

    protected bool CanUpdateAllLinks(object param)
    {
      return LimInfo.LinkCount > 0;
    }

    #endregion

    #region Selected Update command

    public ICommand UpdateSelectedLinksCommand { get; set; }

    protected void UpdateSelectedLinks(object param)
    {
      UserControl wpfUserControl = param as UserControl;
      BaseOfficeWinHost parentHost = UIHelper.GetParentHostForm(wpfUserControl);
      string selectedLinks = GetSelectedLinksJson();
      RouteUpdateCommandToAppropriateView(wpfUserControl, parentHost, selectedLinks);
    }

    #endregion

    /// <summary>
    /// Flow: clipboard check, then the cloud linking prompt when the adapter asks for it. If new
    /// versions are found, the change source dialog opens in new-version mode and the method
    /// returns. Otherwise UpdateLinks' JSON becomes _validationResponse, followed by the result
    /// dialog or validation view and a refresh.
    /// </summary>
    private void RouteUpdateCommandToAppropriateView(UserControl owner, BaseOfficeWinHost parentHost, string selectedLinks = null)
    {
      //Check clipboard
      string clipboardOwner = string.Empty;
      if (ClipboardWrapper.GetClipboardOwner(out clipboardOwner))
      {
        if (string.IsNullOrEmpty(clipboardOwner))
        {
          ToastNotificationManager.Instance.Show(ResourceStrings.ClipboardBlockedExceptionMessageGeneric, ToastNotificationType.Alert);
          return;
        }

        var clipboardBlockedException = string.Format(ResourceStrings.ClipboardBlockedExceptionMessage, clipboardOwner);
        ToastNotificationManager.Instance.Show(clipboardBlockedException, ToastNotificationType.Alert);
        return;
      }

      // When this is false, no prompt is shown and shouldUpdate stays true.
      bool showCloudLinkingPrompt = _adapter.CloudLinkingShowPrompt(selectedLinks);
      bool shouldUpdate = true;

      if (showCloudLinkingPrompt)
      {
        shouldUpdate = this.LaunchCloudLinkingFeatureDiscovery(owner);
      }

      if (shouldUpdate)
      {
        // The new-version path returns before ProcessValidationAndOpenView, since OpenChangeSource
        // shows its own result and refreshes.
        bool checkForNewVersions = _adapter.CheckForNewVersionsOnUpdate(selectedLinks);
        if (checkForNewVersions)
        {
          var changeSourceModel = JsonUtilities.ParseJson<ApiChangeSourceInitializeModel>(this._adapter.ChangeSourceInitialize(selectedLinks));
          OpenChangeSource(owner, parentHost, changeSourceModel, true);

          return;
        }
        else
        {
          string validationResponseJson = _adapter.UpdateLinks(selectedLinks);
          _validationResponse = JsonUtilities.ParseJson<ValidationResponseModel>(validationResponseJson);
        }
        parentHost.Activate();
        ProcessValidationAndOpenView(owner);
        this.RefreshView();
      }
    }
    #endregion

    #region Validation

    public ICommand ValidateLinksCommand { get; set; }
    /// <summary>
    /// Keeps the selection as a list so InitializeValidationResponseModel can choose between
    /// validating the selection and validating everything.
    /// </summary>
    protected void ValidateLinks(object param)
    {
      string owner = string.Empty;
      if (ClipboardWrapper.GetClipboardOwner(out owner))
      {
        if (string.IsNullOrEmpty(owner))
        {
          ToastNotificationManager.Instance.Show(ResourceStrings.ClipboardBlockedExceptionMessageGeneric, ToastNotificationType.Alert);
          return;
        }

        var clipboardBlockedException = string.Format(ResourceStrings.ClipboardBlockedExceptionMessage, owner);
        ToastNotificationManager.Instance.Show(clipboardBlockedException, ToastNotificationType.Alert);
        return;
      }

      UserControl wpfUserControl = param as UserControl;
      List<string> selectedLinks = GetSelectedLinks();

      var showCloudLinkingPrompt = _adapter.CloudLinkingShowPrompt(JsonUtilities.ToJson(selectedLinks));
      bool shouldValidate = true;

      if (showCloudLinkingPrompt)
      {
        shouldValidate = this.LaunchCloudLinkingFeatureDiscovery(wpfUserControl);
      }

      if (shouldValidate)
      {
        InitializeValidationResponseModel(selectedLinks);
        ProcessValidationAndOpenView(wpfUserControl);
        this.RefreshView();
      }
    }

    private void InitializeValidationResponseModel(List<string> selectedLinks)
    {
      string validationResponseJson;

      // An empty selection (Count 0) validates all links; both adapter calls pass true.
      if (selectedLinks.Count > 0)
      {
        //Validate particular selected from the LIM
        validationResponseJson = _adapter.ValidateLinks(JsonUtilities.ToJson(selectedLinks), true);
      }
      else
      {
        //Validate all links
        validationResponseJson = _adapter.ValidateAllLinks(true);
      }

      _validationResponse = JsonUtilities.ParseJson<ValidationResponseModel>(validationResponseJson);
    }

    /// <summary>
    /// Precondition: _validationResponse is set. SUCCESS shows a non-error dialog and GLOBALERROR
    /// an error dialog; any other Result turns on validation mode, which builds the validation view
    /// from the response.
    /// </summary>
    private void ProcessValidationAndOpenView(UserControl owner)
    {
      if (_validationResponse.Result == validationSuccess)
      {
        this.OpenValidationDialog(owner, false, _validationResponse.Message);
        return;
      }
      else if (_validationResponse.Result == validationGlobalError)
      {
        this.OpenValidationDialog(owner, true, _validationResponse.Message);
        return;
      }
      else
      {
        IsValidation = true;
      }
    }

    /// <summary>
    /// isError selects the dialog's error form; the parent style is off only while the modal dialog
    /// is shown.
    /// </summary>
    protected void OpenValidationDialog(UserControl owner, bool isError, string message)
    {
      var parent = UIHelper.GetParentHostForm(owner);
      var uiController = new Validation.ValidationDialog.ValidationDialog(isError, message);
      UIHelper.SetParentStyle(parent, false);
      uiController.ShowOfficeDialog(parent);
      UIHelper.SetParentStyle(parent, true);
    }

    public ICommand BackToViewCommand { get; set; }

    /// <summary>
    /// Leaving validation mode disposes the validation view through the IsValidation setter, and
    /// the list is then rebuilt.
    /// </summary>
    protected void BackToView(object param)
    {
      IsValidation = false;
      this.RefreshView();
    }
    #endregion

    #region Close Window Command
    public ICommand CloseWindowCommand { get; set; }

    /// <summary>
    /// Does nothing when no parent host is found for the visual.
    /// </summary>
    protected void CloseWindow(Visual wpfUserControl)
    {
      BaseOfficeWinHost parent = UIHelper.GetParentHostForm(wpfUserControl);
      if (parent != null)
      {
        parent.Close();
      }
    }
    #endregion


    #region Highlight

    public ICommand HighlightLinksCommand { get; private set; }

    /// <summary>
    /// The adapter receives the selected links as JSON; no dialog or refresh follows.
    /// </summary>
    protected void HighlightLinks(object parameter)
    {
      string selectedLinksJson = GetSelectedLinksJson();
      _adapter.HighlightLinks(selectedLinksJson);
    }

    #endregion


    #endregion

    #region Disposing
    /// <summary>
    /// Disposes the child view model and cleans up the adapter, then removes the two broadcast
    /// handlers added in the constructor.
    /// </summary>
    public void Dispose()
    {
      DisposeActiveViewModel();
      DisposeAdapter();

      PubSubManager.UnsubscribeFromBroadcast(PubSubEvents.LinkedItemManager.RefreshLinks, RefreshLimView);
      PubSubManager.UnsubscribeFromBroadcast(PubSubEvents.LinkedItemManager.LaunchValidation, LaunchValidation);
    }

    private void DisposeAdapter()
    {
      if (_adapter != null)
      {
        _adapter.Cleanup();
        _adapter = null;
      }
    }

    /// <summary>
    /// Disposes only when the current validation view implements IDisposable; the field keeps its
    /// reference.
    /// </summary>
    private void DisposeValidationView()
    {
      if (_validationView != null)
      {
        if (_validationView is IDisposable disposableView)
        {
          disposableView.Dispose();
        }
      }
    }

    /// <summary>
    /// Disposes only when the current child view model implements IDisposable; the ViewByLocation
    /// setter calls this before replacing it.
    /// </summary>
    private void DisposeActiveViewModel()
    {
      if (_currentViewByModel != null)
      {
        if (CurrentViewByModel is IDisposable disposable)
        {
          disposable.Dispose();
        }
      }
    }
    #endregion
  }
}
