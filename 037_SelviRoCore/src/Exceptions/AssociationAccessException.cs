using System;

namespace SelviRo.Core.Exceptions
{
    /// <summary>
    /// The association has no access to the requested functionality.
    /// </summary>
    public class AssociationAccessException : Exception
    {
        public AssociationAccessException(Exception innerException = null) : base(GlobalConstants.AssociationAccessErrorMessage, innerException)
        {
        }
    }
}
