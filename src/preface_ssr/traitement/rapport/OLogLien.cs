/*
 * Holds one link under a step: a label and a value that GenereLog passes as the two arguments of
 * the per-link format string. Dispose nulls both, and String.Format then writes them as empty
 * text.
 */
namespace preface_ssr.traitement.rapport
      {
      public class OLogLien
            {
            public string sLib;
            public string sLog;

            public OLogLien(string sLibLink, string sLogLink)
                  {
                  this.sLib = string.Empty;
                  this.sLog = string.Empty;
                  this.sLib = sLibLink;
                  this.sLog = sLogLink;
                  }
            public void Dispose()
                  {
                  this.sLib = null;
                  this.sLog = null;
                  }
            }
      }
