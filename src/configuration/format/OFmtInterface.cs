/*
 * Static French month and day names, used as lookup tables when building date labels.
 */
using System;

namespace configuration.format
{
    public class OFmtInterface
    {
        /// <summary>
        /// Indexed by month minus one, as CreaPeriode does.
        /// </summary>
        public static String[] Mois = new String[] { "Janvier", "Février", "Mars", "Avril", "Mai", "Juin", "Juillet", "Août", "Septembre", "Octobre", "Novembre", "Decembre" };
        /// <summary>
        /// Starts on Sunday, so (int)DayOfWeek indexes it directly.
        /// </summary>
        public static String[] Jour = new String[] { "Dimanche", "Lundi", "Mardi", "Mercredi", "Jeudi", "Vendredi", "Samedi" };
    }
}
