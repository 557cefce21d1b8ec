/*
 * Holds board ACC review records from a response and builds display strings from them. Street
 * number, address and unit are joined into one address, and the unit is put in front of the
 * description, which phones cut to a short preview. Dates are shown as MM/dd/yyyy, or left blank
 * when unset. BoardACCResponseModel wraps a list of these records with validation and exception
 * message lists, and CorrespondenceModel pairs a note with its formatted date. The derived
 * properties are computed on each get from the settable ones, so setting a field changes the next
 * read.
 */
using System;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.Models.BoardAccReview
{
    public class BoardACCListResponseModel
    {       
        public string CorrespondenceID { get; set; }
        public string ACCDescription { get; set; }
        public string PropertyAddress { get; set; }
        public string PropertyAddress2 { get; set; }
        public int StreetNo { get; set; }
        /// <summary>
        /// Each part is added only when present: StreetNo 12, PropertyAddress "Oak St" and UnitNo
        /// "4" give "12 Oak St", a line break, then "Unit :4". StreetNo 0 drops the number. A blank
        /// PropertyAddress gives an empty string even when a unit or street number is set.
        /// </summary>
        public string PropertyFullAddress
        {

            get
            {
                if (!string.IsNullOrWhiteSpace(PropertyAddress))
                {
                    if (!string.IsNullOrWhiteSpace(UnitNo))
                    {
                        if (StreetNo > 0)
                        {
                            return StreetNo.ToString() + " " + PropertyAddress + "\nUnit :" + UnitNo ;
                        }
                        else
                        {
                            return PropertyAddress + "\nUnit :" + UnitNo;
                        }
                    }
                    else
                    {
                        if (StreetNo > 0)
                        {
                            return StreetNo.ToString() + " " + PropertyAddress;
                        }
                        else
                        {
                            return PropertyAddress;
                        }
                    }                        
                }
                else
                {
                    return string.Empty;
                }
            }


        }
        /// <summary>
        /// The unit goes in front only when UnitNo is not exactly the empty string: UnitNo "4" with
        /// "Paint fence" gives "UNIT: 4 - Paint fence", and UnitNo "" returns ACCDescription
        /// unchanged.
        /// </summary>
        public string AccReviewACCDescription
        {
            get
            {
                var returnVal= string.Empty;
                if (UnitNo == string.Empty)
                {
                    return ACCDescription;
                }
                else
                {
                    return string.Format("UNIT: {0} - {1}", UnitNo, ACCDescription);
                }               
            }
           
        }
        /// <summary>
        /// The text is cut only on the phone idiom; other idioms get AccReviewACCDescription in
        /// full. On a phone, a 50-character description becomes its first 36 characters plus
        /// "....", 40 characters in all. AccReviewACCDescription is recomputed on each read here.
        /// </summary>
        public string AccReviewDetailsShortMessage
        {
            get
            {
                
                var returnVal = string.Empty;
                if (Device.Idiom == TargetIdiom.Phone)
                {
                    if (UnitNo != null && AccReviewACCDescription != null)
                    {
                        var displayText = AccReviewACCDescription;
                        if (string.IsNullOrEmpty(AccReviewACCDescription) || AccReviewACCDescription.Length<=36)
                        {
                            return displayText;
                        }
                        // Trailing whitespace is trimmed before cutting, so the result is 36
                        // characters plus "....". If the trimmed text is 36 characters or fewer,
                        // it is returned as is.
                        var trimmedText = displayText.TrimEnd();
                        return trimmedText.Length <= 36 ? trimmedText : trimmedText.Substring(0, 36) + "....";
                    }
                    else
                    {
                        return AccReviewACCDescription;
                    }
                }
                else
                {
                    return AccReviewACCDescription;
                }                
            }
        }
        /// <summary>
        /// Unlike PropertyFullAddress, this ignores UnitNo and always formats, joining the parts
        /// with spaces: StreetNo 0 with "Oak St" and "Apt 2" gives "Oak St Apt 2". string.Format
        /// writes a null part as empty text and keeps its separating space.
        /// </summary>
        public string PropertyFullAddressAccDetails
        {
            get
            {
                var propFullAdd = string.Empty;
                if (StreetNo > 0)
                {
                    propFullAdd = string.Format("{0} {1} {2}", StreetNo, PropertyAddress, PropertyAddress2);
                }
                else
                {
                    propFullAdd = string.Format("{0} {1}", PropertyAddress, PropertyAddress2);
                }
                return propFullAdd;
            }
        }
        public DateTime AutoApproveDate { get; set; }
        public DateTime ARCCreatedDate { get; set; }
        public DateTime FormrcvdDate { get; set; }
        public DateTime SentToARCDate { get; set; }
        public DateTime LastReadDate { get; set; }
        public DateTime ApproveAlertDate { get; set; }
        public string UnitNo { get; set; }
        public int NumUnRead { get; set; }
        public int NumAutoApprove { get; set; }

        public bool IsStatus { get; set; }
        /// <summary>
        /// The date is shown only when NumAutoApprove is positive and AutoApproveDate is not
        /// DateTime.MinValue, the default for an unset DateTime.
        /// </summary>
        public string ApproveDate
        {
            get
            {
                var returnVal = string.Empty;

                if (this.NumAutoApprove > 0 && this.AutoApproveDate != DateTime.MinValue)
                {
                    return this.AutoApproveDate.ToString("MM/dd/yyyy");
                }
                else
                {
                    return string.Empty;
                }                
            }
        }
        public string Status { get; set; }
        public bool RedStatus { get; set; }
        public bool YellowStatus { get; set; }
        /// <summary>
        /// An unset date stays at DateTime.MinValue and is shown as an empty string rather than as
        /// a year-one date.
        /// </summary>
        public string FormattedFormrcvdDate
        {
            get
            {
                return this.FormrcvdDate > DateTime.MinValue ? this.FormrcvdDate.ToString("MM/dd/yyyy") : string.Empty;
            }
        }
        public string FormattedSentToARCDate
        {
            get
            {
                return this.SentToARCDate > DateTime.MinValue ? this.SentToARCDate.ToString("MM/dd/yyyy") : string.Empty;
            }
        }
        public string FormattedARCCreatedDate
        {
            get
            {
                return this.ARCCreatedDate > DateTime.MinValue ? this.ARCCreatedDate.ToString("MM/dd/yyyy") : string.Empty;
            }
        }
        public string FormattedLastReadDate
        {
            get
            {
                return this.LastReadDate.ToString("MM/dd/yyyy");
            }
        }

    }

    /// <summary>
    /// None of these lists is created here, so each may be null if the response did not set it.
    /// </summary>
    public class BoardACCResponseModel
    {
        public System.Collections.Generic.List<BoardACCListResponseModel> ListBoardACCListResponse { get; set; }
        public System.Collections.Generic.List<SelviRo.Core.DTOs.ValidationMessage> ValidationMessages { get; set; }
        public System.Collections.Generic.List<SelviRo.Core.DTOs.ExceptionMessage> ExceptionMessages { get; set; }
    }
    public class CorrespondenceModel
    {
        public DateTime NoteDate { get; set; }
        public string TxtNote { get; set; }
        /// <summary>
        /// The note date is shown as MM/dd/yyyy, or as empty when it is DateTime.MinValue.
        /// </summary>
        public string GetDate
        {
            get
            {
                return NoteDate > DateTime.MinValue ? $"{NoteDate.ToString("MM/dd/yyyy")}" : string.Empty;
            }
        }
    }    
}
