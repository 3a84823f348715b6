using System.Net;

namespace Pelteza.Helper
{
	public class Internet
	{

		/// <summary>
		/// Returns true only when the request gets an HTTP 200 reply. Any WebException, such as no
		/// network or an error status, returns false.
		/// </summary>
		public static bool CheckInternetConnection()
		{

			// Check if there is a Internet connection
			try
			{

				HttpWebRequest myReq = (HttpWebRequest)
				HttpWebRequest.Create("http://www.google.com/");

				HttpWebResponse response = (HttpWebResponse)myReq.GetResponse();
				if (HttpStatusCode.OK == response.StatusCode)
				{
					// OK,There is a Internet connection
					response.Close();
					return true;
				}

			}
			catch (WebException)
			{
			}


			// failed
			return false;
		}

	}
}
