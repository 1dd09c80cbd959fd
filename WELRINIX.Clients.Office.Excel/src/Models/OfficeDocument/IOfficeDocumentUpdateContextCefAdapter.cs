namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Defines an adapter for the Office Document update context for use with CEF.
    /// </summary>
    public interface IOfficeDocumentUpdateContextCefAdapter
    {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        string Id { get; }

        /// <summary>
        /// Gets a value indicating whether [allow data requests].
        /// </summary>
        /// <value><c>true</c> if [allow data requests]; otherwise, <c>false</c>.</value>
        bool AllowDataRequests { get; }
        /// <summary>
        /// Gets the calculation.
        /// </summary>
        /// <value>The calculation.</value>
        int Calculation { get; }
        /// <summary>
        /// Gets a value indicating whether this <see cref="IOfficeDocumentUpdateContextCefAdapter"/> is iteration.
        /// </summary>
        /// <value><c>true</c> if iteration; otherwise, <c>false</c>.</value>
        bool Iteration { get; }
        /// <summary>
        /// Gets a value indicating whether [screen updating].
        /// </summary>
        /// <value><c>true</c> if [screen updating]; otherwise, <c>false</c>.</value>
        bool ScreenUpdating { get; }
        /// <summary>
        /// Gets a value indicating whether [display alerts].
        /// </summary>
        /// <value><c>true</c> if [display alerts]; otherwise, <c>false</c>.</value>
        bool DisplayAlerts { get; }
        /// <summary>
        /// Gets a value indicating whether [enable events].
        /// </summary>
        /// <value><c>true</c> if [enable events]; otherwise, <c>false</c>.</value>
        bool EnableEvents { get; }

        /// <summary>
        /// Begins the update asynchronous.
        /// </summary>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        void BeginUpdateAsync(string callbackId, string doneMethod, string errorMethod);
        /// <summary>
        /// Ends the update asynchronous.
        /// </summary>
        void EndUpdateAsync();
        /// <summary>
        /// Releases the resources held by the update context.
        /// </summary>
        void Dispose();
    }
}
