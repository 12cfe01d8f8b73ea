/*
 * Pairs an original entry number with a sequential number for display; ToString joins them with "
 * / ", and the parameterless constructor fills both with placeholder text.
 */
using System.Windows.Forms;

namespace preface_ssr.domaine
{
    public class TRA
    {
        private string _NumSequentiel;
        private string _NumEntree;

        public TRA()
        {
            _NumEntree = "NumEntreeORiginal";
            _NumSequentiel = "NumSequentiel";
        }
        public TRA(string sNumEntreeORI, string sNumEntreePREFACE)
		{
            _NumEntree = sNumEntreeORI;
            _NumSequentiel = sNumEntreePREFACE;
        }
        public override string ToString()
        {
            return _NumEntree + " / " + _NumSequentiel;
        }
    }
}
