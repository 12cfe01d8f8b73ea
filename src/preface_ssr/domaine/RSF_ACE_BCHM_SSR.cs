namespace preface_ssr.domaine
{
    internal class RSF_ACE_BCHM_SSR : RSF_ACE_autres_SSR
    {
        public RSF_ACE_BCHM_SSR()
        {
            RSF_ACE_autres_SSR.POS_NUM_ENTREE = iPosNumEntree = 0x1c;
        }

        public static RSF_ACE_BCHM_SSR Parse(string sRSF_ACE)
        {
            RSF_ACE_BCHM_SSR skssr = null;
            RSF_ACE_BCHM_SSR ssr;
            try
            {
                skssr = new RSF_ACE_BCHM_SSR {
                    sNumEntree = sRSF_ACE.Substring(RSF_ACE_autres_SSR.POS_NUM_ENTREE, 9),
                    sRSF_ACE_Curr = sRSF_ACE,
                    Format = sRSF_ACE.Substring(0, 1)
                };
                string sFmt = skssr.Format;
                if (sFmt != null)
                {
                    switch (sFmt)
                    {
                        case "A":
                            skssr.iPosDat1 = 0x2d;
                            break;
                        case "C":
                            skssr.iPosDat1 = 0x25;
                            break;
                        case "B":
                            skssr.iPosDat1 = 0x2a;
                            break;
                    }
                }
                ssr = skssr;
            }
            catch
            {
                ssr = null;
            }
            return ssr;
        }
    }
}
