using System;
using System.Windows;
using System.Windows.Media;

using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Windows.Interop;

using MITEZA.OfficeUi.Core;

using FENDALIO.Logging;

namespace MITEZA.OfficeUi
{
    /// <summary>Helper methods for WPF elements and their hosts</summary>
    public static class UIHelper
    {
        /// <summary>
        /// Returns the parent host form if passed a reference to a wpf user control
        /// </summary>
        public static BaseOfficeWinHost GetParentHostForm(this System.Windows.Media.Visual wpfUserControl)
        {
            try
            {
                // Null when the visual is not connected to a window, or is hosted by something
                // other than an HwndSource. In that case this returns null.
                if (PresentationSource.FromVisual(wpfUserControl) as HwndSource != null)
                {
                    // Maps the WPF window handle back to its WinForms ElementHost. A host of a
                    // different type ends in null through the as-casts, and a failure in this
                    // chain is logged and also returns null.
                    return (Control.FromChildHandle((PresentationSource.FromVisual(wpfUserControl) as HwndSource).Handle) as ElementHost).Parent as BaseOfficeWinHost;
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error(ex.Message + ": " + ex.StackTrace.ToString());
            }
            return null;
        }

        /// <summary>
        /// Returns the parent host userControl if passed a reference to a wpf user control
        /// </summary>
        public static BaseOfficeWinHostUserControl GetParentHostUserControl(System.Windows.Media.Visual wpfUserControl)
        {
            try
            {
                if (PresentationSource.FromVisual(wpfUserControl) as HwndSource != null)
                {
                    // Same lookup as GetParentHostForm, but the ElementHost's parent must be a
                    // BaseOfficeWinHostUserControl.
                    return (Control.FromChildHandle((PresentationSource.FromVisual(wpfUserControl) as HwndSource).Handle) as ElementHost).Parent as BaseOfficeWinHostUserControl;
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error(ex.Message + ": " + ex.StackTrace.ToString());
            }
            return null;
        }

        /// <summary>
        /// Helper method that will scan through the visual tree starting with
        /// the specified child element and returns the parent visual T.
        /// </summary>
        /// <typeparam name="T">Type of parent requested.</typeparam>
        /// <param name="childObject">Object (e.g., container) contained within a tree.</param>
        /// <returns>First ancestor within tree of type T.</returns>
        public static T GetVisualAncestor<T>(object childObject) where T : Visual
        {
            DependencyObject parentObject = childObject as DependencyObject;

            // childObject itself is returned if it is already a T. A non-DependencyObject gives
            // null.
            while ((parentObject != null) && !(parentObject is T))
            {
                parentObject = VisualTreeHelper.GetParent(parentObject);
            }
            return parentObject as T;
        }

        /// <summary>
        /// Sets whether form is dsiabled or not.
        /// Called during any WPF modal popup.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="NoChildOpen"></param>
        public static void SetParentStyle(this BaseOfficeWinHost parent, Boolean NoChildOpen)
        {
            // Passing false disables the whole host and its children until it is set back to true.
            parent.Enabled = NoChildOpen;
        }

        /// <summary>
        /// Sets whether form is dsiabled or not.
        /// Called during any WPF modal popup.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="NoChildOpen"></param>
        public static void SetParentStyle(BaseOfficeWinHostUserControl parent, Boolean NoChildOpen)
        {
            parent.Enabled = NoChildOpen;
        }

        /// <summary>
        /// Returns the top most ancestor of a specific type given the element passed.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="element"></param>
        /// <returns></returns>
        public static T GetTopMostAncestorOfType<T>(Visual element) where T : Visual
        {
            T parentOfType = null;
            DependencyObject currentParent = element;
            // Walks all the way to the root and keeps the last match, so it returns the outermost
            // T, not the nearest. The element itself is never considered.
            while (currentParent != null)
            {
                currentParent = VisualTreeHelper.GetParent(currentParent);
                if (currentParent != null && currentParent is T)
                {
                    parentOfType = (T)currentParent;
                }
            }
            return parentOfType;
        }

        /// <summary>
        /// Tests whether or not the descendent has the specified ancestor through the
        /// application of logical and visual tree traversals.
        /// <param name="ancestor">Intended ancestor.</param>
        /// <param name="descendent">Potential descendent.</param>
        /// <returns>true if the descendent's ancestor chain terminates at the specfied ancestor.</returns>
        /// </summary>
        public static bool IsDescendent(DependencyObject ancestor, DependencyObject descendent)
        {
            bool isAncestorDescendent = false;

            // Also returns true when ancestor and descendent are the same object.
            while (descendent != null && !isAncestorDescendent)
            {
                if (ancestor == descendent)
                {
                    isAncestorDescendent = true;
                }
                else if (descendent is FrameworkContentElement)
                {
                    // Content elements have no visual parent, so they are walked through the
                    // logical or content tree until a visual is reached.
                    descendent = ((FrameworkContentElement)descendent).Parent;
                }
                else if (descendent is ContentElement)
                {
                    descendent = ContentOperations.GetParent((ContentElement)descendent);
                }
                else
                {
                    descendent = VisualTreeHelper.GetParent(descendent);
                }
            }
            return isAncestorDescendent;
        }
    }
}
