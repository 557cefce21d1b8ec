namespace SelviRo.Core.Models
{
    /// <summary>
    /// A state entry: an Id string paired with its display name.
    /// </summary>
    public class StateModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }
        #endregion
    }
}
