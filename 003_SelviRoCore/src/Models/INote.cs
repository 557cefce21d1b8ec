/*
 * A note with its date and type as strings, plus its text.
 */
namespace SelviRo.Core.Models
{
    public interface INote
    {
        string NoteDate { get; set; }
        string NoteType { get; set; }
        string Note { get; set; }
    }
}
