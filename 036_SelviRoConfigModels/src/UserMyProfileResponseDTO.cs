/*
 * Carries a user's profile response: name, address, phones, email, display and correspondence
 * choices, tenant and role indicators, state and category lists, and message lists.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;
using Prism.Mvvm;

namespace SelviRo.Config.Models;

/// <summary>
/// Derives from BindableBase, but every member is a plain auto-property that never calls
/// SetProperty. Assigning a value therefore raises no PropertyChanged.
/// </summary>
public class UserMyProfileResponseDTO : BindableBase, IResponseDTO
{
    public string FirstName { get; set; }

    public string LastName { get; set; }

    /// <summary>
    /// An int, so it defaults to 0 and cannot hold letters.
    /// </summary>
    public int StreetNumber { get; set; }

    public string HomePhone { get; set; }

    public string WorkPhone { get; set; }

    public string MobilePhone { get; set; }

    public string EmailAddress { get; set; }

    public bool DisplayName { get; set; }

    public bool DisplayAddress { get; set; }

    public bool DisplayEmailAddress { get; set; }

    public bool DisplayPhoneNumbers { get; set; }

    public bool ReceiveDiscussion { get; set; }

    public bool ReceiveNotice { get; set; }

    public bool RecieveInvoiceNotification { get; set; }

    public bool ShowTenantSection { get; set; }

    public int NumBoardTaskSummary { get; set; }

    /// <summary>
    /// The list properties have no initializer and stay null until the response sets them, unlike
    /// PaymentmoduleAvailabilityResponseDTO, which starts its lists empty.
    /// </summary>
    public List<StateDTO> ListStateDTO { get; set; }

    public bool HomePhoneChecked { get; set; }

    public bool WorkPhoneChecked { get; set; }

    public bool MobilePhoneChecked { get; set; }

    public int AssociationAccessGranted { get; set; }

    public int IsBroadcastDone { get; set; }

    public string StreetAddress { get; set; }

    public string AdditionalAddress { get; set; }

    public string City { get; set; }

    public string State { get; set; }

    public string StateFullName { get; set; }

    public string Zip { get; set; }

    public string UnitNumber { get; set; }

    public bool ReceiveStatements { get; set; }

    public bool ReceiveCorrespondence { get; set; }

    public bool ReceiveCorrespondenceByMail { get; set; }

    public bool ReceiveCorrespondenceByEmail { get; set; }

    public int WebProfileCorrespondenceParameter { get; set; }

    public int WebDefaultCorrespondenceParameter { get; set; }

    public int WebProfileBillingInformationParameter { get; set; }

    public List<UserCategoryDTO> ListUserCategoryDTO { get; set; }

    public bool IsARCMember { get; set; }

    public bool IsBoardMember { get; set; }

    public int BillingTypeID { get; set; }

    /// <summary>
    /// An int here, while ProfileConfig declares a bool of the same name, so the two cannot be
    /// assigned directly to each other.
    /// </summary>
    public int ShowBoardTaskSummary { get; set; }

    public bool IsNameEditable { get; set; }

    /// <summary>
    /// An int here, unlike ProfileConfig.IsHomeOwner, which is a bool; copying between them needs a
    /// conversion.
    /// </summary>
    public int IsHomeOwner { get; set; }

    public int IsTenantAccessAllowedPropertyLevel { get; set; }

    public int TenantAccessDisallowedCompanyLevel { get; set; }

    public bool IsTenantLogin { get; set; }

    public bool IsTenantLoginActive { get; set; }

    public bool IsTenantLoginPrevious { get; set; }

    public string Disclaimer { get; set; }

    public int PreTenantAccessDisallowedCompanyLevel { get; set; }

    /// <summary>
    /// Unlike PaymentmoduleAvailabilityResponseDTO, this list has no initializer, so it is null
    /// until assigned. Check it before adding to it.
    /// </summary>
    public List<ValidationMessage> ValidationMessages { get; set; }

    public List<ExceptionMessage> ExceptionMessages { get; set; }
}
