/*
 * Declares an exception type built only through a parameterless constructor, so it carries no
 * message.
 */
using System;

namespace SelviRo.Core.Exceptions
{
    public class ConnectionException : Exception
    {
        public ConnectionException()
        {
        }
    }
}
