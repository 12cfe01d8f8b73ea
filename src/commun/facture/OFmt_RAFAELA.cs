/*
 * Exposes fixed-position slices of one text record stored by Init, each getter calling Substring
 * on demand, so the record must be at least 151 characters long (132 + 19 for sChain3) or reading
 * that slice throws ArgumentOutOfRangeException.
 */
namespace commun.facture
{
    public class OFmt_RAFAELA
    {
        private string sEngtSsrhab;
        public OFmt_RAFAELA()
        {
            sEngtSsrhab = string.Empty;
        }
        public string sTYPE_ENRGT
        {
            get
            {
                // Before Init the record is empty and after Dispose it is null, so every getter
                // then throws.
                return sEngtSsrhab.Substring(8, 5);
            }
        }
        public string sFINESS
        {
            get
            {
                return sEngtSsrhab.Substring(13, 9);
            }
        }
        public string sChain1
        {
            get
            {
                // Characters 0 to 36 include the type and FINESS slices; characters 37 to 39 and
                // 129 are read by no getter.
                return sEngtSsrhab.Substring(0, 37);
            }
        }
        public string sSexe
        {
            get
            {
                return sEngtSsrhab.Substring(40, 1);
            }
        }
        public string sCODEPOST
        {
            get
            {
                return sEngtSsrhab.Substring(41, 5);
            }
        }
        public string sChain2
        {
            get
            {
                return sEngtSsrhab.Substring(46, 83);
            }
        }
        public string sCODEGESTION
        {
            get
            {
                return sEngtSsrhab.Substring(130, 2);
            }
        }
        public string sChain3
        {
            get
            {
                return sEngtSsrhab.Substring(132, 19);
            }
        }
        public void Init(string sEnrgt)
        {
            sEngtSsrhab = sEnrgt;
        }
        public void Dispose()
        {
            sEngtSsrhab = null;
        }

    }
}
