using System.Security.Authentication;
using System.ServiceModel;

using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.ComponentModel;

namespace WELRINIX.Clients.Office.Common.FieldMask
{
    #region IFieldMaskServiceChannel

    /// <summary>
    /// Defines a channel to the Field Mask Service.
    /// </summary>
    public interface IFieldMaskServiceChannel
    {
        #region Methods

        /// <summary>
        /// Gets field mask groups for the given entityIdentifiers for the current date, as the current user.
        /// </summary>
        /// <param name="entityIds">Entity to check</param>
        /// <returns>The entity field mask value</returns>
        string GetFieldMaskGroupString(string[] entityIds);

        /// <summary>
        /// Gets field mask groups for the given entityIdentifiers for the given key perspective.
        /// </summary>
        /// <param name="entityIds">EntityIdentifiers to check</param>
        /// <param name="keyPerspective">The key perspective for which to check</param>
        /// <returns>The entity field mask value for the given key perspective</returns>
        string GetFieldMaskGroupString(string[] entityIds, string keyPerspective);


        /// <summary>
        /// Maps to the service operation of the same name and returns its result without change.
        /// </summary>
        string GetLargeFieldMaskGroupString(string[] entityIds);

        /// <summary>
        /// Gets Dynamics CRM entity field permissions for the current date, as the current user.
        /// </summary>
        /// <param name="entityFieldRequest">A <see cref="FieldMaskRequest"/> that stores the requested entity identifiers.</param>
        /// <returns>A <see cref="FieldMaskResponse"/> field masks for the given entityIdentifiers</returns>
        FieldMaskResponse GetFieldMasksByEntity(FieldMaskRequest entityFieldRequest);

        #endregion Methods
    }

    #endregion IFieldMaskServiceChannel

    #region FieldMaskServiceChannel

    /// <summary>
    /// Implements <see cref="IFieldMaskServiceChannel"/> as a WCF Client Channel.
    /// </summary>
    public class FieldMaskServiceChannel : ClientBase<WELRINIX.Services.Data.FieldMask.Interfaces.IFieldMaskService>, global::WELRINIX.Services.Data.FieldMask.Interfaces.IFieldMaskService
    {
        

        #region Methods

        /// <summary>
        /// Each member forwards to the WCF proxy of ClientBase, so communication and fault
        /// exceptions from the service surface here unchanged.
        /// </summary>
        string global::WELRINIX.Services.Data.FieldMask.Interfaces.IFieldMaskService.GetFieldMaskGroupString(string[] entityIds)
        {
            return this.Channel.GetFieldMaskGroupString(entityIds);
        }

        /// <summary>
        /// The overload with a perspective must stay a separate operation on the service contract;
        /// WCF needs distinct operation names for overloads, set on the contract itself.
        /// </summary>
        string global::WELRINIX.Services.Data.FieldMask.Interfaces.IFieldMaskService.GetFieldMaskGroupString(string[] entityIds, string keyPerspective)
        {
            return this.Channel.GetFieldMaskGroupString(entityIds, keyPerspective);
        }

        /// <summary>
        /// Returns the large mask string as its own call rather than through
        /// FieldMaskResponse.largeFieldMaskGroupString.
        /// </summary>
        string global::WELRINIX.Services.Data.FieldMask.Interfaces.IFieldMaskService.GetLargeFieldMaskGroupString(string[] entityIds)
        {
            return this.Channel.GetLargeFieldMaskGroupString(entityIds);
        }

        /// <summary>
        /// Gets Dynamics CRM entity field permissions for the current date, as the current user.
        /// </summary>
        /// <param name="entityFieldRequest">A <see cref="FieldMaskRequest"/> that stores the requested entity identifiers.</param>
        /// <returns>A <see cref="FieldMaskResponse"/> contains the field mask of the given entityIdentifiers</returns>
        FieldMaskResponse global::WELRINIX.Services.Data.FieldMask.Interfaces.IFieldMaskService.GetFieldMasksByEntity(FieldMaskRequest entityFieldRequest)
        {
            // The request goes out with its fieldMaskType as set; left at NotSet (0), the service
            // alone decides how several entities' masks are combined.
            return this.Channel.GetFieldMasksByEntity(entityFieldRequest);
        }


        #endregion Methods
    }

    #endregion FieldMaskServiceChannel
}
