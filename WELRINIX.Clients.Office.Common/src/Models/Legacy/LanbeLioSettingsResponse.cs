/*
 * Parses a settings XML document into a tree of menu sets, their controls and the items in each
 * control, and finds one control by its two ids. In that XML, each child of the root element is a
 * menu set, each "Control" child is a control and each "item" child is an item. Element names are
 * case-sensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace WELRINIX.Clients.Office.Common.Models.Legacy
{
    public class LanbeLioSettingsResponse
    {
        private List<MenuSet> _menusets;

        public List<MenuSet> MenuSets
        {
            get { return _menusets; }
        }

        public LanbeLioSettingsResponse()
        {
            _menusets = new List<MenuSet>();
        }

        /// <summary>
        /// Appends to MenuSets rather than replacing them, so parsing twice keeps both sets of
        /// results. The attributes "id" and, for items, "display" are required: a missing one
        /// throws NullReferenceException part-way through, and the menu sets finished before it
        /// stay in the list. "isDefault" and "sortOrder" are optional and stay null when absent.
        /// For example, &lt;r&gt;&lt;m id="A"&gt;&lt;Control id="c"&gt;&lt;item id="1"
        /// display="One"&gt;v&lt;/item&gt;&lt;/Control&gt;&lt;/m&gt;&lt;/r&gt; gives menu set A,
        /// control c and item 1 with the value "v".
        /// </summary>
        public void ParsetheInput(string ToBeParsed)
        {
            var document = new XmlDocument();
            document.LoadXml(ToBeParsed);
            var menuSetNodes = document.DocumentElement.ChildNodes;
            foreach (XmlNode node in menuSetNodes)
            {

                var menuSet = new MenuSet();
                menuSet.Id = node.Attributes["id"].Value;
                menuSet.Controls = new List<Control>();

                var controlNodes = node.SelectNodes("Control");
                foreach (XmlNode cNode in controlNodes)
                {

                    var ctrl = new Control();
                    ctrl.Id = cNode.Attributes["id"].Value;
                    ctrl.Items = new List<Item>();


                    var itemNodes = cNode.SelectNodes("item");
                    foreach (XmlNode iNode in itemNodes)
                    {
                        var item = new Item();
                        item.Id = iNode.Attributes["id"].Value;
                        item.Display = iNode.Attributes["display"].Value;
                        if (iNode.Attributes["isDefault"] != null)
                        {
                            item.IsDefault = iNode.Attributes["isDefault"].Value;
                        }
                        if (iNode.Attributes["sortOrder"] != null)
                        {
                            item.SortOrder = iNode.Attributes["sortOrder"].Value;
                        }
                        // InnerText joins all text inside the item, including the text of any
                        // nested elements.
                        item.ItemActualValue = iNode.InnerText;
                        ctrl.Items.Add(item);
                    }
                    menuSet.Controls.Add(ctrl);
                }

                _menusets.Add(menuSet);

            }
        }

        /// <summary>
        /// When ids repeat, the first matching menu set and the first matching control win. A
        /// missing menu set or control throws ArgumentOutOfRangeException, and null is never
        /// returned.
        /// </summary>
        public Control GetControlOptions(string menuSetId, string controlId)
        {
            var menuSet = _menusets.Where(m => m.Id == menuSetId).FirstOrDefault();
            if (menuSet != null && menuSet.Controls != null)
            {
                var control = menuSet.Controls.Where(c => c.Id == controlId).FirstOrDefault();
                if (control != null)
                {
                    return control;
                }
            }
            throw new ArgumentOutOfRangeException();
        }
    }

    public class MenuSet
    {
        public string Id { get; set; }
        public List<Control> Controls;
    }

    public class Control
    {
        public string Id { get; set; }
        public List<Item> Items;
    }

    public class Item
    {
        public string Id { get; set; }
        public string Display { get; set; }
        public string IsDefault { get; set; }
        public string SortOrder { get; set; }
        public string ItemActualValue { get; set; }
    }
}
