/*
 * Thrown by ServiceClientBase for failed responses other than 401 and 403.
 */
using System;

namespace SelviRo.Core.Exceptions
{
    public class ResponseException : Exception
    {
        public ResponseException(string message) : base(message)
        {
        }
    }
}
