/*
 * Hosts the linked item manager as an Office WPF window sized 1150 by 800 and creates the
 * PubSubManager shared with its view model and child views. Whenever a FocusOfficeForm message
 * arrives, it activates the container form. Disposal is passed on to the DataContext when that
 * object is disposable.
 */
using FENDALIO.Interfaces;
using FENDALIO.Linking.Api;
using MITEZA.LinkingUi.ChangeSource;
using MITEZA.LinkingUi.Validation;
using MITEZA.LinkingUi.ViewBy;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.ConfirmationDialog;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using System;
using System.Windows;

namespace MITEZA.LinkingUi
{
  public partial class LinkedItemManager : BaseOfficeWPFHost, IDisposable
  {

    private PubSubManager _pubSub;
    private double _formHeight = 800;
    private double _formWidth = 1150;

    public LinkedItemManager(IAdapterFactory<ILinkingAdapter> adapterFactory, OfficeApplicationType appType) : base(Localization.ResourceStrings.General_LinkedItemManager_Title)
    {
      this.InitializeComponent();
      FormSize = new System.Windows.Size(_formWidth, _formHeight);
      _pubSub = new PubSubManager();
      _pubSub.Subscribe(PubSubEvents.General.FocusOfficeForm, FocusOfficeForm);

      // The view model gets this same PubSubManager, so messages it or its child views publish on
      // it reach this window's FocusOfficeForm handler.
      this.DataContext = new LinkedItemManagerViewModel(adapterFactory, appType, _pubSub);

    }

    private void FocusOfficeForm(object sender, Message e)
    {
      ContainerForm.Activate();
    }

    public override void Dispose()
    {
      if (this.DataContext is IDisposable disposableDataContext)
      {
        disposableDataContext.Dispose();
        disposableDataContext = null;
      }
    }
  }
}
