namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    using System.Resources;

    /// <summary>
    /// Supports binding <see cref="MetadataBehavior"/> to a resource manager.
    /// </summary>
    public class MetadataResourceBehavior : MetadataBehavior
    {
        /// <summary>
        /// The resource manager
        /// </summary>
        private readonly ResourceManager resourceManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataResourceBehavior" /> class.
        /// </summary>
        /// <param name="resourceManager">The resource manager.</param>
        public MetadataResourceBehavior(ResourceManager resourceManager)
        {
            this.resourceManager = resourceManager;
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="name">The name of the metadata.</param>
        /// <returns>The found metadata name, otherwise null.</returns>
        public override object GetObject(string name)
        {
            // Returns null for names the resource manager lacks, which lets the behavior chain
            // carry on.
            return this.resourceManager.GetObject(name);
        }
    }
}
