// Stand-in for the game's cross-promotion server, which cannot be had: a small program that answers
// the game's request (CrossPromotionScript) with the XML that the game reads, and serves the promoted
// game's icon (missing art: a blank placeholder image). It prints each request it gets.
//
//   dotnet run --project stubs/GameServer -- [--server ADDRESS]     (default 127.0.0.1:8080)
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string address = args.Length == 2 && args[0] == "--server" ? args[1] : "127.0.0.1:8080";
			byte[] icon = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "icon.png"));
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://" + address + "/");
			listener.Start();
			Console.WriteLine("game server listening on " + address);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				Console.WriteLine(context.Request.HttpMethod + " " + context.Request.RawUrl);
				byte[] body;
				string type;
				if (context.Request.Url.AbsolutePath == "/gameserver/icon.png")
				{
					body = icon;
					type = "image/png";
				}
				else if (context.Request.Url.AbsolutePath == "/gameserver/Helper.action")
				{
					body = Encoding.UTF8.GetBytes(Answer(HttpUtility.ParseQueryString(context.Request.Url.Query), context.Request.Url.Authority));
					type = "text/xml";
				}
				else
				{
					context.Response.StatusCode = 404;
					body = new byte[0];
					type = "text/plain";
				}
				context.Response.ContentType = type;
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		/// <summary>
		/// The promoted game (its icon on this server and its link), the full version's link, the
		/// device's uuid (a new one when the request brings none), the review, mail and social links,
		/// and the tile's texts by language.
		/// </summary>
		private static string Answer(NameValueCollection query, string authority)
		{
			string uuid = string.IsNullOrEmpty(query["uuid"]) ? Guid.NewGuid().ToString() : query["uuid"];
			string site = "http://www.brightgames.example";
			return "<games>"
				+ "<game><iconUrl>http://" + authority + "/gameserver/icon.png</iconUrl><url>" + site + "/more?gid=" + query["gid"] + "</url></game>"
				+ "<gameself><url>" + site + "/full?gid=" + query["gid"] + "</url></gameself>"
				+ "<uuid>" + uuid + "</uuid>"
				+ "<review>" + site + "/review?pid=" + query["pid"] + "</review>"
				+ "<mail>" + site + "/mail</mail>"
				+ "<facebooklike>" + site + "/like</facebooklike>"
				+ "<facebooklikeapp>fb://page/1</facebooklikeapp>"
				+ "<dictionary>"
				+ Entry("English", "en", "More games for you", "More games")
				+ Entry("German", "de", "Mehr Spiele für dich", "Mehr Spiele")
				+ "</dictionary>"
				+ "</games>";
		}

		private static string Entry(string language, string locale, string text, string moreApps)
		{
			return "<entry><language>" + language + "</language><locale>" + locale + "</locale><text>" + text + "</text><moreapps>" + moreApps + "</moreapps></entry>";
		}
	}
}
