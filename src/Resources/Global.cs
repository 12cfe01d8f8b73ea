/*
 * Holds one fixed error text per padding case: 2012-format files, 2017-format files, the ANO ACE
 * file and the RSFA file.
 */
namespace Resources
{
    /// <summary>
    /// Messages d'erreur du padding des fichiers (OPaddFichiers).
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// As const, each text is compiled into its callers.
        /// </summary>
        public const string MSgPadderFichiers2012 = "Erreur lors du padding des fichiers au format 2012";
        public const string MSgPadderFichiers2017 = "Erreur lors du padding des fichiers au format 2017";
        public const string MSgPadAnoAce = "Erreur lors du padding du fichier ANO ACE";
        public const string MSgPadRsfa = "Erreur lors du padding du fichier RSFA";
    }
}
