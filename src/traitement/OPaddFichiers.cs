/*
 * Rewrites fixed-width text files in the directory given by OConf.sDirSauvOut, inserting runs of
 * spaces so each line fits a year's layout. PadderFichiers picks the routine by name through
 * reflection, so a year with no matching Padd_ method does nothing. Each routine takes the first
 * file matching its pattern, copies it to a ".old" file, reads that copy line by line, rewrites
 * the original path, then deletes the copy. OConf must be set before any call. Padd_2017 runs the
 * ANO_ACE pass before the RSFA pass, and a failure in the first stops the second.
 */
namespace traitement
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// classe de padding des fichiers avec des espaces.
    /// </summary>
    public class OPaddFichiers
    {
        /// <summary>
        /// Set through OConf and read by every padding routine for the directory path; it stays
        /// null until assigned, so calls made before that fail.
        /// </summary>
        private configuration.OConfig Config;

        /// <summary>
        /// Initializes a new instance of the OPaddFichiers class.
        /// </summary>
        public OPaddFichiers()
        {
        }
        /// <summary>
        /// Gets or sets OConf.
        /// </summary>
        public configuration.OConfig OConf
        {
            get { return this.Config; }
            set { this.Config = value; }
        }

        /// <summary>
        /// Invoque la méthode de padding correspondant à l'année passée en paramètre (nomenclature "Padd_av year").
        /// </summary>
        /// <param name="sAn">
        /// année du padd invoqué.
        /// </param>
        public void PadderFichiers(string sAn)
        {
            try
            {
                // The year is only joined to the method name: "2017" invokes Padd_2017 with an
                // empty argument list. Reflection wraps an exception thrown inside the invoked
                // method in a TargetInvocationException, so that wrapper is what reaches the
                // general catch.
                GetType().InvokeMember("Padd_" + sAn, BindingFlags.InvokeMethod, null, this, new object[] { });
            }
            catch (MissingMethodException)
            {
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Padding du fichier RSF_A 2012.
        /// </summary>
        public void Padd_2012()
        {
            try
            {
                Tt_RSFA_2012();
            }
            catch (Exception e)
            {
                throw new Exception(Resources.Global.MSgPadderFichiers2012, e.InnerException);
            }
        }

        /// <summary>
        /// traitement du RSF_A 2012.
        /// </summary>
        private void Tt_RSFA_2012()
        {
            StreamReader objStreamReader = null;
            StreamWriter objWStreamWriter = null;
            try
            {
                // Only the first path returned is processed; any other file matching the pattern
                // is left as it is.
                string[] sF = Directory.GetFiles(OConf.sDirSauvOut, "RSFA_*.*");
                if (sF.Length == 0)
                {
                    throw new Exception("Impossible de trouver le fichier du RSFA !");
                }
                
                // Overwriting allows a ".old" left by an earlier failed run to be replaced. The
                // copy becomes the input, which frees the original path to be truncated and
                // rewritten by the writer opened with append set to false.
                File.Copy(sF[0], sF[0] + ".old", true);
                objStreamReader = new StreamReader(sF[0] + ".old", System.Text.Encoding.Default);
                objWStreamWriter = new StreamWriter(sF[0], false, System.Text.Encoding.Default);
                string sLigne = string.Empty;
                while ((sLigne = objStreamReader.ReadLine()) != null)
                {
                    // Index 8 holds the record type. Only type "0" lines get two trailing spaces:
                    // a 120-character line becomes 122. A line shorter than 9 characters makes
                    // Substring throw.
                    if (sLigne.Substring(8, 1) == "0")
                    {
                        objWStreamWriter.WriteLine(sLigne + string.Empty.PadLeft(2));
                    }
                    else
                    {
                        objWStreamWriter.WriteLine(sLigne);
                    }
                }

                // Both streams are closed before the delete, because the reader still holds the
                // ".old" file open. The second Close in finally does no harm on a closed stream.
                objStreamReader.Close();
                objWStreamWriter.Close();

                // The copy is removed only on success; if an error occurs first, the ".old" file
                // remains and the original may be partly rewritten.
                File.Delete(sF[0] + ".old");
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (objStreamReader != null) { objStreamReader.Close(); }
                if (objWStreamWriter != null) { objWStreamWriter.Close(); }
            }
        }

        /// <summary>
        /// Padding des fichiers ANO_ACE et RSF_A 2017.
        /// </summary>
        public void Padd_2017()
        {
            try
            {
                Tt_ANO_ACE_2017();
                Tt_RSFA_2017();
            }
            catch (Exception e)
            {
                throw new Exception(Resources.Global.MSgPadderFichiers2017, e);
            }
        }

        /// <summary>
        /// traitement des fichiers ANO_ACE 2017.
        /// </summary>
        private void Tt_ANO_ACE_2017()
        {
            try
            {
                // Same copy, rewrite and delete sequence as the RSFA passes, applied to the first
                // ANO_ACE file.
                string[] sF = Directory.GetFiles(OConf.sDirSauvOut, "ANO_ACE_*.*");
                if (sF.Length == 0)
                {
                    throw new Exception("Impossible de trouver le fichier ANO_ACE !");
                }

                File.Copy(sF[0], sF[0] + ".old", true);
                using (StreamReader objStreamReader = new StreamReader(sF[0] + ".old", System.Text.Encoding.Default))
                {
                    using (StreamWriter objWStreamWriter = new StreamWriter(sF[0], false, System.Text.Encoding.Default))
                    {
                        string sLigne = string.Empty;
                        StringBuilder objLigne = new StringBuilder();
                        while ((sLigne = objStreamReader.ReadLine()) != null)
                        {
                            //// initialisation de notre StringBuilder
                            objLigne.Remove(0, objLigne.Length);

                            // Seventeen spaces are inserted after column 31: a 50-character line
                            // becomes 31 + 17 + 19 = 67 characters. A line shorter than 31
                            // characters throws.
                            objLigne.Append(sLigne.Substring(0, 31));
                            objLigne.Append(string.Empty.PadLeft(17));
                            objLigne.Append(sLigne.Substring(31));

                            //// écrire dans le nouveau fichier
                            objWStreamWriter.WriteLine(objLigne.ToString());
                        }
                    }
                }

                // Reached only after both using blocks have closed their streams, so the copy is
                // no longer open.
                File.Delete(sF[0] + ".old");
            }
            catch (Exception e)
            {
                // The original message and stack trace are folded into the new message text rather
                // than kept as an inner exception.
                throw new Exception(Resources.Global.MSgPadAnoAce + " :" + e.Message + System.Environment.NewLine + "Méthode :" + e.StackTrace +
               System.Environment.NewLine);
            }
        }

        /// <summary>
        /// traitement des fichiers RSF_A 2017.
        /// </summary>
        private void Tt_RSFA_2017()
        {
            try
            {
                string[] sF = Directory.GetFiles(OConf.sDirSauvOut, "RSFA_*.*");
                if (sF.Length == 0)
                {
                    throw new Exception("Impossible de trouver le fichier du RSFA !");
                }

                File.Copy(sF[0], sF[0] + ".old", true);
                using (StreamReader objStreamReader = new StreamReader(sF[0] + ".old", System.Text.Encoding.Default))
                {
                    using (StreamWriter objWStreamWriter = new StreamWriter(sF[0], false, System.Text.Encoding.Default))
                    {
                        string sLigne = string.Empty;
                        StringBuilder objLigne = new StringBuilder();
                        while ((sLigne = objStreamReader.ReadLine()) != null)
                        {
                            //// initialisation de notre StringBuilder
                            objLigne.Remove(0, objLigne.Length);

                            // The record type at index 8 decides the column rearrangement. Cases
                            // 0, 1 and 2 move the 9 characters at 24–32 (19–27 for type 0) to
                            // column 13, ahead of the block they followed, and pad after them.
                            switch (sLigne.Substring(8, 1))
                            {
                                case "0":
                                    //// cas  du RSFA_00
                                    objLigne.Append(sLigne.Substring(0, 13));
                                    // For type 0 the line grows by 9 + 2 + 1 + 1 + 9 = 22 spaces,
                                    // so a 120-character line becomes 142. The input must be at
                                    // least 118 characters long for the last Substring.
                                    objLigne.Append(sLigne.Substring(19, 9));
                                    objLigne.Append(string.Empty.PadLeft(9));
                                    objLigne.Append(sLigne.Substring(13, 6));
                                    objLigne.Append(sLigne.Substring(28, 17));
                                    objLigne.Append(string.Empty.PadLeft(2));
                                    objLigne.Append(sLigne.Substring(45, 2));
                                    objLigne.Append(string.Empty.PadLeft(1));
                                    objLigne.Append(sLigne.Substring(47, 68));
                                    objLigne.Append(string.Empty.PadLeft(1));
                                    objLigne.Append(sLigne.Substring(115, 3));
                                    objLigne.Append(string.Empty.PadLeft(9));
                                    objLigne.Append(sLigne.Substring(118));
                                    break;
                                case "1":
                                    //// cas du RSFA_01
                                    objLigne.Append(sLigne.Substring(0, 13));
                                    // For type 1 the line grows by 9 + 3 + 6 + 15 = 33 spaces and
                                    // needs at least 55 input characters.
                                    objLigne.Append(sLigne.Substring(24, 9));
                                    objLigne.Append(string.Empty.PadLeft(9));
                                    objLigne.Append(sLigne.Substring(13, 11));
                                    objLigne.Append(string.Empty.PadLeft(3));
                                    objLigne.Append(sLigne.Substring(33, 22));
                                    objLigne.Append(string.Empty.PadLeft(6));
                                    objLigne.Append(sLigne.Substring(55));
                                    objLigne.Append(string.Empty.PadLeft(15));
                                    break;
                                case "2":
                                    //// cas du RSFA_02
                                    objLigne.Append(sLigne.Substring(0, 13));
                                    // For type 2 the line grows by 9 + 18 = 27 spaces and needs at
                                    // least 33 input characters.
                                    objLigne.Append(sLigne.Substring(24, 9));
                                    objLigne.Append(string.Empty.PadLeft(9));
                                    objLigne.Append(sLigne.Substring(13, 11));
                                    objLigne.Append(sLigne.Substring(33));
                                    objLigne.Append(string.Empty.PadLeft(18));
                                    break;
                                case "3":
                                case "4":
                                case "5":
                                    //// cas du RSFA_03, ../04, ../05
                                    objLigne.Append(sLigne.Substring(0, 13));
                                    objLigne.Append(sLigne.Substring(24, 9));
                                    objLigne.Append(string.Empty.PadLeft(9));
                                    objLigne.Append(sLigne.Substring(13, 11));
                                    objLigne.Append(sLigne.Substring(33));
                                    break;
                                case "6":
                                    //// cas du RSFA_06
                                    objLigne.Append(sLigne.Substring(0, 22));
                                    objLigne.Append(string.Empty.PadLeft(9));
                                    objLigne.Append(sLigne.Substring(22));
                                    break;
                            }

                            //// écrire dans le nouveau fichier
                            objWStreamWriter.WriteLine(objLigne.ToString());
                        }
                    }
                }

                // As in the ANO_ACE pass, the copy is deleted only when every line has been
                // written.
                File.Delete(sF[0] + ".old");
            }
            catch (Exception e)
            {
                // Carries the RSFA resource message, followed by the caught message and stack
                // trace as plain text.
                throw new Exception(Resources.Global.MSgPadRsfa + " :" + 
                    e.Message + System.Environment.NewLine + "Méthode :" + e.StackTrace +
                    System.Environment.NewLine);
            }
        }
    }
}
