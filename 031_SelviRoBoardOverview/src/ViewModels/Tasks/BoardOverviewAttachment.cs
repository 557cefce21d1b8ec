/*
 * Wraps a board task message as an attachment. FileName reads and writes straight through to the
 * message. The extension is worked out once, in the constructor. Attachment stays null until
 * FetchAttachment asks the tasks service for the bytes.
 */
using System;
using System.Threading.Tasks;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.Tasks;
using SelviRo.Core.Enums;
using SelviRo.Core.Models;
using SelviRo.Core.Services;

namespace SelviRo.BoardOverview.ViewModels.Tasks
{
    public class BoardOverviewAttachment : IAttachmentOriginal
    {
        private readonly BoardTaskMessage _boardTaskMessage;

        public BoardOverviewAttachment(BoardTaskMessage boardTaskMessage)
        {
            _boardTaskMessage = boardTaskMessage;
            // Only a dot after the first character counts, so "report.pdf" gives "pdf". ".env" or
            // a name with no dot leaves FileExtension null. Later changes to FileName do not
            // update it.
            var indexOfDot = FileName.LastIndexOf('.');
            if (indexOfDot > 0)
            {
                FileExtension = FileName.Substring(indexOfDot + 1);
            }
        }

        public string FileName
        {
            get => _boardTaskMessage.FileName;
            set => _boardTaskMessage.FileName = value;
        }

        public string FileExtension { get; }

        public byte[] Attachment { get; set; }

        public async Task FetchAttachment(IBoardTasksService boardTasksService)
        {
            Attachment = await boardTasksService.GetBoardTaskMessageAttachment(_boardTaskMessage);
        }
    }
}
