namespace SelviRo.Profile.Models
{
    /// <summary>
    /// The contact's primary and secondary e-mail addresses and whether the secondary one is used
    /// for correspondence.
    /// </summary>
    public class EmailModel
    {
        public string PrimaryEmail { get; set; }

        public string SecondaryEmail { get; set; }

        public bool UseForCommunication { get; set; }

        public int PropertyContactId { get; set; }
    }
}
