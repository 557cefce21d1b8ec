/*
 * Plain data holder that carries an account type's numeric ID and its description.
 */
using SelviRo.Payments.Models;

namespace SelviRo.Payments.DTOs
{
    public class AccountTypeDTO : IAccountType
    {
        public int AccountTypeID { get; set; }
        public string AccountDescription { get; set; }
    }
}
