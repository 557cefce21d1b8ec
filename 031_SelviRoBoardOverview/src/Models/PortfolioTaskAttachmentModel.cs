namespace SelviRo.BoardOverview.Models
{
    using System;
    using Xamarin.Forms;

    public class PortfolioTaskAttachmentModel
    {
        public int PortfolioBoardTaskId { get; set; }
        public string AttachmentName { get; set; }
        public string AttachmentId { get; set; }
        public string FileName { get; set; }
        public byte[] file { get; set; }
        public long FileSize { get; set; }
        public DateTime? FileDate { get; set; }

        public string GetFileDate
        {
            get
            {
                if(FileDate.HasValue)
                {
                    if (FileDate > DateTime.MinValue)
                    {
                        return FileDate.ToString();
                    }
                }
                return string.Empty;
            }
        }

        public string GetFileSize
        {
            get
            {
                if (FileSize > 0)
                {
                    if (FileSize >= 1048576)
                    {
                        return $"{(FileSize / 1048576)} MB";
                    } else
                    {
                        return $"{(FileSize / 1024)} KB";
                    }
                }
                else { return String.Empty; }
            }
        }
    }
}
