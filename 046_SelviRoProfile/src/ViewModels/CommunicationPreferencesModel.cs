namespace SelviRo.Profile.ViewModels
{
    /// <summary>
    /// How the user receives the association's correspondence, with the disclaimer shown before a
    /// change is accepted.
    /// </summary>
    public class CommunicationPreferencesModel
    {
        public bool ByEmail { get; set; }

        public bool ByMail { get; set; }

        public string Disclaimer { get; set; }
    }
}
