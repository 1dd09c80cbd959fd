/*
 * Keeps the undo and redo lists in step with two broadcasts. On each refresh message it fetches
 * JSON from the adapter, parses it into a new collection and swaps it into the matching property.
 * It then raises that property's change notification. Dispose removes both subscriptions.
 */
using System;
using System.Collections.ObjectModel;
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.PubSub;
using FENDALIO.Utilities;

namespace MITEZA.ExcelUndoCustomUI
{
    public class CustomUndoViewModel : BaseViewModel, IDisposable
    {
        public ObservableCollection<CustomUndoModel> UndoStack { get; protected set; }
        public ObservableCollection<CustomUndoModel> RedoStack { get; protected set; }

        public ICustomUndoAdapter Adapter { get; protected set; }

        private PubSubManager _pubSub;

        /// <summary>
        /// With no arguments, the fixed sample lists of MockCustomUndoAdapter are used.
        /// </summary>
        public CustomUndoViewModel() : this(new MockCustomUndoAdapter()) { }

        public CustomUndoViewModel(ICustomUndoAdapter adapter)
        {
            Adapter = adapter;
            _pubSub = new PubSubManager();

            // Nothing is loaded here, so both collections stay null until their first refresh
            // broadcast arrives.
            PubSubManager.SubscribeToBroadcast("ExcelUndoRedo:RefreshExcelUndo", UpdateUndoStack);
            PubSubManager.SubscribeToBroadcast("ExcelUndoRedo:RefreshExcelRedo", UpdateRedoStack);
        }

        private void UpdateUndoStack(object sender, Message msg)
        {
            var json = Adapter.GetUndoStack();
            // The whole collection is replaced rather than edited. The auto-property raises
            // nothing, so the explicit notification below is what makes bindings refresh.
            UndoStack = JsonUtilities.ParseJson<ObservableCollection<CustomUndoModel>>(json);

            OnPropertyChanged("UndoStack");
        }

        private void UpdateRedoStack(object sender, Message msg)
        {
            var json = Adapter.GetRedoStack();
            RedoStack = JsonUtilities.ParseJson<ObservableCollection<CustomUndoModel>>(json);

            OnPropertyChanged("RedoStack");
        }

        public void Dispose()
        {
            // The same handler methods are passed so the subscriptions made in the constructor are
            // removed.
            PubSubManager.UnsubscribeFromBroadcast("ExcelUndoRedo:RefreshExcelUndo", UpdateUndoStack);
            PubSubManager.UnsubscribeFromBroadcast("ExcelUndoRedo:RefreshExcelRedo", UpdateRedoStack);
        }
    }
}
