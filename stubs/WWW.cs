// Stand-in for the Unity engine: WWW. A real HTTP GET; file:// and jar:file://ARCHIVE!/ENTRY read
// from disk. The host maps the game server's address to one on this machine, and no other host is
// contacted. The download is complete by the time the game first asks.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : Host.IPending
	{
		/// <summary>host:port as the game names it → host:port on this machine.</summary>
		internal static readonly Dictionary<string, string> addresses = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private readonly Task<byte[]> download;
		private byte[] m_Bytes;
		private string m_Error;
		public WWW(string url)
		{
			download = Task.Run(() => Fetch(url));
		}

		private static byte[] Fetch(string url)
		{
			if (url.StartsWith("jar:file://"))
			{
				string path = url.Substring("jar:file://".Length);
				int bang = path.IndexOf("!/");
				if (bang < 0) return File.ReadAllBytes(path);
				using (ZipArchive archive = ZipFile.OpenRead(path.Substring(0, bang)))
				{
					ZipArchiveEntry entry = archive.GetEntry(path.Substring(bang + 2));
					if (entry == null) throw new FileNotFoundException("no entry " + path.Substring(bang + 2));
					using (Stream s = entry.Open())
					using (MemoryStream m = new MemoryStream())
					{
						s.CopyTo(m);
						return m.ToArray();
					}
				}
			}
			if (url.StartsWith("file://")) return File.ReadAllBytes(url.Substring("file://".Length));

			UriBuilder uri = new UriBuilder(url);
			string mapped;
			if (addresses.TryGetValue(uri.Host + ":" + uri.Port, out mapped))
			{
				string[] parts = mapped.Split(':');
				uri.Host = parts[0];
				uri.Port = parts.Length > 1 ? int.Parse(parts[1]) : 80;
			}
			if (uri.Host != "127.0.0.1" && uri.Host != "localhost") throw new HttpRequestException("Could not resolve host: " + uri.Host);
			using (HttpResponseMessage response = client.GetAsync(uri.Uri).GetAwaiter().GetResult())
			{
				if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				return response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
			}
		}

		private void Finish()
		{
			if (m_Bytes != null || m_Error != null) return;
			try { m_Bytes = download.Result; }
			catch (AggregateException e)
			{
				Exception inner = e;
				while (inner is AggregateException && inner.InnerException != null) inner = inner.InnerException;
				m_Error = inner.Message;
				m_Bytes = new byte[0];
			}
		}

		/// <summary>
		/// Blocks until the download has ended and then always returns true, unlike Unity, where
		/// isDone stays false while the request is still running.
		/// </summary>
		public bool isDone { get { Finish(); return true; } }
		public string error { get { Finish(); return m_Error; } }
		public byte[] bytes { get { Finish(); return m_Bytes; } }
		public int size { get { return bytes.Length; } }
		public string text { get { return new TextAsset(bytes).text; } }

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(1, 1);
				t.LoadImage(bytes);
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
	}
}
