/*
 * Shows one note that is handed in through navigation. On arrival, the note is read from the
 * "Note" parameter and stored in Note, which raises a change notification. Any failure while
 * reading is passed to the shared exception handler and does not propagate.
 */
using System;
using SelviRo.Config.Services;
using SelviRo.Core.Models;
using SelviRo.Core.ViewModels;
using Prism.Navigation;

namespace SelviRo.WorkOrder.ViewModels
{
    public class WorkOrderNoteViewModel : ViewModelBase
    {
        private INoteOriginal _note;

        public WorkOrderNoteViewModel(IConfigService configService) : base(configService)
        {
        }


        public INoteOriginal Note //Note corresponding to the work order.
        {
            get => _note;
            set
            {
                // Skips the notification when the new value equals the current one, so assigning
                // the same note again does not refresh bindings.
                if (Equals(_note, value)) return;
                _note = value;
                OnPropertyChanged(nameof(Note));
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                Note = parameters.GetValue<INoteOriginal>("Note");
                // Runs only after the note has been read; if GetValue throws, the base navigation
                // handler is skipped.
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(WorkOrderNoteViewModel), "OnNavigatedTo"));
            }
        }
    }
}
