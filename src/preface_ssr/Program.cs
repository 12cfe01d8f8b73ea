/*
 * Lets only one copy of the program run: a named system mutex is taken at start, the main form
 * runs only if this process created it, and a second launch gets a warning instead. Any exception,
 * whether at start-up or while the form runs, ends in a warning that includes its message.
 */
using preface_ssr.traitement;
using System;
using System.Windows.Forms;

namespace preface_ssr
      {
      internal static class Program
            {
            [STAThread]
            private static void Main()
                  {
                  try
                        {
                        String NameMutex = Resources.StringTable.GetString(16230);
                        bool IsSingle;
                        // IsSingle comes back true only when this call created the mutex, so while
                        // a first instance is running every later launch sees false.
                        System.Threading.Mutex oMutex=new System.Threading.Mutex(true, NameMutex, out IsSingle);
                        if (IsSingle)
                              {

                              Application.EnableVisualStyles();
                              Application.SetCompatibleTextRenderingDefault(false);
                              Application.Run(new ClassPp());
                              // Runs only after the main form closes, and on the thread that took
                              // ownership, as ReleaseMutex requires.
                              oMutex.ReleaseMutex();
                              }
                        else
                              {
                              MessageBox.Show(Resources.StringTable.GetString(16326) + System.Windows.Forms.Application.ProductName + Resources.StringTable.GetString(16362), Resources.StringTable.GetString(2502), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                              }
                        }
                  catch (Exception ex)
                        {
                        MessageBox.Show(Resources.StringTable.GetString(16404) + Environment.NewLine + ex.Message, Resources.StringTable.GetString(2502), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                  }
            }
      }
