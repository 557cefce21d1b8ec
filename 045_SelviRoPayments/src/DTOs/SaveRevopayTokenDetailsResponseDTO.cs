/*
 * Response after saving token details. Fee, the token value and Result are strings that are null
 * until set, and the message lists start empty on each new instance.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class SaveRevopayTokenDetailsResponseDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        /// <summary>
        /// Runs after the initializers and replaces their lists with new empty ones.
        /// </summary>
        public SaveRevopayTokenDetailsResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public string Fee { get; set; }
        public string VelberelToken { get; set; }
        public string Result { get; set; }
    }

}
