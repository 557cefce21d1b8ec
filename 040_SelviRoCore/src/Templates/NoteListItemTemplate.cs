using SelviRo.Core.Models;
using Xamarin.Forms;

namespace SelviRo.Core.Templates
{
    /// <summary>
    /// A row of a notes list: the note's date and text (HTML, as the app stores notes).
    /// </summary>
    public class NoteListItemTemplate : ContentView
    {
        public NoteListItemTemplate()
        {
            var date = new Label { FontAttributes = FontAttributes.Bold };
            date.SetBinding(Label.TextProperty, nameof(INoteOriginal.NoteDate));
            var note = new Label { MaxLines = 2, LineBreakMode = LineBreakMode.TailTruncation, TextType = TextType.Html };
            note.SetBinding(Label.TextProperty, nameof(INoteOriginal.Note));
            Content = new StackLayout { Padding = new Thickness(10, 5), Children = { date, note } };
        }
    }
}
