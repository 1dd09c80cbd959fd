namespace WELRINIX.Clients.Office.Common.OnlineStorage.StorageService {
    using global::Microsoft.OData.Client;
    
    
    /// <summary>
    /// There are no comments for StoredObjectType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("StoredObjectType")]
    public enum StoredObjectType
    {
        /// <summary>
        /// There are no comments for ScreenerProject in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ScreenerProject")]
        ScreenerProject,
        
        /// <summary>
        /// There are no comments for ScreenerScreen in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ScreenerScreen")]
        ScreenerScreen,
        
        /// <summary>
        /// There are no comments for ScreenerReport in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ScreenerReport")]
        ScreenerReport,
        
        /// <summary>
        /// There are no comments for ScreenerSet in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ScreenerSet")]
        ScreenerSet,
        
        /// <summary>
        /// There are no comments for SavedSet in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SavedSet")]
        SavedSet,
        
        /// <summary>
        /// There are no comments for Portfolio in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Portfolio")]
        Portfolio,
        
        /// <summary>
        /// There are no comments for MineEconomicsScenario in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("MineEconomicsScenario")]
        MineEconomicsScenario,
        
        /// <summary>
        /// There are no comments for UserPreferences in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("UserPreferences")]
        UserPreferences,
        
        /// <summary>
        /// There are no comments for UserDefinedFormula in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("UserDefinedFormula")]
        UserDefinedFormula,
    }
}
