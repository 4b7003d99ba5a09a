// Stand-in for the Unity engine (UnityEngine): WWW (only the URL escaping the scripts call).
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		public static string EscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }
	}
}
