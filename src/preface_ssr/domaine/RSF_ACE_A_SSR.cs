using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace preface_ssr.domaine
{
    class RSF_ACE_A_SSR : RSF_ACE_SSR
    {
        /// <summary>
        /// Numéro séquentiel
        /// </summary>
        public string sNumSequentiel;
        /// <summary>
        /// Numéro d'entrée
        /// </summary>
        public string sNumEntree;
        public string sNumSecu;
        public string sCleNumSecu;
        /// <summary>
        /// Num sécu individu
        /// </summary>
        public string sNumSecuInd;
        /// <summary>
        /// Clé sécu individu
        /// </summary>
        public string sCleNumSecuInd;
        public string sDateNaissance;
        public string sSexe;
        public string sDateEnt;
        public string sDateSor;
        public string sCodeCiv;
        public string sRgBenef;
        public string sRgNaiss;
        public string sVar2018;
        public string sRSF_ACE_Curr;

        public static RSF_ACE_A_SSR Parse(string sRSF_ACE_A)
        {
            try
            {
                return new RSF_ACE_A_SSR()
                {
                    sNumEntree = sRSF_ACE_A.Substring(39, LG_NUM_ENTREE),
                    sNumSequentiel = sRSF_ACE_A.Substring(40, 8),
                    sNumSecu = sRSF_ACE_A.Substring(21, LG_NUM_SECU),
                    sCleNumSecu = sRSF_ACE_A.Substring(34, LG_CLE_NUM_SECU),
                    sNumSecuInd = sRSF_ACE_A.Substring(48, LG_NUM_SECU),
                    sCleNumSecuInd = sRSF_ACE_A.Substring(61, LG_CLE_NUM_SECU),
                    sDateNaissance = sRSF_ACE_A.Substring(75, LG_DATE),
                    sSexe = sRSF_ACE_A.Substring(19, LG_SEXE),
                    sDateEnt = sRSF_ACE_A.Substring(84, LG_DATE),
                    sDateSor = sRSF_ACE_A.Substring(92, LG_DATE),
                    sCodeCiv = sRSF_ACE_A.Substring(20, LG_CODCIV).ToUpper(),
                    sRSF_ACE_Curr = sRSF_ACE_A,
                    Format = sRSF_ACE_A.Substring(POS_FMT, LG_TYPE_ENR),
                    iPosDat1 = 84,
                    iPosDat2 = 75,
                    sRgBenef = sRSF_ACE_A.Substring(36, LG_RG_BENEF),
                    sRgNaiss = sRSF_ACE_A.Substring(83, LG_RG_NAISS),
                    sVar2018 = sRSF_ACE_A.Substring(202, 63),
                };
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /*
            du doc VersionV4_0 août 2014 Fichier_SSR (1)_Format_d_enregistrement_RSF_type_ACE.doc
            Variables du RSFIndiv utilisées:
            Numéro de sécurité sociale de l’individu : NONIND (Long. 13);
            Clé du numéro de sécurité sociale : CKNONIND (Long. 2);
            Date de naissance de l’individu : DDNAI (Long. 8) ;
            Sexe de l’individu : CDSEX (Long. 1);
            Code civil de l’individu : CDCIVIL (Long. 1) ;
            Numéro de sécurité sociale de l’individu ayant droit : NONAI (Long. 13);
            Clé du numéro de sécurité sociale : CKNONAI (Long. 2);
            Rang de naissance (Jumeaux, triplés...) : RGNAISS (Long.1) ;
            Rang de bénéficiaire du patient : RGBENEFPAT (Long.3) Soit 227 caractères.
        */
        public string RenvoiVidHosp()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Remove(0, sb.Length);
                sb.Append(sNumSecu);
                sb.Append(sCleNumSecu);
                sb.Append("".PadLeft(4));    //n° ss + clé + filler
                sb.Append(sDateNaissance);
                sb.Append(sSexe);
                sb.Append(sCodeCiv);
                sb.Append("");
                sb.Append("".PadLeft(9));    //Filler
                sb.Append(sNumSecuInd);
                sb.Append(sCleNumSecuInd);
                sb.Append("".PadLeft(113));    //mode d’entrée + nature d’assurance + CPAM pat + Lieu soins + Clé pat + Moisreal + filler
                sb.Append(sRgNaiss);
                sb.Append(sRgBenef);
                sb.Append("".PadLeft(97));    //VARENCQ + blancs
                sb.Append(sVar2018);
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        public void Replace(string sNomVariable, string sValeurVariable)
        {
            string sRSF_ACE_Renvoi = sRSF_ACE_Curr;
            try
            {
                switch (sNomVariable)
                {
                    case NUM_ENTREE:
                        sRSF_ACE_Renvoi = sRSF_ACE_Curr.Remove(39, LG_NUM_ENTREE)
                                                    .Insert(39, sValeurVariable);
                        break;
                    case SEXE:
                        sRSF_ACE_Renvoi = sRSF_ACE_Curr.Remove(19, LG_SEXE)
                        .Insert(19, sValeurVariable);
                        break;
                }
                sRSF_ACE_Curr = sRSF_ACE_Renvoi;
            }
            catch (Exception ex)
            {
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
