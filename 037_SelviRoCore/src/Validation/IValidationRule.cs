/*
 * Declares a single validation check on a value, paired with its failure message.
 */
namespace SelviRo.Core.Validation
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
