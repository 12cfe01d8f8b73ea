using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
namespace Quatevia.PIVOINE.SERVICE
{
	/// <summary>
	/// Description résumée de CodeGeo.
	/// </summary>
	public class CodeGeo
	{
		/// <summary>File Stream</summary>
		public static FileStream TableStream;
		/// <summary>Binary Reader</summary>
		public static BinaryReader TableReader;
		/// <summary>
		/// Constructeur de la classe CodeGeo
		/// </summary>
		public CodeGeo()
		{
			TableStream=null;
			TableReader=null;
		}
		/// <summary>
		/// Méthode recodeg
		/// </summary>
		/// <param name="trCP">Trame lue dans le fichier binaire</param>
		/// <returns>Code Géo (string)</returns>
		private string recodeg(long trCP)
		{
			string valRetour=string.Empty;
			long temp=trCP;
			long []calc={25289,1331,121,11,1};
			string []carRet={"A","B","C","D","D"};
			for(int k=0;k<5;k++)
			{
				valRetour+=carRet[k].Substring((int)(temp/calc[k]),1);
				temp=temp%calc[k];
			}
			return valRetour;
		}
		/// <summary>
		/// Méthode CodeGeoNonTrouve
		/// </summary>
		/// <param name="codePost">Code Postal</param>
		/// <returns>Code Géo (string)</returns>
		private string CodeGeoNonTrouve(string codePost)
		{
			if(codePost.StartsWith("97"))
				return "ZZZ";
			else if(codePost.StartsWith("20")||codePost.StartsWith("21"))
				return "XXX";
			else if(codePost.StartsWith("98701"))
				return "SSS";
			else if(codePost.StartsWith("98713"))
				return "MMM";
			else if(codePost.StartsWith("98807"))
				return "NNN";
			else if(codePost.StartsWith("98808"))
				return "JJJ";
			else if(codePost.StartsWith("98920"))
				return "QQQ";
			else if(codePost.StartsWith("98850"))
				return "RRR";
			else if(codePost.StartsWith("98851"))
				return "MMM";
			else if(codePost.StartsWith("98825"))
				return "OOO";
			else if(codePost.StartsWith("98828"))
				return "PPP";
			else if(codePost.StartsWith("98898"))
				return "BBB";
			else if(codePost.StartsWith("98830"))
				return "BBB";
			else if(codePost.StartsWith("98835"))
				return "BBB";
			else if(codePost.StartsWith("98"))
				return "ZZZ";
			else
				return codePost.Substring(0,2)+"999";
		}
		/// <summary>
		///	Méthode qui renvoie le code Géo à partir des 7 premiers caractères du code postal
		///	Code retour XXX, YYY, ZZZ,SSS si DOM-TOM ou Etranger
		///	BBB si rien n'a été trouvé
		/// </summary>
		/// <param name="CodePost">7 premiers caractères du code postal</param>
		/// <param name="TabBin">Chemin d'accés au fichier binaire avec le nom du fichier complet</param>
		/// <returns>Code Géo correspondant au code postal</returns>
		public  string CodePost2CodeGeo(string CodePost,string TabBin)
		{
			string cp=CodePost.ToUpper();
			string []dom=
			{"971","972","973","974","976",
				"975","977","978",
				"98701",
				"98713",
				"98807",
				"98808",
				"98920",
				"98850",
				"98851",
				"98825",
				"98828",
				"98898",
				"98830",
				"98835",
				"98836",
				"98837",
				"98838",
				"98839",
				"98840",
				"98845",
				"98846",
				"98848",
				"98849",
				"98890",
				"98894",
				"98895",
				"98897",
				"98899",
				"98600",
				"98601",
				"98612",
				"98609",
				"98818",
				"98741",
				"98903",
				"98833",
				"98846",
				"98840",
				"98860",
				"98857",
				"98829",
				"BBB"
			};
			try
			{
				if(!Regex.IsMatch(cp,"[0-9][A-B\\d,a-b\\d]{2}[0-9]"))
				{
					return "BBB";
				}
                if (cp.StartsWith("20") || cp.StartsWith("21"))
                {
                    return "BBB";
                }
				if(cp.StartsWith("975"))
				{
					if(System.Array.IndexOf(dom,cp)==-1)
					{
						return "BBB";
					}
					else
					{
						return cp;
					}
				}
				if(File.Exists(TabBin))
				{
					if(TableStream==null)
					{
						TableStream=new FileStream(TabBin,FileMode.Open);
					}
					if(TableReader==null)
					{
						TableReader=new BinaryReader(TableStream,Encoding.Default);
					}
				}
				else
				{
					throw new Exception("Erreur dans le chargement du fichier d'erreurs CodeGeo.BIN - Fichier non trouvé");
				}
				try
				{
					int	ByteBlockDepartement=64;
					int ByteBlockCommune=2;
					int CpDepart;
					int TailleDepartement;
					int DeptOffset;
					bool TrouverValeur;
					int OffsetOffset=1020;
					int IndexSizeOffset=4;
					if(String.Compare(cp,0,"20",0,2)>=0)				//Corse
						CpDepart=(System.Convert.ToInt32(cp.Substring(0,3))+20);
					else if(String.Compare(cp,0,"97",0,2)==0)			//DOMTOM
						CpDepart=(System.Convert.ToInt32("9"+cp.Substring(2,1)));
					else if(String.Compare(cp,0,"98",0,2)==0)			//DOMTOM
						CpDepart=(System.Convert.ToInt32("3"+cp.Substring(2,1)));
					else
						CpDepart=System.Convert.ToInt32(cp.Substring(0,3));

					DeptOffset=((CpDepart-1)*ByteBlockCommune)+ByteBlockDepartement;
					//	L'offset à lire commence à 64 octets pour le premier département
					TableStream.Seek(DeptOffset,SeekOrigin.Begin);
					//	lit l'offset de départ
					int StartOffset=TableReader.ReadByte()*256+TableReader.ReadByte();
					//	lit l'offset de fin
					int EndOffset=TableReader.ReadByte()*256+TableReader.ReadByte();
					TailleDepartement=EndOffset-StartOffset;				
					if(TailleDepartement!=0)
					{
						byte[] ByteEnreg = new byte[TailleDepartement*IndexSizeOffset];
						TableStream.Seek(OffsetOffset*ByteBlockCommune+StartOffset*IndexSizeOffset+ByteBlockDepartement,SeekOrigin.Begin);
						ByteEnreg=TableReader.ReadBytes(TailleDepartement*IndexSizeOffset);
						long RetCodeGeo;
						int Trouver=System.Convert.ToInt32(cp.Substring(3,2));
						int SearchVal=0;
						TrouverValeur=(ByteEnreg[SearchVal]!=Trouver);
						while(TrouverValeur && SearchVal<(TailleDepartement*4))
						{
							SearchVal=SearchVal+4;
							if(SearchVal<(TailleDepartement*4))
							{
								TrouverValeur=(ByteEnreg[SearchVal]!=Trouver);
							}
						}							
						if(SearchVal<(TailleDepartement*4))
						{								
							RetCodeGeo=ByteEnreg[SearchVal+1]*256*256+ByteEnreg[SearchVal+2]*256+ByteEnreg[SearchVal+3];
							return recodeg(RetCodeGeo);							
						}
						else
						{
							return CodeGeoNonTrouve(cp);
						}
					}
					else
					{
						return CodeGeoNonTrouve(cp);
					}
				}
				catch(Exception e)
				{
					throw new Exception(e.Message, e.InnerException);
				}
			}
			catch(Exception e)
			{
				throw new Exception(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Méthode LibFlux
		/// </summary>
		public void LibFlux()
		{
			try
			{
				//tester fs
				if(TableStream!=null)
				{
					TableStream.Close();	
					TableStream.Dispose();
				}
				if(TableReader!=null)
				{
					TableReader.Close();
				}
			}
			catch(Exception e)
			{ 
				throw new Exception(e.Message, e.InnerException);
			}
		}
	}
}
