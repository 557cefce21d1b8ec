namespace SelviRo.Core.Models
{
    /// <summary>
    /// Profile data, contact choices and notification preferences for the signed-in user.
    /// </summary>
    public class MyProfile
    {
        #region Properties
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int StreetNumber { get; set; }
        public string HomePhone { get; set; }
        /// <summary>
        /// Each *Checked flag pairs with the phone number above it.
        /// </summary>
        public bool HomePhoneChecked { get; set; }
        public string WorkPhone { get; set; }
        public bool WorkPhoneChecked { get; set; }
        public string MobilePhone { get; set; }
        public bool MobilePhoneChecked { get; set; }
        public string EmailAddress { get; set; }
        public string StreetAddress { get; set; }
        public string AdditionalAddress { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string UnitNumber { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// The Display* flags control which parts of the profile are shown. DisplayName is a bool,
        /// not a text value.
        /// </summary>
        public bool DisplayName { get; set; }
        public bool DisplayAddress { get; set; }
        public bool DisplayEmailAddress { get; set; }
        public bool DisplayPhoneNumbers { get; set; }
        /// <summary>
        /// Example: 12, "Oak St", "Unit", "4", no additional address, "Springfield", "IL", "62701"
        /// give "12  Oak St  Unit,4, Springfield, IL 62701". A blank or whitespace
        /// AdditionalAddress adds nothing.
        /// </summary>
        public string FullAddress => $"{StreetNumber}  {StreetAddress}  {UnitName},{UnitNumber}{(!string.IsNullOrWhiteSpace(AdditionalAddress) ? " " + AdditionalAddress : "")}, {City}, {State} {Zip}";
        /// <summary>
        /// IsTenantLogin and ShowTenantSection are separate flags, and neither is derived from the
        /// other.
        /// </summary>
        public bool IsTenantLogin { get; set; }
        public bool ShowTenantSection { get; set; }
        /// <summary>
        /// Checks if Broadcast has been done for this association.
        /// </summary>
        public bool IsBroadCastDone { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [association access granted].
        /// </summary>
        /// <value><c>true</c> if [association access granted]; otherwise, <c>false</c>.</value>
        public bool AssociationAccessGranted { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [Is ARC Member].
        /// </summary>
        /// <value><c>true</c> if [Is ARC Member]; otherwise, <c>false</c>.</value>
        public bool IsARCMember { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [Board Member].
        /// </summary>
        /// <value><c>true</c> if [Board Member]; otherwise, <c>false</c>.</value>
        public bool IsBoardMember { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [receive discussions].
        /// </summary>
        /// <value><c>true</c> if [receive discussions]; otherwise, <c>false</c>.</value>
        public bool ReceiveDiscussion { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [receive notices].
        /// </summary>
        /// <value><c>true</c> if [receive notices]; otherwise, <c>false</c>.</value>
        public bool ReceiveNotice { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [receive invoice notifications].
        /// </summary>
        /// <value><c>true</c> if [receive invoice notifications]; otherwise, <c>false</c>.</value>
        public bool ReceiveInvoiceNotification { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [receive statements].
        /// </summary>
        /// <value><c>true</c> if [receive statements]; otherwise, <c>false</c>.</value>
        public bool ReceiveStatements { get; set; }
        /// <summary>
        /// Gets or sets a parameter that is passed in from the web-service that tells the mobile app
        /// if this given association allows email notifications for statements from
        /// the billing profile page.
        /// </summary>
        public int WebProfileBillingInformationParameter { get; set; }
        /// <summary>
        /// Gets the whether or not the billing section will be displayed.
        /// </summary>
        public bool IsBillingVisible => WebProfileBillingInformationParameter > 0;
        /// <summary>
        /// Gets or sets a value indicating whether [receive correspondence by mail].
        /// </summary>
        /// <value><c>true</c> if [receive correspondence by mail]; otherwise, <c>false</c>.</value>
        public bool ReceiveCorrespondenceByMail { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [receive correspondence by email].
        /// </summary>
        /// <value><c>true</c> if [receive correspondence by email]; otherwise, <c>false</c>.</value>
        public bool ReceiveCorrespondenceByEmail { get; set; }
        /// <summary>
        /// Gets or sets a parameter that is passed in from the web-service that tells the mobile app
        /// if this given association allows mail or email correspondence notifications
        /// from the Profile page.
        /// </summary>
        public int WebProfileCorrespondenceParameter { get; set; }
        /// <summary>
        /// Gets the whether or not the correspondence  section will be displayed.
        /// </summary>
        public bool IsReceiveCorrespondenceVisible => WebProfileCorrespondenceParameter > 0;
		/// <summary>
		/// Gets the text for the privacy disclaimer.
		/// </summary>
		public string Disclaimer { get; set; }
		#endregion
}
}
