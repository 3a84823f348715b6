/*
 * Groups image formats and media kinds as enums numbered from zero, with two string constants that
 * match the IMAGE and JPEG member names.
 */
namespace Pelteza.Helper
{
	public class Media
	{
		public enum IMAGETYPE : int
		{
			JPEG = 0,
			BMP,
			TIFF,
			PNG

		};

		public enum MEDIATYPE 
		{ 
			FILE = 0 ,
			FILELIST , 
			TEXT ,
			IMAGE,
			IMAGELIST ,
			AUDIO ,
			AUDIOLIST ,	     
			VIDEO ,		
			VIDEOLIST	
		};

		public const string TYPEIMAGE = "IMAGE" ;
		public const string FORMATJPEG = "JPEG" ;


	}
}
