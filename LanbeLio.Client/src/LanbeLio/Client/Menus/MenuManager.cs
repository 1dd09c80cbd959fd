using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace LanbeLio.Client.Menus
{
    /// <summary>
    /// Reads the item lists of the add-in's controls from the menu reference data (menu.xml):
    /// <c>&lt;Control id="Psw"&gt;&lt;Item value="1" text="Companies" id="1" parentId="0" sortOrder="1"/&gt;...</c>.
    /// An item with no value attribute carries its value as the XML inside it.
    /// </summary>
    public class MenuManager
    {
        private static readonly MenuManager s_default = new MenuManager();

        public static MenuManager Default
        {
            get { return s_default; }
        }

        /// <summary>
        /// The items of the control, in the order menu.xml lists them; null when menu.xml has no
        /// such control.
        /// </summary>
        public IList GetItemsForControl(ControlId controlId)
        {
            XmlDocument menu = RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.MenuXml);
            XmlNode control = menu.SelectSingleNode("//Control[@id='" + controlId + "']");
            if (control == null)
                return null;

            var items = new List<MenuItem>();
            foreach (XmlElement item in control.SelectNodes("Item"))
            {
                string value = item.HasAttribute("value") ? item.GetAttribute("value") : item.InnerXml;
                items.Add(new MenuItem(value, item.GetAttribute("text"), ReadInt(item, "id"), ReadInt(item, "parentId"), ReadInt(item, "sortOrder")));
            }
            return items;
        }

        private static int ReadInt(XmlElement item, string name)
        {
            int value;
            int.TryParse(item.GetAttribute(name), out value);
            return value;
        }
    }
}
