// Stand-in for Unity's WWW download: fetches the address with .NET's HTTP client; text is the body, or
// empty when the address cannot be reached, as Unity's WWW leaves it.
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		public readonly string text = "";

		public WWW(string url)
		{
			try
			{
				using (HttpClient client = new HttpClient())
					text = client.GetStringAsync(url).Result;
			}
			catch (System.Exception)
			{
			}
		}
	}
}
