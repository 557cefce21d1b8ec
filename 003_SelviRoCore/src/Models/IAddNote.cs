/*
 * Adds note text under a parent ID and completes with a bool result.
 */
using System.Threading.Tasks;

namespace SelviRo.Core.Models
{
    public interface IAddNote
    {
        Task<bool> AddNote(string note, int parentId);
    }
}
