/*
 * Builds a WinForms tree from an XML node and collects searchable items along the way. RefreshTree
 * clears searchList and walks TreeRefData with an XPathNavigator, creating one TreeItemType per
 * XML node in pre-order. It then replaces the visible nodes, nesting them under RootNode when one
 * is set. Each item and its TreeNode point at each other through Tag and TreeRef. searchList
 * holds, in document order, only the items whose IsSearchable returns true.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using FENDALIO.Logging;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms
{
    public class SearchableXmlTree<TreeItemType> : TreeView where TreeItemType : ISearchableTreeItem<XmlNode>, new() {

        public List<ISearchableTreeItem<XmlNode>> searchList { get; set; }
        public TreeNode RootNode { get; set; }
        public XmlNode TreeRefData { get; set; }

        public SearchableXmlTree() {
            searchList = new List<ISearchableTreeItem<XmlNode>>();
        }

        public void RefreshTree() {
            searchList.Clear();
            // The tree is built before the view is cleared. A failed build returns null, so the
            // view ends up empty, or showing only an empty RootNode.
            List<TreeNode> treeItems = GetTreeAndPopulateSearchList();
            BeginUpdate();
            Nodes.Clear();
            TreeNodeCollection nodes = null;
            if (RootNode == null) {
                nodes = Nodes;
            } else {
                RootNode.Nodes.Clear();
                Nodes.Add(RootNode);
                nodes = RootNode.Nodes;
            }

            if (treeItems != null) {
                foreach (TreeNode tn in treeItems) {
                    nodes.Add(tn);
                }
            }
            // When there is exactly one top-level node, either RootNode or a single XML element,
            // it is expanded to show its children.
            if (Nodes != null && Nodes.Count == 1) {
                Nodes[0].Expand();
            }
            EndUpdate();
        }

        private List<TreeNode> GetTreeAndPopulateSearchList() {
            if (TreeRefData != null) {
                XPathNavigator treeNav = TreeRefData.CreateNavigator();
                // The top level starts at the first element after TreeRefData's position in
                // document order, for example the document element when TreeRefData is an
                // XmlDocument. It continues through that node's following siblings. Children are
                // taken with MoveToFirstChild and MoveToNext, which use no node-type filter, so
                // text and comment nodes become items too.
                if (treeNav.MoveToFollowing(XPathNodeType.Element)) {
                    try {
                        List<TreeNode> treeNodes = new List<TreeNode>();
                        do {
                            XPathNavigator childrenNav = treeNav.Clone();
                            // Create the toplevel node
                            TreeNode node = CreateNodeAndPopulateSearchList(treeNav);
                            treeNodes.Add(node);
                            if (childrenNav.MoveToFirstChild()) {
                                do {
                                    node.Nodes.Add(GetChildrenAndPopulateSearchTree(childrenNav));
                                }
                                while (childrenNav.MoveToNext());
                            }
                        }
                        while (treeNav.MoveToNext());
                        return treeNodes;
                    } catch (System.Exception ex) {
                        // On any exception the error is logged and null is returned. Items already
                        // added to searchList stay there.
                        Logger.Default.Error(ex, "SearchableTree.Populate");
                    }
                }
            }
            return null;
        }

        private TreeNode GetChildrenAndPopulateSearchTree(XPathNavigator treeNav) {
            XPathNavigator childrenNav = treeNav.Clone();
            // Create the toplevel node
            TreeNode node = CreateNodeAndPopulateSearchList(treeNav);
            if (childrenNav.MoveToFirstChild()) {
                do {
                    node.Nodes.Add(GetChildrenAndPopulateSearchTree(childrenNav));
                }
                while (childrenNav.MoveToNext());
            }
            return node;
        }

        #region Get TreeStructure For XmlRefData
        private TreeNode CreateNodeAndPopulateSearchList(XPathNavigator nav) {
            TreeItemType item = new TreeItemType();
            // The cast to IHasXmlNode holds for navigators created from an XmlNode, which is how
            // TreeRefData's navigator is made.
            item.RefData = ((IHasXmlNode)nav).GetNode();

            var node = new TreeNode(item.DisplayName);
            node.Tag = item;
            item.TreeRef = node;

            if (item.IsSearchable()) {
                searchList.Add(item);
            }

            node.ToolTipText = item.DisplayName;
            return node;
        }
        #endregion
    }
}
