/*
 * Parses one fixed-width record line, reading the entry number and format code by position and
 * setting iPosDat1 by format. Any exception, such as a line too short for a Substring, yields
 * null.
 */
namespace preface_ssr.domaine
{
    internal class RSF_ACE_BCHM_SSR : RSF_ACE_autres_SSR
    {
        public RSF_ACE_BCHM_SSR()
        {
            POS_NUM_ENTREE = iPosNumEntree = 28;
        }

        public static RSF_ACE_BCHM_SSR Parse(string sRSF_ACE)
        {
            RSF_ACE_BCHM_SSR renvoi = null;
            try
            {
                // The constructor runs before these initializers, so the entry number is read at
                // position 28.
                renvoi = new RSF_ACE_BCHM_SSR {
                    sNumEntree = sRSF_ACE.Substring(POS_NUM_ENTREE, LG_NUM_ENTREE),
                    sRSF_ACE_Curr = sRSF_ACE,
                    Format = sRSF_ACE.Substring(POS_FMT, LG_TYPE_ENR)
                };
                // Any other format code leaves iPosDat1 unchanged.
                switch (renvoi.Format)
                {
                    case "A":
                        renvoi.iPosDat1 = 45;
                        break;
                    case "C":
                        renvoi.iPosDat1 = 37;
                        break;
                    case "B":
                        renvoi.iPosDat1 = 42;
                        break;
                }
                return renvoi;
            }
            catch
            {
                return null;
            }
        }
    }
}
