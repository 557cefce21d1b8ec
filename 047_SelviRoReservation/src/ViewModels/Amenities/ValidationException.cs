/*
 * Exception type that carries only a message.
 */
using System;

namespace SelviRo.Reservation.ViewModels.Amenities
{
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message)
        {
        }
    }
}
