/*
 * Pairs a numeric account type ID with its display description.
 */
namespace SelviRo.Payments.Models
{
    public class AccountTypeModel : IAccountType
    {
        public int AccountTypeID { get; set; }

        public string AccountDescription { get; set; }
    }
}
