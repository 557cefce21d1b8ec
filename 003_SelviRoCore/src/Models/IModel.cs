/*
 * Read-only validity, visibility and enabled state of a model.
 */
namespace SelviRo.Core.Models
{
    public interface IModel<T>
    {
        bool IsValid { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
    }
}
