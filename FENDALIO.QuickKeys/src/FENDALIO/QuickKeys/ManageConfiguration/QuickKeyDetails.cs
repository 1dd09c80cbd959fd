namespace FENDALIO.QuickKeys.ManageConfiguration
{
    /// <summary>
    /// One row of the QuickKey list exported to Excel: the tool, its key combination, category,
    /// type (Native or ObleVia) and description.
    /// </summary>
    public class QuickKeyDetails
    {
        public QuickKeyDetails() { }

        public QuickKeyDetails(string commandId, string caption, string category, string description, string type, string keyCombination)
        {
            CommandId = commandId;
            Caption = caption;
            Category = category;
            Description = description;
            Type = type;
            KeyCombination = keyCombination;
        }

        public string CommandId { get; set; }
        public string Caption { get; set; }
        public string KeyCombination { get; set; }
        public string Category { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
    }
}
