/*
 * Base types for the RSF ACE records: RSF_ACE_SSR adds the entry-number length and format offset,
 * and RSF_ACE_autres_SSR keeps the raw record and can overwrite its entry number in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace preface_ssr.domaine
{
    public class RSF_ACE_SSR: RSF_ACE
    {
        public const int LG_NUM_ENTREE = 9;
        public const int POS_FMT = 0;
    }

    class RSF_ACE_autres_SSR : RSF_ACE_SSR
    {
        /// <summary>
        /// Static, so shared by every subclass and instance: each construction overwrites it, which
        /// is why Replace uses iPosNumEntree.
        /// </summary>
        public static int POS_NUM_ENTREE;
        // Position du numéro d'entrée de cet enregistrement (POS_NUM_ENTREE change à chaque construction)
        protected int iPosNumEntree;
        public string sNumEntree;
        public string sRSF_ACE_Curr;

        public RSF_ACE_autres_SSR()
        {
            sRSF_ACE_Curr = string.Empty;
            POS_NUM_ENTREE = 0;
        }

        public void Replace(string sNomVariable, string sValeurVariable)
        {
            string sRSF_ACE_Renvoi = sRSF_ACE_Curr;
            try
            {
                switch (sNomVariable)
                {
                    case NUM_ENTREE:
                        // The record grows or shrinks when the new value is not 9 characters long;
                        // any other variable name leaves the record unchanged.
                        sRSF_ACE_Renvoi = sRSF_ACE_Curr.Remove(iPosNumEntree, LG_NUM_ENTREE).Insert(iPosNumEntree, sValeurVariable);
                        break;
                }
                sRSF_ACE_Curr = sRSF_ACE_Renvoi;
            }
            catch (Exception ex)
            {
                // A record shorter than the offset plus 9, or null, becomes empty.
                sRSF_ACE_Curr = string.Empty;
            }
            finally
            {
                sRSF_ACE_Renvoi = null;
            }
            return;
        }

        public override string ToString()
        {
            return sRSF_ACE_Curr;
        }
    }
}
