// Stand-in for UnityEngine.WWW and WWWForm: posts for real over HTTP, synchronously. The host
// ranking.example is mapped to the address that the setting YUDORA_RANKING gives (host:port);
// with no setting, or no server there, the request ends with an error, as a failed request would.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		internal bool isDone { get { return true; } }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			Uri uri = new Uri(url);
			string address = uri.Host == "ranking.example" ? Environment.GetEnvironmentVariable("YUDORA_RANKING") : null;
			if (string.IsNullOrEmpty(address))
			{
				error = "Cannot resolve destination host";
				return;
			}
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "http://" + address + uri.PathAndQuery);
				request.Content = new ByteArrayContent(postData ?? new byte[0]);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string>())
				{
					request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
				HttpResponseMessage response = client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}

	public class WWWForm
	{
		readonly StringBuilder body = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
	}
}
