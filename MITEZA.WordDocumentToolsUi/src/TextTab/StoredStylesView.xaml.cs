/*
 * Code-behind for the stored styles view. Its constructor only loads the component tree defined in
 * markup through InitializeComponent and adds no logic of its own.
 */
using System.Windows;
using MITEZA.WordDocumentToolsUi.Shared;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    /// <summary>
    /// Interaction logic for StoredStylesView.xaml
    /// </summary>
    public partial class StoredStylesView
    {
        public StoredStylesView()
        {
            InitializeComponent();
        }
    }
}
