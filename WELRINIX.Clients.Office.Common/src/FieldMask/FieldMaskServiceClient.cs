namespace WELRINIX.Clients.Office.Common.FieldMask
{
    using InteractionEntity = global::WELRINIX.Clients.Office.Common.Proxies.InteractionEntity;
    using FieldMaskRequest = global::WELRINIX.Clients.Office.Common.Proxies.FieldMaskRequest;
    using FieldMaskResponse = global::WELRINIX.Clients.Office.Common.Proxies.FieldMaskResponse;

    /// <summary>
    /// Defines methods to CRM Field Mask Service related to Dynamics CRM entities and fields available to current user.
    /// </summary>
    public interface IFieldMaskServiceClient
    {
        #region Properties

        /// <summary>
        /// Gets the configured Field Mask Service endpoint address.
        /// </summary>
        string ServiceEndpointAddress { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Both overloads hand the identifiers to the channel unchanged, so null or empty arrays
        /// reach the service as they are and any check happens there.
        /// </summary>
        string GetFieldMaskGroupString(string[] entityIds);
        string GetFieldMaskGroupString(string[] entityIds, string keyPerspective);


        /// <summary>
        /// Unlike the request-based call, this returns a single string, so no error text comes back
        /// separately from the result.
        /// </summary>
        string GetLargeFieldMaskGroupString(string[] entityIds);

        /// <summary>
        /// Gets Dynamics CRM entity field permissions for the current date, as the current user.
        /// </summary>
        /// <param name="entityFieldRequest">A <see cref="FieldMaskRequest"/> that stores the requested entityIdentifiers.</param>
        /// <returns>A <see cref="FieldMaskResponse"/> field masks for the given entityIdentifiers</returns>
        FieldMaskResponse GetFieldMasksByEntity(FieldMaskRequest entityFieldRequest);

        #endregion Methods

    }

    /// <summary>
    /// The channel comes from the base class, built from the FieldMaskService configuration name,
    /// so the endpoint and binding live in configuration rather than here.
    /// </summary>
    public class FieldMaskServiceClient : AsyncClientBase<FieldMaskServiceChannel>, IFieldMaskServiceClient
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldMaskServiceClient"/> class.
        /// </summary>
        public FieldMaskServiceClient(): base(ConfigurationName.FieldMaskService)
        {
        }

        


        #endregion Constructor

        /// <summary>
        /// Explicit implementations, so these members are reachable only through
        /// IFieldMaskServiceClient, not through the class type.
        /// </summary>
        string IFieldMaskServiceClient.GetFieldMaskGroupString(string[] entityIds)
        {
            return this.Channel.GetFieldMaskGroupString(entityIds);
        }

        /// <summary>
        /// A null keyPerspective is passed through as is; this client does not substitute a
        /// default.
        /// </summary>
        string IFieldMaskServiceClient.GetFieldMaskGroupString(string[] entityIds, string keyPerspective)
        {
            return this.Channel.GetFieldMaskGroupString(entityIds, keyPerspective);
        }

        string IFieldMaskServiceClient.GetLargeFieldMaskGroupString(string[] entityIds)
        {
            return this.Channel.GetLargeFieldMaskGroupString(entityIds);
        }

        #region IFieldMaskServiceClient Implementation

        /// <summary>
        /// Gets Dynamics CRM entity field permissions for the current date, as the current user.
        /// </summary>
        /// <param name="entityFieldRequest">A <see cref="FieldMaskRequest"/> that stores the requested entity identifiers.</param>
        /// <returns>A <see cref="FieldMaskResponse"/> field masks for the given entityIdentifiers</returns>
        FieldMaskResponse IFieldMaskServiceClient.GetFieldMasksByEntity(FieldMaskRequest entityFieldRequest)
        {
            // The response carries an error string beside the mask strings; callers should check
            // it, since it is omitted on the wire when unset and then reads null.
            return this.Channel.GetFieldMasksByEntity(entityFieldRequest);
        }
        #endregion IFieldMaskServiceClient Implementation
    }
}
