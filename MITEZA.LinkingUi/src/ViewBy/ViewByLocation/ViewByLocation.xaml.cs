/*
 * Code-behind for the slide-grouped link view. Its selection handler keeps the parent links'
 * thumbnail selection flags in line with the list's selection, and expands and scrolls to the
 * newly chosen slide.
 */
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.LinkingUi.ViewBy.ViewByLocation
{
    public partial class ViewByLocation : UserControl
    {
        public ViewByLocation()
        {
            InitializeComponent();
        }

        private void SlideSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only changes that add an item are handled, and the first added item is expected to
            // be a parent link view model.
            if (e.AddedItems.Count > 0)
            {
                ParentLinkViewModel parentLink = e.AddedItems[0] as ParentLinkViewModel;
                parentLink.ThumbNailSelected(true);
                foreach (var item in e.RemovedItems)
                {                    
                    var link = item as ParentLinkViewModel;
                    if (link != null)
                    {
                        link.ThumbNailSelected(false);
                    }
                }
                parentLink.ParentLinkIsExpanded = true;
                this.SlideList.ScrollIntoView(parentLink);
            }
        }
    }
}
