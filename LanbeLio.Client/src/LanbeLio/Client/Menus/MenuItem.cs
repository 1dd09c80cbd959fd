namespace LanbeLio.Client.Menus
{
    /// <summary>
    /// One item of a control's list in menu.xml: the value handed to the server and the text shown.
    /// </summary>
    public class MenuItem
    {
        public MenuItem(string value, string text, int id, int parentId, int sortOrder)
        {
            Value = value;
            Text = text;
            Id = id;
            ParentId = parentId;
            SortOrder = sortOrder;
        }

        public string Value { get; private set; }

        public string Text { get; private set; }

        public int Id { get; private set; }

        public int ParentId { get; private set; }

        public int SortOrder { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
