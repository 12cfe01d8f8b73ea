namespace commun
{
    /// <summary>
    /// Formats des enregistrements RSF-ACE.
    /// </summary>
    public class OFmt
    {
        /// <summary>
        /// Format donné à un enregistrement de type inconnu.
        /// </summary>
        public const string sRSF_FMT_4 = "4";
    }
}
