/*
 * Defines token kinds and token user roles, and builds a catalogue of the supported token kinds.
 */
using System.Collections.Generic;



namespace Pelteza.Helper
{
	public class Token
	{
		public enum TYPE : int
		{
			NONE = 0,
			IKEY100 = 1,
			WIBUBOXRU = 2,
		}
		public enum IKEYUSERTYPE : int
		{
			GUEST = 0,
			OFFICER = 1,
			USER = 2
		};

		public static List<TokenInfo> TokenInfos
		{
			get
			{
				// A new list is built on every read, so a caller can change its copy without
				// affecting other callers. NONE gets no entry, and each entry's last argument
				// becomes its TokenInfo.MaxSize.
				List<TokenInfo> tInfo = new List<TokenInfo>();
				tInfo.Add(new TokenInfo(Token.TYPE.IKEY100, "iKey 1000", "Rainbow iKey 1000", "SafeNet Inc", "http://www.safenet-inc.com", 8192));
				tInfo.Add(new TokenInfo(TYPE.WIBUBOXRU, "WibuBox RU", "WIBU-BOX/RU ", "WIBU Systems", "http://www.wibu.com", 32000));
				return tInfo;
			}
		}
	}

}
