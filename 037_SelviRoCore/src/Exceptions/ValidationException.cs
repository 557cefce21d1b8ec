/*
 * An exception for validation failures that carries only a message.
 */
using System;

namespace SelviRo.Core.Exceptions
{
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message)
        {
        }
    }
}
