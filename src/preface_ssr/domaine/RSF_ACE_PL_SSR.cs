/*
 * Record type with the entry number at offset 10 and date offsets only for formats 1 and 8; any
 * other format keeps 0.
 */
using System.Windows.Forms;

namespace preface_ssr.domaine
{
    class RSF_ACE_PL_SSR : RSF_ACE_autres_SSR
    {
        public RSF_ACE_PL_SSR()
            : base()
        {
            POS_NUM_ENTREE = iPosNumEntree = 10;
        }

        public static RSF_ACE_PL_SSR Parse(string sRSF_ACE)
        {
            RSF_ACE_PL_SSR renvoi = null;
            try
            {
                renvoi = new RSF_ACE_PL_SSR();
                // Reads characters 10 to 18 through the shared static, which the constructor above
                // has just set to 10.
                renvoi.sNumEntree = sRSF_ACE.Substring(POS_NUM_ENTREE, LG_NUM_ENTREE);
                renvoi.sRSF_ACE_Curr = sRSF_ACE;
                renvoi.Format = sRSF_ACE.Substring(POS_FMT, LG_TYPE_ENR);
                switch (renvoi.Format)
                {
                    case "1":
                        renvoi.iPosDat1 = 37;
                        break;

                    // Five date fields 18 characters apart, from 42 to 114.
                    case "8":
                        renvoi.iPosDat1 = 42;
                        renvoi.iPosDat2 = 60;
                        renvoi.iPosDat3 = 78;
                        renvoi.iPosDat4 = 96;
                        renvoi.iPosDat5 = 114;
                        break;

                }
                return renvoi;
            }
            catch 
            {
                // A record too short for either Substring gives null.
                return null;
            }
        }
    }
}
