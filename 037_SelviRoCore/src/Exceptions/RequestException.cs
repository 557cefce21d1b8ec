/*
 * An exception for request errors that carries only a message.
 */
using System;

namespace SelviRo.Core.Exceptions
{
    public class RequestException : Exception
    {
        public RequestException(string message) : base(message)
        {
        }
    }
}
