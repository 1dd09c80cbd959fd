namespace WELRINIX.Clients.Office.Common.OnlineStorage.StorageService
{
    using Newtonsoft.Json;

    /// <summary>
    /// An object kept by the storage service: every kind shares the key, name and kind.
    /// </summary>
    public class IStoredObject
    {
        /// <summary>
        /// Maps the OData type annotation, whose name is not a valid C# identifier.
        /// </summary>
        [JsonProperty("@odata.type")]
        public string OdataType { get; set; }

        public string Key { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Its value picks the subclass in OnlineStorageClientService.ToStoredObject.
        /// </summary>
        public string StoredObjectType { get; set; }

        /// <summary>
        /// Nullable, so absent timestamps stay null instead of DateTimeOffset.MinValue.
        /// </summary>
        public System.DateTimeOffset? Created { get; set; }

        public System.DateTimeOffset? Modified { get; set; }
    }

    public class ScreenerProject : IStoredObject
    {
        /// <summary>
        /// The request is kept as a raw JSON string and is not parsed here.
        /// </summary>
        public string RequestJson { get; set; }
    }

    public class ScreenerScreen : IStoredObject
    {
        public string RequestJson { get; set; }
    }

    public class ScreenerReport : IStoredObject
    {
    }

    public class ScreenerSet : IStoredObject
    {
    }

    public class Portfolio : IStoredObject
    {
    }

    /// <summary>
    /// Stored under the kind MineEconomicsScenario, which differs from this class name.
    /// </summary>
    public class MineEconomicsAssumptions : IStoredObject
    {
    }

    public class UserPreferences : IStoredObject
    {
    }

    public class UserDefinedFormula : IStoredObject
    {
    }

    /// <summary>
    /// Queries for one stored object of each kind, as the extension methods build them.
    /// </summary>
    public class IStoredObjectSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<IStoredObject>
    {
        /// <summary>
        /// Each Single class adds only a constructor and passes the context and path to
        /// DataServiceQuerySingle unchanged.
        /// </summary>
        public IStoredObjectSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
    }

    public class MineEconomicsAssumptionsSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<MineEconomicsAssumptions>
    {
        public MineEconomicsAssumptionsSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
    }

    public class PortfolioSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Portfolio>
    {
        public PortfolioSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
    }

    public class ScreenerProjectSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerProject>
    {
        public ScreenerProjectSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
    }

    public class ScreenerReportSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerReport>
    {
        public ScreenerReportSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
    }

    public class ScreenerScreenSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerScreen>
    {
        public ScreenerScreenSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
    }

    public class ScreenerSetSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<ScreenerSet>
    {
        public ScreenerSetSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
    }

    public class UserDefinedFormulaSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<UserDefinedFormula>
    {
        public UserDefinedFormulaSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
    }

    public class UserPreferencesSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<UserPreferences>
    {
        public UserPreferencesSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
    }
}

namespace WELRINIX.Clients.Office.Common.OnlineStorage.Microsoft.OData.Edm
{
    /// <summary>
    /// Result type of the storage service's GetContent function (binary content) as the proxies name it.
    /// </summary>
    public interface IEdmBinaryTypeReference
    {
    }
}
