// Stand-in for the VSTO runtime's task panes (Microsoft.Office.Tools): a task pane holding a
// WinForms user control, and the per-add-in collection a shell add-in hands to its API's Startup.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public interface CustomTaskPane : IDisposable
    {
        UserControl Control { get; }
        string Title { get; }
        object Window { get; }
        bool Visible { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        MsoCTPDockPosition DockPosition { get; set; }

        event EventHandler VisibleChanged;
        event EventHandler DockPositionChanged;
    }

    public interface CustomTaskPaneCollection : IEnumerable<CustomTaskPane>, IDisposable
    {
        int Count { get; }
        CustomTaskPane this[int index] { get; }
        CustomTaskPane Add(UserControl control, string title);
        CustomTaskPane Add(UserControl control, string title, object window);
        bool Remove(CustomTaskPane customTaskPane);
        void RemoveAt(int index);
    }

    public class CustomTaskPaneStandIn : CustomTaskPane
    {
        private bool visible;
        private MsoCTPDockPosition dockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;

        public CustomTaskPaneStandIn(UserControl control, string title, object window)
        {
            this.Control = control;
            this.Title = title;
            this.Window = window;
            this.Width = 300;
            this.Height = 400;
        }

        public event EventHandler VisibleChanged;
        public event EventHandler DockPositionChanged;

        public UserControl Control { get; private set; }
        public string Title { get; private set; }
        public object Window { get; private set; }
        /// <summary>
        /// Width and Height are plain values here, accepted in any dock position and never applied
        /// to a window. In VSTO, setting Width on a pane docked at the top or bottom throws, and so
        /// does setting Height on a pane docked at the left or right.
        /// </summary>
        public int Width { get; set; }
        public int Height { get; set; }
        public bool IsDisposed { get; private set; }

        public bool Visible
        {
            get { return this.visible; }
            set
            {
                this.CheckDisposed();
                if (this.visible != value)
                {
                    this.visible = value;
                    this.VisibleChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public MsoCTPDockPosition DockPosition
        {
            get { return this.dockPosition; }
            set
            {
                this.CheckDisposed();
                if (this.dockPosition != value)
                {
                    this.dockPosition = value;
                    this.DockPositionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public void Dispose()
        {
            if (!this.IsDisposed)
            {
                this.IsDisposed = true;
                this.Control?.Dispose();
            }
        }

        private void CheckDisposed()
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException("CustomTaskPane");
            }
        }
    }

    public class CustomTaskPaneCollectionStandIn : CustomTaskPaneCollection
    {
        private readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();
        private readonly Func<object> activeWindow;

        /// <param name="activeWindow">The host's active window, the default owner of a new pane.</param>
        public CustomTaskPaneCollectionStandIn(Func<object> activeWindow)
        {
            this.activeWindow = activeWindow;
        }

        public int Count { get { return this.panes.Count; } }

        public CustomTaskPane this[int index] { get { return this.panes[index]; } }

        public CustomTaskPane Add(UserControl control, string title)
        {
            return this.Add(control, title, this.activeWindow?.Invoke());
        }

        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            CustomTaskPane pane = new CustomTaskPaneStandIn(control, title, window);
            this.panes.Add(pane);
            return pane;
        }

        public bool Remove(CustomTaskPane customTaskPane)
        {
            if (!this.panes.Remove(customTaskPane))
            {
                return false;
            }

            customTaskPane.Dispose();
            return true;
        }

        public void RemoveAt(int index)
        {
            this.Remove(this.panes[index]);
        }

        public void Dispose()
        {
            foreach (CustomTaskPane pane in this.panes.ToList())
            {
                this.Remove(pane);
            }
        }

        public IEnumerator<CustomTaskPane> GetEnumerator()
        {
            return this.panes.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
