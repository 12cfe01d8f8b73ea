/*
 * Stand-in for the maker's Quatevia.ControlFiness library, which can't be had: it loads the
 * FINESS referential (Systeme/Referentiels/FINESS/ET_LIGNE.QUATEVIA), one établissement a line,
 * its 9-character FINESS number first and free text after.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Quatevia.ControlFiness
{
    public class CtrlFiness
    {
        public string NoFinessEta { get; set; }
    }

    public class CtrlFinessSrv
    {
        public List<CtrlFiness> LstFinessReferentiel { get; private set; }

        public CtrlFinessSrv(string sFicReferentiel)
        {
            LstFinessReferentiel = new List<CtrlFiness>();
            foreach (string sLigne in File.ReadAllLines(sFicReferentiel, Encoding.Default))
            {
                if (sLigne.Trim().Length >= 9)
                    LstFinessReferentiel.Add(new CtrlFiness { NoFinessEta = sLigne.Substring(0, 9) });
            }
        }
    }
}
