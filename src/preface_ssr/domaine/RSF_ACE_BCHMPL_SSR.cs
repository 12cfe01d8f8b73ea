/*
 * Record type for the B, C, 0, 1, 2 and 8 formats, whose entry number sits at offset 37; Parse
 * reads it with the format code and picks that format's date offsets.
 */
using System.Windows.Forms;

namespace preface_ssr.domaine
{
    class RSF_ACE_BCHMPL_SSR:RSF_ACE_autres_SSR 
    {
        public RSF_ACE_BCHMPL_SSR()
            : base()
        {
            // The base constructor has just reset the shared static to 0, so it is set again here
            // with this instance's own copy.
            POS_NUM_ENTREE = iPosNumEntree = 37;
        }

        public static RSF_ACE_BCHMPL_SSR Parse(string sRSF_ACE)
        {
            RSF_ACE_BCHMPL_SSR renvoi = null;
            try
            {
                renvoi = new RSF_ACE_BCHMPL_SSR();
                // Reads characters 37 to 45, relying on the constructor call above having set the
                // static offset.
                renvoi.sNumEntree = sRSF_ACE.Substring(POS_NUM_ENTREE, LG_NUM_ENTREE);
                renvoi.sRSF_ACE_Curr = sRSF_ACE;
                renvoi.Format = sRSF_ACE.Substring(POS_FMT, LG_TYPE_ENR);
                switch (renvoi.Format)
                {
                    case "B":
                    case "C":
                        renvoi.iPosDat1 = 69;
                        break;

                    case "0": 
                        renvoi.iPosDat1 = 66;
                        break;
                    case "1":
                    case "2":
                        renvoi.iPosDat1 = 61;
                        break;

                    case "8":
                        renvoi.iPosDat1 = 66;
                        renvoi.iPosDat2 = 84;
                        renvoi.iPosDat3 = 102;
                        renvoi.iPosDat4 = 120;
                        renvoi.iPosDat5 = 138;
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
