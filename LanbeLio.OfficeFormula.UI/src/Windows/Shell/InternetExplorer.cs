/*
 * Gives managed code an IWebBrowser2 object by extending ComWrapper with a fixed class id, and
 * implements every interface member by forwarding it unchanged to WrappedObject. Nothing is
 * cached, validated or caught here: each property read goes back to the COM object, each setter
 * writes straight through, and any exception from a call reaches the caller. Arguments passed by
 * ref or out flow in both directions untouched.
 */
using System;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.Logging;


namespace LanbeLio.OfficeFormula.UI.Windows.Shell
{
    public class InternetExplorer : ComWrapper<IWebBrowser2>, IWebBrowser2
    {
        /// <summary>
        /// Class id handed to the base constructor, the only input it receives; the field is static
        /// and not readonly, so the value is shared by all instances.
        /// </summary>
        private static Guid CLSID_InternetExplorer = new Guid("0002DF01-0000-0000-C000-000000000046");

        /// <summary>
        /// Construction goes entirely through the base class with the id above; this type adds no
        /// setup of its own.
        /// </summary>
        public InternetExplorer()
            : base(CLSID_InternetExplorer)
        {
        }

        public void GoBack()
        {
            WrappedObject.GoBack();
        }

        public void GoForward()
        {
            WrappedObject.GoForward();
        }

        public void GoHome()
        {
            WrappedObject.GoHome();
        }

        public void GoSearch()
        {
            WrappedObject.GoSearch();
        }

        /// <summary>
        /// All four object arguments are ref, so values the COM call writes back land in the
        /// caller's variables; the string Url is passed by value.
        /// </summary>
        public void Navigate(string Url, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
        {
            WrappedObject.Navigate(Url, ref flags, ref targetFrameName, ref postData, ref headers);
        }

        public void Refresh()
        {
            WrappedObject.Refresh();
        }

        /// <summary>
        /// The level argument is by ref, letting the wrapped call both read and update the caller's
        /// value.
        /// </summary>
        public void Refresh2(ref object level)
        {
            WrappedObject.Refresh2(ref level);
        }

        public void Stop()
        {
            WrappedObject.Stop();
        }

        public object Application
        {
            get { return WrappedObject.Application; }
        }

        public object Parent
        {
            get { return WrappedObject.Parent; }
        }

        public object Container
        {
            get { return WrappedObject.Container; }
        }

        public object Document
        {
            get { return WrappedObject.Document; }
        }

        public bool TopLevelContainer
        {
            get { return WrappedObject.TopLevelContainer; }
        }

        public string Type
        {
            get { return WrappedObject.Type; }
        }

        /// <summary>
        /// Position and size setters write directly to the wrapped object, so a following read
        /// reports what the COM side holds, not a local copy.
        /// </summary>
        public int Left
        {
            get { return WrappedObject.Left; }
            set { WrappedObject.Left = value; }
        }

        public int Top
        {
            get { return WrappedObject.Top; }
            set { WrappedObject.Top = value; }
        }

        public int Width
        {
            get { return WrappedObject.Width; }
            set { WrappedObject.Width = value; }
        }

        public int Height
        {
            get { return WrappedObject.Height; }
            set { WrappedObject.Height = value; }
        }

        public string LocationName
        {
            get { return WrappedObject.LocationName; }
        }

        public string LocationURL
        {
            get { return WrappedObject.LocationURL; }
        }

        public bool Busy
        {
            get { return WrappedObject.Busy; }
        }

        /// <summary>
        /// Forwarded like every other member; whatever state the wrapped object is left in
        /// afterwards is not tracked here.
        /// </summary>
        public void Quit()
        {
            WrappedObject.Quit();
        }

        /// <summary>
        /// Both out values are assigned by the wrapped call, as C# requires before this method
        /// returns.
        /// </summary>
        public void ClientToWindow(out int pcx, out int pcy)
        {
            WrappedObject.ClientToWindow(out pcx, out pcy);
        }

        /// <summary>
        /// Property values are stored and read by the wrapped object; this class keeps no table of
        /// its own, so GetProperty returns only what the COM side holds.
        /// </summary>
        public void PutProperty(string property, object vtValue)
        {
            WrappedObject.PutProperty(property, vtValue);
        }

        public object GetProperty(string property)
        {
            return WrappedObject.GetProperty(property);
        }

        public string Name
        {
            get { return WrappedObject.Name; }
        }

        public int HWND
        {
            get { return WrappedObject.HWND; }
        }

        public string FullName
        {
            get { return WrappedObject.FullName; }
        }

        public string Path
        {
            get { return WrappedObject.Path; }
        }

        public bool Visible
        {
            get { return WrappedObject.Visible; }
            set { WrappedObject.Visible = value; }
        }

        public bool StatusBar
        {
            get { return WrappedObject.StatusBar; }
            set { WrappedObject.StatusBar = value; }
        }

        public string StatusText
        {
            get { return WrappedObject.StatusText; }
            set { WrappedObject.StatusText = value; }
        }

        public int ToolBar
        {
            get { return WrappedObject.ToolBar; }
            set { WrappedObject.ToolBar = value; }
        }

        public bool MenuBar
        {
            get { return WrappedObject.MenuBar; }
            set { WrappedObject.MenuBar = value; }
        }

        public bool FullScreen
        {
            get { return WrappedObject.FullScreen; }
            set { WrappedObject.FullScreen = value; }
        }

        /// <summary>
        /// Unlike Navigate, the address is an object passed by ref, so it too can be changed by the
        /// call.
        /// </summary>
        public void Navigate2(ref object URL, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
        {
            WrappedObject.Navigate2(ref URL, ref flags, ref targetFrameName, ref postData, ref headers);
        }

        public OLECMDF QueryStatusWB(OLECMDID cmdID)
        {
            return WrappedObject.QueryStatusWB(cmdID);
        }

        /// <summary>
        /// pvaOut is forwarded as a raw pointer with no marshalling or allocation here, while pvaIn
        /// travels by ref.
        /// </summary>
        public void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, IntPtr pvaOut)
        {
            WrappedObject.ExecWB(cmdID, cmdexecopt, ref pvaIn, pvaOut);
        }

        public void ShowBrowserBar(ref object pvaClsid, ref object pvarShow, ref object pvarSize)
        {
            WrappedObject.ShowBrowserBar(ref pvaClsid, ref pvarShow, ref pvarSize);
        }

        /// <summary>
        /// Read-only, and each access asks the wrapped object again, so repeated reads can return
        /// different values.
        /// </summary>
        public WebBrowserReadyState ReadyState
        {
            get { return WrappedObject.ReadyState; }
        }

        public bool Offline
        {
            get { return WrappedObject.Offline; }
            set { WrappedObject.Offline = value; }
        }

        public bool Silent
        {
            get { return WrappedObject.Silent; }
            set { WrappedObject.Silent = value; }
        }

        public bool RegisterAsBrowser
        {
            get { return WrappedObject.RegisterAsBrowser; }
            set { WrappedObject.RegisterAsBrowser = value; }
        }

        public bool RegisterAsDropTarget
        {
            get { return WrappedObject.RegisterAsDropTarget; }
            set { WrappedObject.RegisterAsDropTarget = value; }
        }

        public bool TheaterMode
        {
            get { return WrappedObject.TheaterMode; }
            set { WrappedObject.TheaterMode = value; }
        }

        public bool AddressBar
        {
            get { return WrappedObject.AddressBar; }
            set { WrappedObject.AddressBar = value; }
        }

        public bool Resizable
        {
            get { return WrappedObject.Resizable; }
            set { WrappedObject.Resizable = value; }
        }
    }
}
