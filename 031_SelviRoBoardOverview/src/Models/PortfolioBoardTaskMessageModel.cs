namespace SelviRo.BoardOverview.Models
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class PortfolioBoardTaskMessageModel
    {

        public string PortfolioBoardTaskId { get; set; }

        public string PortfolioBoardTaskMsgId { get; set; }

        public string AssociationId { get; set; }

        public string UserId { get; set; }

        public string Task { get; set; }

        public string Subject { get; set; }

        public string Message { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }


        public string FullName
        {
            get
            {
                return string.Format("{0} {1}", FirstName, LastName);
            }
        }

        public string UserName { get; set; }

        public DateTime? EnteredDate { get; set; }

        public string GetName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(UserId) is false && UserId != "")
                {
                    return string.Format("{0} {1}", FirstName, LastName);
                }
                else { return string.Format("{0}", UserName); }
            }
        }


        public string GetEnteredDate
        {
            get
            {
                if (EnteredDate > DateTime.MinValue)
                {
                    return EnteredDate.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string DateToShow
        {
            get
            {
                if (EnteredDate.HasValue)
                {
                    return (EnteredDate.Value).ToString("MM/dd/yyyy");
                }
                else
                {
                    return string.Empty;
                }
            }
        }


        public string PropertyId { get; set; }


        public int numPublic { get; set; }

       



        public int NumImportance { get; set; }

        public int NumAttention { get; set; }

        public List<PortfolioBoardAttachmentModel> listAttachmentModel { get; set; }

        public string ShowUserName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(FirstName) is false && string.IsNullOrWhiteSpace(LastName) is false)
                {
                    return string.Format("{0} {1}", FirstName, LastName);
                }
                else { return string.Format("{0}", UserName); }
            }
        }

        public bool AttachmentVisibility { get; set; }
    }

}
