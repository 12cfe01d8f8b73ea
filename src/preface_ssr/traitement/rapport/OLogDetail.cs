/*
 * Holds one processing step: a label and the path of a file whose text GenereLog copies into the
 * XML log, with the step's links as the list items.
 */
using preface_ssr.traitement;
using System.Collections.Generic;

namespace preface_ssr.traitement.rapport
      {
      public class OLogDetail : List<OLogLien>
            {
            public string sLib;
            public string sLog;

            public OLogDetail(string sLibSommaire, string sLogContent)
                  {
                  this.sLib = string.Empty;
                  this.sLog = string.Empty;
                  this.sLib = sLibSommaire;
                  this.sLog = sLogContent;
                  }
            /// <summary>
            /// Nulls both strings and those of every link but keeps the links in the list. It
            /// belongs after GenereLog, because a null sLog makes FileInfo throw in
            /// ReturnLogContent.
            /// </summary>
            public void Dispose()
                  {
                  this.sLib = null;
                  this.sLog = null;
                  foreach (OLogLien Lien in this)
                        {
                        Lien.Dispose();
                        }
                  }
            }
      }
