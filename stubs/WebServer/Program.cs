// Stand-in for the game's two servers, on 127.0.0.1 only:
// - the distribution host: GET serves files from this program's folder by URL path, i.e. the
//   A/B settings files cannondefense/asetup.txt and cannondefense/bsetup.txt that
//   MenuController.LoadScript fetches for Global.SetVars;
// - the analytics API: POST /v0/batch/ takes the form that PelbeRo.EventsUpload.Send posts,
//   prints its fields and the number of events in the batch, and answers 200.
// Port: first command-line argument, else env GAME_WEB_PORT, else 8085.
// Point the game at it with GAME_WEB_BASE=http://127.0.0.1:PORT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

static class Program
{
	const string BatchPath = "/v0/batch/";
	const string EventsField = "events";

	static int Main(string[] args)
	{
		string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_WEB_PORT");
		int port = 8085;
		if (!string.IsNullOrEmpty(portText) && !int.TryParse(portText, out port))
		{
			Console.Error.WriteLine("bad port: " + portText);
			return 2;
		}

		string root = Path.GetFullPath(AppContext.BaseDirectory);
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("WebServer listening on http://127.0.0.1:" + port + "/ serving " + root);

		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				Handle(context, root);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			finally
			{
				context.Response.Close();
			}
		}
	}

	static void Handle(HttpListenerContext context, string root)
	{
		HttpListenerRequest request = context.Request;
		HttpListenerResponse response = context.Response;
		string path = request.Url.AbsolutePath;

		if (request.HttpMethod == "POST" && path == BatchPath)
		{
			string contentType = request.ContentType ?? "";
			if (!contentType.StartsWith("application/x-www-form-urlencoded"))
			{
				Console.WriteLine("POST " + path + " 415 (content type " + contentType + ")");
				Answer(response, 415, "form expected");
				return;
			}
			string body;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}
			PrintBatch(path, ParseForm(body));
			Answer(response, 200, "ok");
			return;
		}

		if (request.HttpMethod == "GET")
		{
			string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path).TrimStart('/')));
			if (file.StartsWith(root) && File.Exists(file))
			{
				Console.WriteLine("GET " + path + " 200");
				Answer(response, 200, File.ReadAllText(file));
				return;
			}
			Console.WriteLine("GET " + path + " 404");
			Answer(response, 404, "not found");
			return;
		}

		Console.WriteLine(request.HttpMethod + " " + path + " 404");
		Answer(response, 404, "not found");
	}

	// Prints one batch: a header line, each field as "  name: value" in the order posted, with the
	// events field given as its count followed by one line per event.
	static void PrintBatch(string path, List<KeyValuePair<string, string>> fields)
	{
		StringBuilder output = new StringBuilder();
		output.AppendLine("POST " + path + " 200 batch");
		foreach (KeyValuePair<string, string> field in fields)
		{
			if (field.Key != EventsField)
			{
				output.AppendLine("  " + field.Key + ": " + field.Value);
				continue;
			}
			try
			{
				using (JsonDocument events = JsonDocument.Parse(field.Value))
				{
					output.AppendLine("  " + EventsField + ": " + events.RootElement.GetArrayLength());
					foreach (JsonElement item in events.RootElement.EnumerateArray())
					{
						output.AppendLine("    " + item.GetRawText());
					}
				}
			}
			catch (Exception e)
			{
				output.AppendLine("  " + EventsField + ": not a JSON array (" + e.Message + ")");
			}
		}
		Console.Write(output.ToString());
	}

	static List<KeyValuePair<string, string>> ParseForm(string body)
	{
		List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string name = eq < 0 ? pair : pair.Substring(0, eq);
			string value = eq < 0 ? "" : pair.Substring(eq + 1);
			fields.Add(new KeyValuePair<string, string>(Decode(name), Decode(value)));
		}
		return fields;
	}

	static string Decode(string text)
	{
		return Uri.UnescapeDataString(text.Replace('+', ' '));
	}

	static void Answer(HttpListenerResponse response, int status, string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		response.StatusCode = status;
		response.ContentType = "text/plain; charset=utf-8";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
	}
}
