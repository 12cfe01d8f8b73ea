using System;
using System.IO;
using System.Windows.Forms;
using commun;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Collections.Generic;
using System.Runtime.CompilerServices;using System.Runtime.Serialization;
using System.Runtime.InteropServices;using System.Security.Cryptography;
using Quatevia.Outils.ParamRep;

// ORestit_DotNet20_Full  - Classe principale
//===============================================================================================
namespace configuration
{
    // Définition de la configuration de l'application.
    public class OConfig
    {
    string DirDoc, DirApp, PathApp, DirSauv, DirExp,
               DirWks, DirCtl, DirMnf,
               FicDoc, FicBd, FicIni, FicSig, 
               DirSys , DirFmt, DirTmpFmt, DirTab , DirTmpTab , DirRef ,
               DirBd, DirLog;             
        
        private string _NumVersion ;
        private string _NomAppli ;
        

        // Constructeur - Passe en argument la valeur de la variable globale Chemin
        // sur le poste.
            public OConfig(string sExecutable)
        {
            // Initialisations
            DirDoc = String.Empty;
            DirApp = String.Empty;
            PathApp = String.Empty;
            DirSauv = String.Empty;
            DirExp = String.Empty;
            DirWks = String.Empty;
            DirCtl = String.Empty;
            DirMnf = String.Empty;

            FicDoc = String.Empty;
            FicBd = String.Empty;
            FicIni = String.Empty;
            FicSig = String.Empty;

            DirSys = String.Empty;
            DirFmt = String.Empty;
            DirTmpFmt=String.Empty;
            DirTab=String.Empty;
            DirTmpTab =String.Empty;            
            DirRef = String.Empty;
            DirBd = String.Empty;
            DirLog = String.Empty;
            
            _NumVersion = String.Empty; 
            _NomAppli = String.Empty; 
           

            // Récupération des informations assembly du programme
            RecupAssemblyInfo();

            // Stockage du chemin d'accès à l'exécutable
            FileInfo FicExecutable = new FileInfo(sExecutable);
            PathApp = FicExecutable.DirectoryName ;

            // Si le dossier C:\Users\%User%\AppData\Roaming\ETS n'existe pas
            // on le crée.
            DirectoryInfo DossProfil = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            string sDir = DossProfil.Parent.FullName + "\\ETS";
            if ((Environment.OSVersion.Platform == PlatformID.Win32NT) && (!Directory.Exists(sDir)))
            {
                Directory.CreateDirectory(sDir);
            }

            // Nettoyage des copies des dossiers Tables et Formats
            // du dossier de travail.
            ClearDossCopy();
        }

        // Dossier Application où sont situés les formats, fichiers d'aide, ...
        public string sDirApp
        {
            get
            {
                DirApp = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail; // Répertoire de travail récupéré depuis app.config

                // Si le répertoire récupéré n'existe pas créer C:\Users\%User%\AppData\Roaming\ETS\ORestit
                if (!Directory.Exists(DirApp))
                {
                    DirApp = Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData) + "\\ETS\\" + _NomAppli.ToUpper();
                }
                if (!Directory.Exists(DirApp))
                {
                    Directory.CreateDirectory(DirApp);
                }
                return DirApp;
            }
            set
            {
                if (ParamRepertoire.VerifAuthorisationRep(value))
                {
                    DirApp = value;
                    ParamRepertoire.SaveParamRepertoire(DirApp, DirSauv, String.Empty);                       // Sauvegarde des répertoires de travail et de sauvegarde au niveau de App.config
                }
                else
                {
                    // Si le dossier choisi ne possède pas les droits d'accès nécessaires,
                    // C'est repertoire[DirApp] de LocalSettings qui est pris en compte
                    throw (new OException ("cf.configuration.OConfig.cs | " + "Vous n'avez pas les droits suffisants sur le dossier choisi"));
                }
            }
        }

        // Dossier de l'exécutable, qui contient les dossiers Systeme, Tables, Aide, ...
        public string sPathApp
        {
            get
            {
                if (!Directory.Exists(PathApp))
                {
                    Directory.CreateDirectory(PathApp);
                }
                return PathApp;
            }
        }

        // Dossier de sauvegarde des fichiers chargés et des fichiers réponses.
        // Par défaut, sous-dossier _SEJ du dossier de travail.
        public string sDirSauv
        {
            get
            {
                DirSauv = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde; // Dossier de sauvegarde récupéré depuis app.config

                // Si le dossier de sauvegarde récupéré n'existe pas on met
                // par défaut le sous-dossier _SEJ du dossier de travail
                if (!Directory.Exists(DirSauv))
                {
                    DirSauv = sDirApp + "\\" + _NomAppli + "_SEJ";
                }
                if (!Directory.Exists(DirSauv))
                {
                    Directory.CreateDirectory(DirSauv);
                }
                if (Directory.Exists(PathApp + "\\" + _NomAppli + "_SEJ"))
                {
                    ParamRepertoire.CopierVersRepertoire(PathApp + "\\" + _NomAppli + "_SEJ", DirSauv);
                }
                return DirSauv;
            }
            set
            {
                if (ParamRepertoire.VerifAuthorisationRep(value))
                {
                    ParamRepertoire.CopierVersRepertoire(sDirSauv, value);                      // Copie <= Dossier actuel vers dossier UserChoice
                    DirSauv = value;
                    ParamRepertoire.SaveParamRepertoire(DirApp, DirSauv, String.Empty);                    // Sauvegarde des répertoires de travail et de sauvegarde au niveau de App.config
                }
                else
                {
                    // Si le dossier choisi ne possède pas les droits d'accès nécessaires,
                    // On ne prend pas en compte le repertoire[DirSauv] dans validé par l'utilisateur
                    throw (new OException ("cf.configuration.OConfig.cs | " + "Trying To Modifiy DirSauv"));
                }
            }
        }

        // Renvoi le dossier contenant les fichiers de restitution.
        public string sDirExp
        {
            get
            {
                DirExp = sDirApp + "\\" + "Export";
                if (!Directory.Exists(DirExp))
                    Directory.CreateDirectory(DirExp);
                return DirExp;
            }
        }
        
        // Renvoi le dossier des travaux.
        public string sDirWks
        {
            get
            {
                DirWks = sDirApp + "\\" + "Travaux";
                if (!Directory.Exists(DirWks))
                    Directory.CreateDirectory(DirWks);
                return DirWks;
            }
        }

        // Retourne le sous-dossier entrée des fichiers du dossier de travail.
        public string sDirSauvIn
        {
            get
            {
                // Si le sous-dossier n'existe pas, on le crée à la volée.
                if (!Directory.Exists(sDirWks + "\\" + "Entree"))
                    Directory.CreateDirectory(sDirWks + "\\" + "Entree"); ;

                // On le retourne à l'appelant.
                return sDirWks + "\\" + "Entree";
            }
        }

        // Retourne le sous-dossier sortie des fichiers du dossier de travail.
        public string sDirSauvOut
        {
            get
            {
                // Si le sous-dossier n'existe pas.
                if (!Directory.Exists(sDirWks + "\\" + "Sortie"))
                    Directory.CreateDirectory(sDirWks + "\\" + "Sortie"); ;

                // On le retourne à l'appelant.
                return sDirWks + "\\" + "Sortie";
            }
        }
        
        // Retourne le dossier de contrôle qualité.
        public string sDirCtl
        {
            get
            {
                DirCtl = sDirWks + "\\" + "Controle";
                // Si non existant, on le crée.
                if (!Directory.Exists(DirCtl))
                    Directory.CreateDirectory(DirCtl);

                // On le retourne à l'appelant.
                return DirCtl;
            }
        }
        // Retourne le dossier des détails de temps.
        public string sDirMnf
        {
            get
            {
                DirMnf = sDirWks + "\\" + "Manifeste";
                // Si non existant, on le crée.
                if (!Directory.Exists(DirMnf))
                    Directory.CreateDirectory(DirMnf);

                // On le retourne à l'appelant.
                return DirMnf;
            }
        }
        // Chemin du fichier .html contenant la documentation utilisateur.
        public string sFicDoc
        {
            get
            {
                FicDoc = sPathApp + "\\" + "Aide" + "\\" + _NomAppli.ToLower() + ".html" ;
                // On vérifie que le fichier existe sinon on envoi une exception.
                if (!File.Exists(FicDoc))
                {
                    throw (new OException("cf.configuration.OConfig.cs | " + "Le fichier de documentation est introuvable"));
                }
                return FicDoc;
            }
        }

        // Chemin du fichier .txt contenant la liste des écrasés.
        public string sFicBd
        {
           get
            {
                FicBd = sDirBd + "\\" + _NomAppli.ToLower()+ "_OUT.txt" ;
                // Renvoi une exception si le fichier n'existe pas.
                if (!File.Exists(FicBd))
                {
                    throw (new OException("cf.configuration.OConfig.cs | " + "Le fichier des écrasés co es es is Erreur introuvable: " + FicBd));
                }
                return FicBd;

            }
        }

        private string sFicSig
        {
           get
            {
                FicSig = sDirSys + "\\" + _NomAppli.ToLower()+ "_SIG.txt" ;
                // Renvoi une exception si le fichier n'existe pas.
                if (!File.Exists(FicSig))
                {
                    throw (new OException("cf.configuration.OConfig.cs | " + "Le fichier de Signatures " + FicSig));
                }
                return FicSig;
            }
        }


        public string IniFile
        {
           get
            {
                FicIni = sDirApp + "\\" +_NomAppli.ToLower() + "_FRE_PARAM.txt" ;
                return FicIni;
            }
        }
        
        // Retourne le dossier des fichiers système.
        public string sDirSys
        {
            get
            {
                DirSys = sPathApp + "\\" + "Systeme" ;
                // Si non existant on envoi une exception.
                if (!Directory.Exists(DirSys))
                    throw (new OException("cf.configuration.OConfig.cs | "+"Le répertoire Systeme est introuvable"));
                return DirSys;
            }
        }
        // Retourne le dossier des formats.
        public string sDirFmt
        {
            get
            {
                DirFmt = sDirSys + "\\" + "Formats" ;
                // Si non existant on envoi une exception.
                if (!Directory.Exists(DirFmt))
                {
                    throw (new OException("cf.configuration.OConfig.cs | "+"Le répertoire Formats est introuvable"));
                }
// Crée une copie des fichiers contenus dans le répertoire Formats et les place dans le répertoire de travail
// Ces fichiers sont destinés à être modifiés pour permettre de contourner les évolutions du PMSIfiltrage
                DirTmpFmt = sDirApp + "\\" + "Formats";
                if (!Directory.Exists(DirTmpFmt))
                {
                    Directory.CreateDirectory(DirTmpFmt) ;
                    List<string> toutFic = new List<string>();
                    toutFic.AddRange(Directory.GetFiles(DirFmt, "*.fmt")) ;
                    toutFic.AddRange(Directory.GetFiles(DirFmt, "*.fmt_ori")) ;
                    foreach (string unPath in toutFic.ToArray ())
                    {
                        FileInfo unFic = new FileInfo(unPath);
                        File.Copy(unFic.FullName, DirTmpFmt + "\\" + unFic.Name, true);
                    }
                }
                return DirTmpFmt ;
            }
        }
        // Retourne le dossier des tables.
        public string sDirTab
        {
            get
            {
                DirTab= sPathApp + "\\" + "Tables" ;
                // Si non existant, on envoi une exception.
                if (!Directory.Exists(DirTab))
                {
                    throw (new OException("cf.configuration.OConfig.cs | "+"Le répertoire Tables est introuvable"));
                }
// Crée une copie des fichiers contenus dans le répertoire Tables et les place dans le répertoire de travail
// Ces fichiers sont destinés à être modifiés pour permettre de contourner les évolutions du PMSIfiltrage
                DirTmpTab = sDirApp + "\\" + "Tables";
                if (!Directory.Exists(DirTmpTab))
                {
                    Directory.CreateDirectory(DirTmpTab) ;
                    foreach (string unPath in  Directory.GetFiles (DirTab))
                    {
                        FileInfo unFic = new FileInfo(unPath);
                        File.Copy(unFic.FullName, DirTmpTab + "\\" + unFic.Name, true);
                    }
                }                
                return DirTmpTab ;
            }
        }

        // Retourne le dossier des fichiers de référentiels.
        public string sDirRef
        {
            get
            {
                DirRef = sDirSys + "\\" + "Referentiels" ;
                // Si non existant, on envoi une exception.
                if (!Directory.Exists(DirRef))
                {
                    throw (new OException("cf.configuration.OConfig.cs | "+"Le répertoire Referentiels est introuvable"));
                }
                return DirRef ;
            }
        }

        // Retourne le dossier des fichiers de sortie.
        public string sDirBd
        {
            get
            {
                DirBd = sDirSys + "\\" + "Sortie" ;
                // Si non existant, on envoi une exception.
                if (!Directory.Exists(DirBd))
                {
                    throw (new OException("cf.configuration.OConfig.cs | "+"Le répertoire Sortie est introuvable"));
                }
                return DirBd ;
            }
        }

        // Le dossier des fichiers logs
        public string sDirLog
        {
            get
            {
                DirLog = sDirApp + "\\" + "Logs";
                if (!Directory.Exists(DirLog))
                    Directory.CreateDirectory(DirLog);
                return DirLog;
            }
        }

        // Renvoi le numéro de version provenant de l'assembly version.
        public string sVersion
        {
            get
            {
                return _NumVersion;
            }
        }

        // Renvoi le nom de l'application
        public string sAppli
        {
            get
            {
                return _NomAppli;
            }
        }
        // Nettoyage des dossiers.
        public void RefreshDossiers()
        {
            // On supprime tous les fichiers des dossiers logs/export
            // puis les sous-dossiers entrée/sortie du dossier des travaux.
            SupprDir(sDirLog, "*");
            SupprDir(sDirExp, "*");

            Directory.Delete (sDirSauvIn,true );
            if(Directory.Exists(sDirSauvOut))
                Directory.Delete (sDirSauvOut,true);
                
        }

        /// <summary>
        /// Suppression des copies des dossiers Tables et Formats
        /// situées dans le dossier de travail.
        /// </summary>
        private void ClearDossCopy()
        {
            if (Directory.Exists(sDirApp + "\\" + "Tables"))  Directory.Delete(sDirApp + "\\" + "Tables", true);
            if (Directory.Exists(sDirApp + "\\" + "Formats")) Directory.Delete(sDirApp + "\\" + "Formats", true);
        }

        // Nettoyer les dossiers
        // Supprimer tous les fichiers des dossiers contrôle, travaux, manifeste
        public void DeleteDossiers()
        {
            SupprDir(sDirCtl, "*");
            SupprDir(sDirWks, "*");
            SupprDir(sDirMnf, "*");

            Directory.Delete(sDirSauvOut,true);
        }

        // Effectuer une vérification des répertoires à disposition.
        public void VerifDossiers()
        {
            new DirectoryInfo(sDirSys);
            new DirectoryInfo(sDirFmt);
            new DirectoryInfo(sDirTab);
            new DirectoryInfo(sDirRef);
        }

        // Fonction privée de suppression de fichiers contenu dans le répertoire passé en paramètre.
        private void SupprDir(string sDir, string sPattern)
        {
            // On récupère les informations du répertoire.
            DirectoryInfo infoDir = new DirectoryInfo(sDir);
            // On crée un tableau de fichier contenant les fichiers suivant le masque sPattern.
            FileInfo[] tabFile = infoDir.GetFiles(sPattern);
            try
            {
                // Pour chaque fichierx du tableau, on supprime les fichiers.
                foreach (FileInfo unlink in tabFile)
                {
                    unlink.Delete();
                }
            }
            catch
            {
                // Envoi d'une boite de dialogue 
                MessageBox.Show("Handle Cleaning Problem at : " + infoDir.Name, "Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // Fonction privée de suppression de fichiers contenu dans le répertoire passé en paramètre.
        // Cette version ne delete pas le fichier <sExtensionNonSuppr >
        private void SupprDir(string sDir, string sPattern, string sExtensionNonSuppr)
        {
            // On récupère les informations du répertoire.
            DirectoryInfo infoDir = new DirectoryInfo(sDir);
            // On crée un tableau de fichier contenant les fichiers suivant le masque sPattern.
            FileInfo[] tabFile = infoDir.GetFiles(sPattern);
            try
            {
                // Pour chaque fichierx du tableau, on supprime les fichiers.
                foreach (FileInfo unlink in tabFile)
                {
                    if (!unlink.Name.EndsWith(sExtensionNonSuppr))
                        unlink.Delete();
                }
            }
            catch
            {
                // Envoi d'une boite de dialogue 
                MessageBox.Show("Handle Cleaning Problem at : " + infoDir.Name, "Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Fonction récupérant les informations de l'assembly.
        ///     Version
        ///     Titre 
        /// </summary>
        private void RecupAssemblyInfo()
        {
            try
            {
                // Récupération du titre  
                _NomAppli = Application.ProductName;
                // Récupération du numéro de version de l'apllication/assembly
                _NumVersion = Application.ProductVersion;

            
            }
            catch (Exception ex)
            {
                // En cas d'erreur, on envoi une exception.
                throw (new OException("cf.configuration.OConfig.cs | "+"Impossible de récupérer les informations de version : " + ex.StackTrace ));
            }
        }


        /// <summary>
        /// Fonction remettant à jour la liste des variables de l'instance.
        /// La garbage collecte le fera le reste du job.
        /// </summary>
        public void Dispose()
        {
            DirApp=null;
            DirSys=null;
            DirWks=null;
            DirMnf=null;
            DirDoc=null;
            FicDoc=null;
            DirLog=null;
            DirExp=null;
            DirSauv=null;
            DirCtl=null;
            DirBd=null;
            DirFmt=null;
            DirRef=null;
            DirTab=null;
            FicBd=null;
            FicIni=null;
            FicSig=null;
        }

    }


}
