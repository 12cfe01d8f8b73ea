/*
 * Runs one processing pass for a FINESS, year and period, then produces its logs, backup and
 * export. TraitFacture stores the identifiers and builds the key "FINESS.ANNEE.PERIODE". It then
 * runs Parametrage (copy the input file, compute signatures), Traitement (OTtPrel pre-processing,
 * OControl checks, two OAnonymisation passes), OControl.GestionFicFact and Sauvegarde. Callers
 * then use GestionFic, GestionLog, Exportation and GestionSupprFic, which read paths and
 * signatures left in fields by earlier steps. OConf must be assigned before any of these calls.
 */
using System;


using System.Text;


using System.IO;

using System.Windows.Forms;



using Quatevia.ePMSI;

using Quatevia.Outils.ZipLib;

using Quatevia.Outils.ParamRep;


namespace traitement

{
	/// <summary>
	/// Keeps paths, identifiers and signatures in fields between public calls, so the order of
	/// calls matters: Exportation reads sSgnDATIM, which only Sauvegarde sets.
	/// </summary>
	public class OTraitement

	{

		/// <summary>
		/// Has no default; the constructor does not create it, so it stays null until OConf is
		/// assigned.
		/// </summary>
		private configuration.OConfig Config;



		/// <summary>
		/// The helper objects are created once in the constructor and reused for every run;
		/// Parametrage gives each the run key, and Dispose releases them.
		/// </summary>
		private OAnonymisation OAno;

		private sauvegarde.OSauvegarde OSauv;

		private OTtPrel OTtFic;

		private OControl OCtr;

		private exportation.OExportation OExp;

		/// <summary>
		/// Rebuilt by GestionLog; its XML is exposed through sLogCurrXML.
		/// </summary>
		private preface_ssr.traitement.rapport.OLog OLogCurr;



		/// <summary>
		/// The caller sets the original input path; MajParam replaces it with the path of the copy
		/// in sDirSauvIn.
		/// </summary>
		private string FicEnt;

		private string FicSor;

		private string FicExp;

		private string LogControl;

		private string LogPreTt;

		private string LogPreTtErr;

		private string FicCorresp;



		private string Finess;

		private string Periode;

		private string Annee;



		/// <summary>
		/// Computed in MajParam and read only by Exportation.
		/// </summary>
		private string sSgnAPP;

		/// <summary>
		/// Computed in MajParam and passed to the backup object in Sauvegarde.
		/// </summary>
		private string sSgnCNAM;

		/// <summary>
		/// Set by Sauvegarde from OSauv; it stays empty if Exportation runs before Sauvegarde.
		/// </summary>
		private string sSgnDATIM;



		/// <summary>
		/// Set in Traitement just before the invoice check; until then it holds DateTime.MinValue,
		/// which sDateHeure would format.
		/// </summary>
		private DateTime dtTt;



		public bool bExpGrs;



		//INIT ----------------------------------------------------------------------

		public OTraitement()

		{

			//Initialisation des champs privés

			FicEnt = string.Empty;

			FicSor = string.Empty;

			FicExp = string.Empty;

			LogControl = string.Empty;

			LogPreTt = string.Empty;

			LogPreTtErr = string.Empty;

			FicCorresp = string.Empty;



			Finess = string.Empty;

			Periode = string.Empty;

			Annee = string.Empty;



			sSgnAPP = string.Empty;

			sSgnCNAM = string.Empty;



			sSgnDATIM = string.Empty;



			//Instanciation des dépendances

			OTtFic = new OTtPrel();

			// The configuration is not created here; callers assign OConf separately.
			OAno = new OAnonymisation();

			OCtr = new OControl();

			OSauv = new sauvegarde.OSauvegarde();

			OExp = new exportation.OExportation();

			OLogCurr = new preface_ssr.traitement.rapport.OLog();

		}

		//GET/SET----------------------------------------------------------------------

		public configuration.OConfig OConf

		{

			get { return this.Config; }

			set { this.Config = value; }

		}

		public string sFicEnt

		{

			get { return FicEnt; }

			set { FicEnt = value; }

		}

		//Fichier envoyé à l'anonymisation

		public string sFicSor

		{

			get { return FicSor; }

			set { FicSor = value; }

		}

		//Fichier produit par l'anonymisation

		public string sFicExp

		{

			get { return FicExp; }

			set { FicExp = value; }

		}

		//Fichier produit après l'exportation

		public string sLogFact

		{

			get { return LogControl; }

			set { LogControl = value; }

		}

		//Log de controle de facture

		public string sLogPreTt

		{

			get { return LogPreTt; }

			set { LogPreTt = value; }

		}

		//Log de controle de préTt

		public string sLogPreTtErr

		{

			get { return LogPreTtErr; }

			set { LogPreTtErr = value; }

		}

		//Log de controle de préTt

		public string sFicCorresp

		{

			get { return FicCorresp; }

			set { FicCorresp = value; }

		}

		//Fichier d'anonymisation

		public string sLogCurrXML

		{

			// Only meaningful after GestionLog has called GenereLog.
			get { return OLogCurr.sLogTraitXML; }

		} //Log des opérations au traitement

		public string sFiness

		{

			get { return Finess; }

			set { Finess = value; }

		}

		public string sPeriode

		{

			get { return Periode; }

			set { Periode = value; }

		}

		public string sLibPeriode

		{

			get

			{

				// The label is read from the ini file on every access, not derived from sPeriode.
				commun.IniFile ini = new commun.IniFile(OConf.IniFile);



				return ini.IniReadValue("PARAM", "libtrim");

			}

		}

		public string sAnnee

		{

			get { return Annee; }

			set { Annee = value; }

		}

		public string sDateHeure

		{

			// Uses the current culture's short date and time formats.
			get { return dtTt.ToShortDateString() + " " + dtTt.ToShortTimeString(); }

		}

	    //----------------------------------------------------------------------

		

		private void Parametrage(string sParam)

		{

			// The key goes to every helper before MajParam, which copies the input file and
			// computes the signatures.
			OAno.MajParam(sParam);

			OSauv.MajParam(sParam);

			OTtFic.MajParam(sParam);

			OExp.MajParam(sParam);



			//Heritage personnalisé

			MajParam(sParam);

		}

		

		private void MajParam(string sParam)

		{

			//Copy du fichier en entree

			string sNewFicEnt = OConf.sDirSauvIn + "\\" + sParam + "-PREFACESSR.sas";

			// Overwrite is allowed, so rerunning with the same key replaces the earlier copy named
			// "<key>-PREFACESSR.sas".
			File.Copy(sFicEnt, sNewFicEnt, true);

			// From here on, later steps read the saved copy; calling MajParam again would copy
			// from that copy.
			sFicEnt = sNewFicEnt;



			//Calcul des signatures

			sSgnAPP = CalcCtlVersion(OConf);

			// Both signatures come from installed application files, not from the input data; a
			// failure surfaces as OException.
			sSgnCNAM = CalcCtlCNAM(OConf);

		}

		

		private void Traitement()

		{

			try

			{

				// sDirWks, sDirSauvIn and sDirLog are joined directly to file names, so they must
				// already end with a separator; sDirApp gets one added here.
				string sDirWks = OConf.sDirWks;

				string sDirApp = OConf.sDirApp + "\\";

				// The control object is reset at the start of each run.
				OCtr.Initialise();

				OExp.OConfCurr = OConf;

				OLogCurr.OCnfCurr = OConf;



				//--------------------------------------------------

				//-- App : OTtPrel  ------------ Charge préTT Util, Trtm préTT Util ==> Fic Gen

				OTtFic.sFicUtil = sFicEnt;

				// Pre-processing works in sDirWks, where it writes sFicGen along with its log,
				// error, correspondence and delay files.
				OTtFic.ControlPrel(sDirWks);



				//Sauvegarde du fichier préTt généré avec les PSEUDOS.

				File.Copy(OConf.sDirWks + OTtFic.sFicGen, OConf.sDirSauvIn + OTtFic.sFicGen, true);

				// The generated file is saved before this check, so it is kept even when
				// pre-processing fails; the exception then skips every later step, including
				// Sauvegarde.
				if (OTtFic.bTtOk == false)

				{

					throw new commun.OException("Problème lors du traitement du fichier préTraitement");

				}



				//                                Cntrl préTT Gen, Ctrl Ref Gen, Cntrl Facture ==> Fic Fact, Fic Log Fact

				OCtr.sFicUtil = OConf.sDirSauvIn + OTtFic.sFicGen;

				// This timestamp is what the DATE/H header line later shows.
				this.dtTt = System.DateTime.Now;

				// Checks the invoice on the saved generated file first, then checks the FINESS
				// against the reference directory.
				OCtr.ControlFact(sDirApp);

				OCtr.ControlFiness(OConf.sDirRef, sDirApp);



				//--------------------------------------------------

				//-- App : GeneFicPSEUDOS et GeneFicPSEUDOS_OutilManuel ------------ généré un préTT anonymisé 

				OAno.OCnfCurr  = OConf;

				OAno.sFicUtil  = OConf.sDirSauvIn + OTtFic.sFicGen;

				// First anonymisation pass, run on the saved pre-processed file.
				OAno.CreaAnoInter();



				// Second pass runs on the control's intermediate invoice file plus the delay file,
				// and writes into sDirSauvOut.
				OAno.sFicUtil  = sDirApp + OCtr.sFicFactInter;

				OAno.sFicDelai = OConf.sDirWks + OTtFic.sFicDelai;

				OAno.CreaAno(OConf.sDirSauvOut + "\\");

			}



			catch (Exception ex) { throw ex; }

		}



		//Normal

		public void TraitFacture(string sFin, string sTrim, string sAn)

		{

			OPaddFichiers padd = new OPaddFichiers();

			padd.OConf = this.OConf;



			try

			{

				// The parameters arrive as FINESS, period, year, but the key below is built as
				// FINESS, year, period; for example F, P, A gives "F.A.P".
				Initialise(sFin, sTrim, sAn);

				string sParam = string.Empty;

				try

				{

					sParam = sFiness + "." + sAnnee + "." + sPeriode;

				}

				catch (FormatException)

				{

					MessageBox.Show("La période doit être au format JJJJ !", "Traitement annulé", MessageBoxButtons.OK, MessageBoxIcon.Information);

					sParam = string.Empty;

				}

				// Order: configure, process, let the control sort out the invoice files under the
				// key, then back up. Any exception reaches the caller.
				Parametrage(sParam);

				this.Traitement();

				OCtr.GestionFicFact(OConf.sDirApp + "\\", sParam);

				Sauvegarde();

			}

			catch (Exception ex) { throw ex; }

		}



		public void Initialise(string sFin, string sTrim, string sAn)

		{

			sFiness = sFin;

			sPeriode = sTrim;

			sAnnee = sAn;

		}



		//FACTURE AVEC DES HOSPIT VIDES

		public void TraitFactureVidHosp(string sFiness, string sTrimestre, string sAnnee)

		{

			// Initialise is not called, so sFiness, sAnnee and sPeriode keep earlier values; the
			// parameters only shadow those names, and log headers use the stored values.
			string sParam = sFiness + "." + sAnnee + "." + sTrimestre;



			Parametrage(sParam);

			this.TraitementVidHosp();



			OCtr.GestionFicFact(OConf.sDirApp, sParam);

			Sauvegarde();

		}

		private void TraitementVidHosp()

		{

		}

		public void GestionFic(bool EtatTraitement)

		{

			// The log paths are set whether or not the run succeeded, so after a failure they may
			// name files that do not exist.
			string sDirLog = OConf.sDirLog;

			string sDirExp = OConf.sDirExp;



			if (EtatTraitement == true)

			{

				//Transfert des logs et du fichier de correspondances

				File.Copy(OConf.sDirApp + OCtr.sFicFactLog, sDirLog + OCtr.sFicFactLog, true);

				foreach (string sFic in new string[] { OTtFic.sFicLog, OTtFic.sFicErr, OTtFic.sFicCorr })

					File.Copy(OConf.sDirWks + sFic, sDirLog + sFic, true);


				//Application de l'entêtes des logs

				AjoutEnteteLog(sDirLog + OCtr.sFicFactLog, false);

				// Only the pre-processing log header includes the processing time.
				AjoutEnteteLog(sDirLog + OTtFic.sFicLog, true);

			}



			sLogFact = sDirLog + OCtr.sFicFactLog;

			sLogPreTt = sDirLog + OTtFic.sFicLog;

			sLogPreTtErr = sDirLog + OTtFic.sFicErr;

			sFicCorresp = sDirLog + OTtFic.sFicCorr;

		}



		public void GestionLog()

		{

			// Clearing first keeps repeated calls from piling up entries.
			OLogCurr.Clear();

			var log_fact = new preface_ssr.traitement.rapport.OLogDetail("Résultat du controle de facture", sLogFact);

			var log_fact_lien = new preface_ssr.traitement.rapport.OLogLien("Lien sur le log de controle de facture", sLogFact);

			log_fact.Add(log_fact_lien);



			var log_prefacessr = new preface_ssr.traitement.rapport.OLogDetail("Résultat du pré-traitement", sLogPreTt);

			var log_prefacessr_lien = new preface_ssr.traitement.rapport.OLogLien("Lien sur le log du préTraitement", sLogPreTtErr);

			log_prefacessr.Add(log_prefacessr_lien);



			var fic_corresp = new preface_ssr.traitement.rapport.OLogDetail("Fichier de correspondance", sFicCorresp);

			var fic_corresp_lien = new preface_ssr.traitement.rapport.OLogLien("Téléchargement du fichier de correspdance", sFicCorresp);

			fic_corresp.Add(fic_corresp_lien);



			// The report lists pre-processing, then the invoice check (only if its log exists),
			// then the correspondence file.
			OLogCurr.Add(log_prefacessr);

			if (File.Exists(sLogFact))

				OLogCurr.Add(log_fact);

			OLogCurr.Add(fic_corresp);



			OLogCurr.GenereLog();

		}



		public void GestionSupprFic()

		{

			// Removes working files from the application directory.
			OCtr.GestionDelFic(OConf.sDirApp + "\\");

		}



		//Fct interne----------------------------------------------------------------------

		private void AjoutEnteteLog(string sLogVoulu, bool HeureLog)

		{

			// Encoding.Default is the system ANSI code page on .NET Framework, used for both
			// reading and writing so the characters of the original lines are written back as
			// read.
			StreamReader monStreamReader = new StreamReader(sLogVoulu, Encoding.Default);

			StreamWriter monStreamWriter = new StreamWriter(sLogVoulu + ".tmp", false, Encoding.Default);



			string sLigneLog = string.Empty;



			try

			{

				//Ajoute de l'entête

				monStreamWriter.WriteLine("****************************************************************************************************");

				monStreamWriter.WriteLine("PREFACE SSR  \t\t\t\t\t\t" + OConf.sAppli + " : " + OConf.sVersion);

				monStreamWriter.WriteLine("****************************************************************************************************");

				monStreamWriter.WriteLine("FINESS = \t\t" + sFiness);

				// Reads the ini file again on every call to this property.
				monStreamWriter.WriteLine("PERIODE Trimestre = \t" + sLibPeriode + "-" + sAnnee);

				if (HeureLog == true)

				{

					monStreamWriter.WriteLine("DATE/H = \t\t" + sDateHeure);

				}

				monStreamWriter.WriteLine("****************************************************************************************************");



				monStreamWriter.WriteLine();



				//Retranscription du log

				while ((sLigneLog = monStreamReader.ReadLine()) != null)

				{

					monStreamWriter.WriteLine(sLigneLog);

				}

				monStreamWriter.Close();

				monStreamReader.Close();

				// The original is replaced by delete, copy, delete, so the log keeps its name with
				// the header in front.
				if (File.Exists(sLogVoulu + ".tmp"))

				{

					File.Delete(sLogVoulu);

					File.Copy(sLogVoulu + ".tmp", sLogVoulu);

					File.Delete(sLogVoulu + ".tmp");

				}

			}

			catch

			{

				// Any error closes both streams and drops the temporary file, leaving the original
				// log untouched; the error is not rethrown.
				monStreamWriter.Close();

				monStreamReader.Close();

				File.Delete(sLogVoulu + ".tmp");

			}

		}



		private void Sauvegarde()

		{

			try

			{

				//SIGNATURE SAUVEGARDE

				OSauv.OConfCurr = OConf;

				// The signature is given before any file is added to the backup.
				OSauv.sSngCNAM = sSgnCNAM;



				// Every .lpc file in the log directory goes into the backup stored in sDirSauvOut.
				foreach (string s in Directory.GetFiles(OConf.sDirLog, "*.lpc"))

				{

					OSauv.AjoutSauvegarde(OConf.sDirSauvOut, s);

				}



				//Sauvegarde des fichier in et out

				OSauv.CreaSauvegarde(OConf.sDirSauvIn, OConf.sDirSauvOut);

				// Both directory listings are taken after CreaSauvegarde, so they include what it
				// wrote.
				OSauv.CreaFicSignDatim(Directory.GetFiles(OConf.sDirSauvIn), Directory.GetFiles(OConf.sDirSauvOut));

				//Transmission du fichier signature pour lexportation

				sSgnDATIM = OSauv.sSngDATIM;

			}

			catch (Exception ex)

			{

				// The new message puts the original error text after the fixed description.
				throw new commun.OException("Erreur lors de la génération du fichier de sauvegarde" + Environment.NewLine + ex.Message, ex.InnerException);

			}

			finally

			{

			};

		}



		public void Exportation()

		{

			// For each pattern, only the first matching file in sDirSauvOut is exported; a pattern
			// with no match adds nothing.
			string[] lstExport = { "PRI*.TXT", "PRI*.AN" };



			try

			{

				OExp.OConfCurr = OConf;

				OExp.sSgnDATIM = sSgnDATIM;



				OExp.sSgnAppli = sSgnAPP;



				foreach (string item in lstExport)

				{

					var lstFic = Directory.GetFiles(OConf.sDirSauvOut, item);

					if (lstFic.Length > 0)

						OExp.AjoutExport(lstFic[0]);

				}



				// Comes from the backup object, so Sauvegarde must have run earlier on this
				// instance.
				OExp.AjoutExport(OSauv.sFicSIGDATIM);

				OExp.GenereExport();

				// The exporter's output name becomes available through sFicExp.
				this.sFicExp = OExp.sNomExp;

			}

			catch (Exception ex)

			{

				throw new commun.OException("Erreur lors de la création du fichier d'export" + Environment.NewLine + ex.Message, ex.InnerException);

			}

		}



		public string CalcCtlVersion(configuration.OConfig OCnfTt)

		{

			// Exactly twelve slots are filled; adding a file without enlarging the array throws,
			// and the error surfaces as OException.
			string[] lstFic = new string[12];

			try

			{

				// Starting at -1 with pre-increment makes the first entry index 0.
				int iCptLst = -1;

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "PREFACE_SSR.exe"; //1

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "OUT_GeneFicPSEUDOS.exe"; //2

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "OUT_S6UTransfoPrefacessr.exe"; //3

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "TRT_FILE.exe"; //4

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "TRT_FILE_EXPORT_ABSSEJ21.exe"; //capvig

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "TRT_FILE_EXPORT_ACTES-SEJ17.exe"; //5

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "TRT_FILE_EXPORT_DGF17.exe"; //6

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "TRT_FILE_EXPORT_DIASJ17.exe"; //7

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "TRT_FILE_EXPORT_HOSPJ17.exe"; //8

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "TRT_FILE_EXPORT_SEJJ17.exe"; //9

				lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "PREFACE_SSR Tt demandé par le CNAM.doc"; //10



				//ciografts

				lstFic[++iCptLst] = OCnfTt.sDirTab + "\\ciografts.txt";



				// The application signature covers the executables, the document and the ciografts
				// table.
				return ControlIntegrite.CalculVersion(lstFic);

			}

			catch (Exception ex)

			{

				throw new commun.OException("Erreur lors du calcul de la signature d'application" + Environment.NewLine + ex.Message, ex.InnerException);

			}

			finally { lstFic = null; }

		}



		private string CalcCtlCNAM(configuration.OConfig OCnfTt)

		{

			// The sSgnCNAM signature covers only these two executables.
			string[] lstFic = new string[2];

			int iCptLst = -1;

			lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "TRT_FILE_EXPORT_DIASJ17.exe";

			lstFic[++iCptLst] = OCnfTt.sPathApp + "\\" + "TRT_FILE.exe"; //Ciorgmed



			try

			{

				//Calcul la signature de fichier utilisé par le CNAM

				return ControlIntegrite.CalculVersion(lstFic);

			}

			catch (Exception ex)

			{

				throw new commun.OException("Erreur lors du calcul de la signature d'application" + Environment.NewLine + ex.Message, ex.InnerException);

			}

			finally { lstFic = null; }

		}



		//Dispose ----------------------------------------------------------------------

		public void Dispose()

		{

			// Releases every helper and clears some path fields; the object cannot run again after
			// this.
			this.OAno.Dispose();

			this.OSauv.Dispose();

			this.OTtFic.Dispose();

			this.OCtr.Dispose();

			this.OExp.Dispose();

			this.OLogCurr.Dispose();

			this.FicEnt = null;

			this.FicSor = null;

			this.FicExp = null;

			this.LogControl = null;

			this.LogPreTt = null;

		}

	}

}
