/*
 * Holds the attachment that an attachment viewer page displays, taking it from the navigation
 * parameters on arrival and exposing it as a bindable property. Failures during arrival go to the
 * shared exception handler instead of being thrown.
 */
using System;
using SelviRo.Config.Services;
using SelviRo.Core.DTOs;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using Prism.Navigation;

namespace SelviRo.MessageCenter.ViewModels
{
    public class AttachmentViewerViewModel : ViewModelBase
    {
        public AttachmentViewerViewModel(IConfigService configService) : base(configService)
        {
        }


        private AttachmentsDto _attachment;
        public AttachmentsDto Attachment
        {
            get => _attachment;
            set
            {
                // Skipping equal values avoids raising PropertyChanged when the same attachment is
                // assigned again.
                if (Equals(_attachment, value))
                {
                    return;
                }
                
                _attachment = value;
                OnPropertyChanged(nameof(Attachment));
            }
        }



        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                if (parameters != null)
                {
                    // The attachment is looked up under the ParameterString key; when the key is
                    // absent, Attachment keeps its previous value.
                    if (parameters.TryGetValue(NavigationParameterTypes.ParameterString.GetDescription(), out AttachmentsDto attachment))
                    {
                        Attachment = attachment;
                    }
                }

                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,GetExceptionSource(nameof(AttachmentViewerViewModel), nameof(OnNavigatedTo)));
            }
        }
    }
}
