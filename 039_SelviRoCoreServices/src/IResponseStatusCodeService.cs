/*
 * Declares no members, so any type can implement it without adding code.
 */
namespace SelviRo.Core.Services
{
    public interface IResponseStatusCodeService
    {
    }
}
