/*
 * Pairs a numeric account type id with its display description.
 */
namespace SelviRo.Payments.Models
{
    public interface IAccountType
    {
        int AccountTypeID { get; set; }

        string AccountDescription { get; set; }
    }
}
