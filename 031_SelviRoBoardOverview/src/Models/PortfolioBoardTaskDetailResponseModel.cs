namespace SelviRo.BoardOverview.Models
{
    using System;
    using Xamarin.Forms;
   
   
     public class PortfolioBoardTaskDetailResponseModel
    {
        public string PortfolioBoardTaskId { get; set; }

        public string ActionItem { get; set; }

        public string TaskCategory { get; set; }

        public DateTime DueDate { get; set; }

        public string DueDateString
        {
            get
            {
                if (DueDate > DateTime.MinValue)
                {
                    return String.Format("{0}", DueDate.ToString("MM/dd/yyyy"));
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        public string DueDateColor
        {
            get
            {
                if (DueDate <= DateTime.Now)
                {
                    return "Red";
                }

                return String.Empty;
            }
        }

        public string Message { get; set; }

        public string TaskStatus { get; set; }

        public int NumTotal { get; set; }

        public string MessageCount{ get; set; }

        public int NumUnRead { get; set; }
        public int PropertyId { get; set; }

        public string PropertyHOId { get; set; }

        public int StreetNo { get; set; }

        public string PropertyAddress { get; set; }

        public string Unit { get; set; }


        public string PropertyFullAddress
        {
            get
            {
                if (string.IsNullOrWhiteSpace(PropertyAddress) is false)
                {
                    if (StreetNo > 0)
                    {
                    return String.Format("Acct: {0} : {1} {2}", PropertyHOId, StreetNo, PropertyAddress);
                    }
                    else
                    {
                   return String.Format("Acct: {0} : {1}", PropertyHOId, PropertyAddress);
                    }


                }
                else { return String.Empty; }
            }
        }

           public string UnRead
        {
            get
            {
                if (NumUnRead == 0)
                {
                    return String.Empty;
                }
                else { return string.Format("{0} unread", NumUnRead); }
            }

        }

        public bool OpenShowVisibility { get; set; }

        public bool CloseShowVisibility { get; set; }

       

        public string Getunit
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Unit) is false)
                {
                    return String.Format("Unit: {0}", Unit.Trim());
                }
                else { return String.Empty; }
            }
        }

        public string GetDueDate
        {
            get
            {
                if (DueDate > DateTime.MinValue)
                {
                    return String.Format("{0}",DueDate.ToString("MM/dd/yyyy"));
                }
                else
                {
                    return String.Empty;
                }
            }
        }


        public string TaskMessage { get; set; }
        public int ListSequenceId { get; set; }

        public int ClosedListSequenceId { get; set; }


        public bool HomeownerInfoExpanded { get; set; } = false;

        public bool ClosedHomeownerInfoExpanded { get; set; } = false;

        public string FormattedNumTotal =>
            NumTotal <= 99 ? NumTotal.ToString() : "99+";

        public string FormattedNumUnread =>
             NumUnRead <= 99 ? NumUnRead.ToString() : "99+";

        public Color NumUnreadColor =>
            NumUnRead <= 0 ? Color.FromHex("#016299") : Color.FromHex("#f00");

        public bool ShouldShowHomeownerInfo =>
            string.IsNullOrEmpty(PropertyHOId) is false;

        public bool ShouldShowPropertyInfo =>
            PropertyId > 0;
    }

}
