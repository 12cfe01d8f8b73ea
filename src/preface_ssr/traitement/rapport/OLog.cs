/*
 * Collects processing steps, each with its own list of links, writes them as an XML log file in
 * the configured log folder, and turns that file into HTML with a stylesheet from the format
 * folder. The configuration must be set through OCnfCurr first, because every path is built from
 * it. GenereLog must run before sLogTraitHTML is read, because the transform reads the file that
 * GenereLog writes.
 */
using configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Xsl;


namespace preface_ssr.traitement.rapport
      {
      public class OLog : List<OLogDetail>
            {
            private OConfig CnfCurr;

            private string LogTrait;
            private string LogTraitHTML;

            public OLog()
                  {
                  LogTrait = String.Empty;
                  LogTraitHTML = String.Empty;
                  }

            public OConfig OCnfCurr
                  {
                  set { this.CnfCurr = value; }
                  }

            /// <summary>
            /// Folder and file name are joined as they are, with no separator added between them.
            /// </summary>
            public String sLogTraitXML
                  {
                  get { return this.CnfCurr.sDirLog + Resources.StringTable.GetString(17072); }
                  }

            /// <summary>
            /// Each read reloads the stylesheet, reruns the transform and overwrites the HTML file
            /// before it returns the path. A missing XML file or stylesheet makes this property
            /// throw.
            /// </summary>
            public String sLogTraitHTML
                  {
                  get
                  {
                  LogTraitHTML = CnfCurr.sDirLog + Resources.StringTable.GetString(17100);
                  XslCompiledTransform oXslDoc = new XslCompiledTransform();
                  oXslDoc.Load(CnfCurr.sDirFmt + Resources.StringTable.GetString(17130));
                  oXslDoc.Transform(this.sLogTraitXML, LogTraitHTML);
                  return LogTraitHTML;
                  }
                  }

            public void GenereLog()
                  {
                  // The file is opened before the try, so a failure to create it, such as a
                  // missing log folder, comes out as the raw IO exception rather than wrapped.
                  // false overwrites any earlier log, and Encoding.Default matches the encoding
                  // that ReturnLogContent reads with.
                  StreamWriter Log = new StreamWriter(this.sLogTraitXML, false, Encoding.Default);
                  try
                        {
                        Log.WriteLine(Resources.StringTable.GetString(17164));
                        Log.WriteLine(Resources.StringTable.GetString(17254));
                        Log.WriteLine(Resources.StringTable.GetString(17392));
                        // Each step becomes one block: i as a format argument (0 for the first
                        // step), its label, the full text of the file named by sLog (an empty line
                        // if that file is missing), then one WriteLine per link with its two
                        // fields as arguments.
                        for (int i = 0; i < this.Count; i++)
                              {
                              Log.WriteLine(Resources.StringTable.GetString(17414));
                              Log.WriteLine(Resources.StringTable.GetString(17428), i.ToString());
                              Log.WriteLine(Resources.StringTable.GetString(17472), this[i].sLib);
                              Log.WriteLine(Resources.StringTable.GetString(17528));
                              Log.WriteLine(ReturnLogContent(this[i].sLog));
                              Log.WriteLine(Resources.StringTable.GetString(17560));
                              for (int j = 0; j < this[i].Count; j++)
                                    {
                                    Log.WriteLine(Resources.StringTable.GetString(17578), this[i][j].sLib, this[i][j].sLog);
                                    }
                              Log.WriteLine(Resources.StringTable.GetString(17668));
                              }
                        Log.WriteLine(Resources.StringTable.GetString(17684));
                        }
                  catch (Exception ex)
                        {
                        // Only failures during writing reach here, as an OException whose message
                        // appends the original one. The finally block still closes the writer, so
                        // the partly written file stays on disk.
                        throw new commun.OException(Resources.StringTable.GetString(17708) + Environment.NewLine + ex.Message, ex.InnerException);
                        }
                  finally
                        {
                        Log.Close();
                        }
                  }

            public void Dispose()
                  {
                  foreach (OLogDetail Detail in this)
                        {
                        Detail.Dispose();
                        }
                  }

            private String ReturnLogContent(string sFic2Read)
                  {
                  String strLine = String.Empty;
                  StringBuilder StrBuilder = new StringBuilder();
                  if (new FileInfo(sFic2Read).Exists)
                        {
                        StreamReader sr = new StreamReader(sFic2Read, Encoding.Default);
                        try
                              {
                              // ReadLine drops each line's own ending and the loop adds
                              // Environment.NewLine, so every ending becomes CRLF and the last
                              // line gains one: a file holding a, LF, b yields a, CRLF, b, CRLF.
                              while ((strLine = sr.ReadLine()) != null)
                                    {
                                    StrBuilder.Append(strLine + Environment.NewLine);
                                    }
                              return (StrBuilder.ToString());
                              }
                        catch (Exception ex)
                              {
                              throw new commun.OException(Resources.StringTable.GetString(17814) + Environment.NewLine + ex.Message, ex.InnerException);
                              }
                        finally
                              {
                              sr.Close();
                              strLine = null;
                              // Clearing the builder does not affect the result, because ToString
                              // had already produced a separate string before return ran this
                              // finally block.
                              StrBuilder.Remove(0, StrBuilder.Length);
                              StrBuilder = null;
                              }
                        }
                  else return (String.Empty);
                  }
            }
      }
