namespace FENDALIO.Interfaces
{
    /// <summary>
    /// What a charting command asks the chart builder to do.
    /// </summary>
    public enum ChartOperationType
    {
        Void = 0,
        Launch,
        New,
        NewChart,
        Create,
        Insert,
        InsertChart,
        AddMITEZAChart,
        Edit,
        EditChart,
        EditMITEZAChart,
        UpdateChart,
        Refresh,
        RefreshSelectedChart,
        RefreshAllCharts,
        Validate,
        ValidateSelectedChart,
        ValidateGroup,
        Open,
        Cancel,
        SendToPower
    }
}
