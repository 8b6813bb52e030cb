/*
 * Tests the connection check and the language files. A local TCP server that sends one fixed HTTP
 * response to every request stands in for web pages, and, as the default web proxy, for the game's
 * outside request. The Connection must return a page's text, give an empty string on a server
 * error and finish connected. The language test collects every key the sources pass to GetText,
 * requires a non-blank text for each in both languages, then starts the game under a Russian UI
 * culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// A web server on 127.0.0.1 that answers every request with one page, also as the proxy for the
// game's request to http://google.com.
public sealed class PageServer : IDisposable
{
	public const string WebPage = "<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\" lang=\"en\"><head><title>Google</title></head></html>";
	public const string Portal = "<!doctype html><html><head><title>Sign in to the hotel network</title></head><body>Please log in to continue</body></html>";

	/// <summary>
	/// Port 0 lets the system pick a free port, which Url reads back from the started listener.
	/// </summary>
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	string response;
	public int Requests;

	public PageServer(string body, string status = "200 OK")
	{
		// Content-Length counts UTF-8 bytes, not characters, and Connection: close ends each
		// exchange after one response.
		response = "HTTP/1.1 " + status + "\r\nContent-Type: text/html\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\nConnection: close\r\n\r\n" + body;
		listener.Start();
		Task.Run(Serve);
	}

	public string Url { get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; } }

	async Task Serve()
	{
		try
		{
			while (true)
			{
				using (TcpClient client = await listener.AcceptTcpClientAsync())
				{
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream);
					// Reads request lines up to the blank line that ends the headers, then writes
					// the same response and closes the client.
					while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
					Interlocked.Increment(ref Requests);
					await stream.WriteAsync(Encoding.UTF8.GetBytes(response));
				}
			}
		}
		catch (Exception) { }
	}

	public void UseAsProxy(Action action)
	{
		// The old default proxy is restored even if the action throws, so later requests do not go
		// here.
		IWebProxy saved = WebRequest.DefaultWebProxy;
		WebRequest.DefaultWebProxy = new WebProxy(Url);
		try { action(); }
		finally { WebRequest.DefaultWebProxy = saved; }
	}

	public void Dispose() { listener.Stop(); }
}

public class ConnectionTests : PlayTest
{
	[Fact]
	public void ConnectionTellsTheExpectedPageFromOthers()
	{
		using (PageServer page = new PageServer(PageServer.WebPage))
		using (PageServer portal = new PageServer(PageServer.Portal))
		using (PageServer error = new PageServer("<html>oops</html>", "500 Internal Server Error"))
		{
			Connection connection = new Connection();
			// The test expects only the first 80 characters of the page, and an empty string for a
			// 500 status.
			Assert.Equal(PageServer.WebPage.Substring(0, 80), connection.GetHtmlFromUri(page.Url));
			Assert.Equal("", connection.GetHtmlFromUri(error.Url));
			portal.UseAsProxy(() =>
			{
				connection.Start();
				// Polls at most 500 times with 10 ms between, about five seconds.
				for (int i = 0; i < 500 && !connection.IsDone; i++) Thread.Sleep(10);
			});
			Assert.True(connection.IsDone && connection.connected && portal.Requests == 1);
		}
	}

	[Fact]
	public void BothLanguagesHoldEveryTextAndRussianFollowsTheSystem()
	{
		string src = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(src, "src", "GameController.cs"))) src = Path.GetDirectoryName(src);
		// The regex takes the string literal given as the first argument of each GetText call.
		string[] keys = Directory.GetFiles(Path.Combine(src, "src"), "*.cs")
			.SelectMany(f => Regex.Matches(File.ReadAllText(f), "GetText\\s*\\(\\s*\"([^\"]+)\"").Select(m => m.Groups[1].Value))
			.Distinct().ToArray();
		Assert.Contains("wantToExit", keys);
		foreach (Language language in new[] { Language.English, Language.Russian })
		{
			LanguageManager.LoadLanguageFile(language);
			foreach (string key in keys) Assert.False(string.IsNullOrWhiteSpace(LanguageManager.GetText(key)), language + " lacks " + key);
		}

		CultureInfo saved = CultureInfo.CurrentUICulture;
		// Application.systemLanguage reads this culture, so the game started under it loads
		// Russian texts and font; finally puts the culture back.
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		try
		{
			StartGame();
			Do("frames 2");
		}
		finally { CultureInfo.CurrentUICulture = saved; }
		Assert.Equal("УРОВЕНЬ", LanguageManager.GetText("level"));
		Assert.Equal("ru_font", GameController.font.name);
	}
}
