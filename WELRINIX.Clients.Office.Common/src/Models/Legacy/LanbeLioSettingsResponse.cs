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

        public void ParsetheInput(string ToBeParsed)
        {
            var toBeParsedXMl = new XmlDocument();
            toBeParsedXMl.LoadXml(ToBeParsed);
            var parentNode = toBeParsedXMl.DocumentElement.ChildNodes;
            foreach (XmlNode node in parentNode)
            {

                var contols = new MenuSet();
                contols.Id = node.Attributes["id"].Value;
                contols.Controls = new List<Control>();

                var ctrlNode = node.SelectNodes("Control");
                foreach (XmlNode cNode in ctrlNode)
                {

                    var ctrl = new Control();
                    ctrl.Id = cNode.Attributes["id"].Value;
                    ctrl.Items = new List<Item>();


                    var itemNode = cNode.SelectNodes("item");
                    foreach (XmlNode iNode in itemNode)
                    {
                        var iTem = new Item();
                        iTem.Id = iNode.Attributes["id"].Value;
                        iTem.Display = iNode.Attributes["display"].Value;
                        if (iNode.Attributes["isDefault"] != null)
                        {
                            iTem.IsDefault = iNode.Attributes["isDefault"].Value;
                        }
                        if (iNode.Attributes["sortOrder"] != null)
                        {
                            iTem.SortOrder = iNode.Attributes["sortOrder"].Value;
                        }
                        iTem.ItemActualValue = iNode.InnerText;
                        ctrl.Items.Add(iTem);
                    }
                    contols.Controls.Add(ctrl);
                }

                _menusets.Add(contols);

            }
        }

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
