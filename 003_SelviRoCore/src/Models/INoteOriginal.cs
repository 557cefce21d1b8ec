/*
 * A note with a date string and text, without a type.
 */
namespace SelviRo.Core.Models
{
    public interface INoteOriginal
    {
        string NoteDate { get; set; }
        string Note { get; set; }
    }
}
