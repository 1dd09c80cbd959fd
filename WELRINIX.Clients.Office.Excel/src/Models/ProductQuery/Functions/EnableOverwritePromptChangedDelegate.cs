namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {

    /// <summary>
    /// Notify that the 'enable overwrite prompt' state has changed
    /// </summary>
    /// <param name="bEnableOvewritePrompt">enableOvewritePrompt setting state</param>
    public delegate void EnableOverwritePromptChangedDelegate(bool bEnableOvewritePrompt);
}
