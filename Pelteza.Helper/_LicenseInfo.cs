/*
 * Holds two lookup tables, product entries grouped by series and license-key sources, along with
 * enums for license state and type. Each table is a public instance field filled by an
 * initializer, so every new object gets its own list.
 */
using System.Collections.Generic;

namespace Pelteza.Helper
{
	public class LicenseInfos
	{
		/// <summary>
		/// LICENSESTATE and LICENSETYPE both start with DEMO at zero, but they are separate types
		/// and need a cast to convert between them.
		/// </summary>
		public enum LICENSESTATE  : int
		{
			DEMO = 0,
			NORMAL,
			EXPIRED
		};

		public enum LICENSETYPE : int
		{
			DEMO = 0,
			LITE,
			PRO
		};

		/// <summary>
		/// Each ProductIndex equals SeriesIndex * 16 plus the entry's position in its series. Plain
		/// variants take even values and the variants with a pro suffix take the odd value that
		/// follows. For example, 41 = 2 * 16 + 9 is odd, so it is the pro variant of the entry at
		/// 40. The same product name appears under series 0 (index 0) and series 1 (index 16), so a
		/// name alone does not pick out one entry.
		/// </summary>
		public List<ProductInfo> Products = new List<ProductInfo> { 
				new ProductInfo("TransFILE" , 0 , "FTP" , 0),
				new ProductInfo("TransFILE" , 1 , "FTP" , 16),
				new ProductInfo("TransFILE" , 1 , "FTPPRO" , 17),
				new ProductInfo("TransFILE" , 1 , "SFIT" , 18),
				new ProductInfo("TransFILE" , 1 , "SFITPRO" , 19),
				new ProductInfo("TransFILE" , 1 , "WSFT" , 20),
				new ProductInfo("TransFILE" , 1 , "WSFTPRO" , 21),
				new ProductInfo("TransFILE" , 1 , "FPS" , 22),	
				new ProductInfo("TransFILE" , 1 , "FPSPRO" , 23),	
				new ProductInfo("TransCRYPT" , 2 , "CSP" , 32),
				new ProductInfo("TransCRYPT" , 2 , "CSPPRO" , 33),
				new ProductInfo("TransCRYPT" , 2 , "AS" , 34),
				new ProductInfo("TransCRYPT" , 2 , "ASPRO" , 35),
				new ProductInfo("TransCRYPT" , 2 , "TSSL" , 36),
				new ProductInfo("TransCRYPT" , 2 , "TSSLPRO" , 37),
				new ProductInfo("TransCRYPT" , 2 , "EP" , 38),
				new ProductInfo("TransCRYPT" , 2 , "EPPRO" , 39),
				new ProductInfo("TransCRYPT" , 2 , "IMAGE" , 40),
				new ProductInfo("TransCRYPT" , 2 , "IMAGEPRO" , 41),
				new ProductInfo("TransCRYPT" , 2 , "IMAGEIE" , 42),
				new ProductInfo("TransCRYPT" , 2 , "IMAGEIEPRO" , 43),
				new ProductInfo("TransCERT" , 3 , "CA" , 48),
				new ProductInfo("TransCERT" , 3 , "CAPRO" , 49),
				new ProductInfo("TransCERT" , 3 , "RA" , 50),
				new ProductInfo("TransCERT" , 3 , "RAPRO" , 51),
				new ProductInfo("TransCERT" , 3 , "CAADMIN" , 52),
				new ProductInfo("TransCERT" , 3 , "CAADMINPRO" , 53),
				new ProductInfo("pkiSeries" , 4 , "pkiNote" , 64),
				new ProductInfo("pkiSeries" , 4 , "pkiNotePro" , 65),
				new ProductInfo("pkiSeries" , 4 , "pkiImage" , 66),
				new ProductInfo("pkiSeries" , 4 , "pkiImagePro" , 67),
				new ProductInfo("pkiSeries" , 4 , "pkiStorage" , 68),
				new ProductInfo("pkiSeries" , 4 , "pkiStoragePro" , 69),
				new ProductInfo("pkiSeries" , 4 , "pkiMedia" , 70),
				new ProductInfo("pkiSeries" , 4 , "pkiMediaPro" , 71),	
			};

	}


	public class LicenseKeyInfos
	{
		/// <summary>
		/// Each key's Index matches its position in the list (0 to 2), so Keys[i].Index equals i.
		/// </summary>
		public List<LicenseKeyInfo> Keys = new List<LicenseKeyInfo> { 
				new LicenseKeyInfo( 0 , "WibuBox RU+" ,"License on WibuBox token") ,
				new LicenseKeyInfo( 1 , "RAS License" ,"License from remote RAS License server") ,
				new LicenseKeyInfo( 2 , "Online Shop License" ,"License from license-shop.example License server") ,
			};

	}
}
