/*
 * Holds one rejected input line for the detailed error report: its line number, an error label and
 * the raw text, which ToString joins with tabs.
 */
namespace traitement
{
	public class OErrPrel
	{
        private string _NumLignEnErreur;
        private string _TypErr;
        private string _LigEnErreur;        
		
		public OErrPrel() {
            _NumLignEnErreur = "";
            _TypErr = "";
            _LigEnErreur = "";
        }

        public OErrPrel(int iNumLigCurr, string TypeErrCurr, string sLigErrCurr)
        {
            _NumLignEnErreur = iNumLigCurr.ToString("# ##0");
            _LigEnErreur = sLigErrCurr;
            _TypErr = TypeErrCurr;
        }        

        public override string ToString()
        {
            return _NumLignEnErreur + "\t" + _TypErr + "\t" + _LigEnErreur;
        }
	}
}
