// Stand-in for the part of an ASP.NET web server that the diagram web example needs (Debian's xsp4 does
// not start on this Mono): an HttpListener on 127.0.0.1 hands each request to System.Web in an
// application domain made by ApplicationHost.CreateApplicationHost, through a SimpleWorkerRequest
// that carries the verb, headers and body in and the status, headers and body out. This program
// must sit in the site's bin/ folder (the ASP.NET domain loads it from there). Settings
// (WebHost.exe.config): Port, PhysicalPath.
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
	/// <summary>
	/// Lives in the ASP.NET domain and runs one request at a time through System.Web.
	/// </summary>
	public class NWebHost : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}
		/// <summary>
		/// headers and responseHeaders hold name, value pairs one after the other.
		/// </summary>
		public byte[] Process(string verb, string page, string query, string[] headers, byte[] body, out int status, out string[] responseHeaders)
		{
			NWorkerRequest request = new NWorkerRequest(verb, page, query, headers, body);
			HttpRuntime.ProcessRequest(request);
			request.m_Done.WaitOne();
			status = request.m_Status;
			responseHeaders = (string[])request.m_ResponseHeaders.ToArray(typeof(string));
			return request.m_Output.ToArray();
		}

		/// <summary>
		/// Starts serving the site in the folder physicalPath at http://127.0.0.1:port/.
		/// </summary>
		public static HttpListener Start(string physicalPath, int port)
		{
			NWebHost host = (NWebHost)ApplicationHost.CreateApplicationHost(typeof(NWebHost), "/", Path.GetFullPath(physicalPath));
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Thread thread = new Thread(delegate()
			{
				while(listener.IsListening)
				{
					HttpListenerContext context;
					try { context = listener.GetContext(); }
					catch(Exception) { break; }
					Serve(host, context);
				}
			});
			thread.IsBackground = true;
			thread.Start();
			return listener;
		}
		private static void Serve(NWebHost host, HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			try
			{
				string[] headers = new string[request.Headers.Count * 2];
				for(int i = 0; i < request.Headers.Count; i++)
				{
					headers[2 * i] = request.Headers.GetKey(i);
					headers[2 * i + 1] = request.Headers.Get(i);
				}
				MemoryStream body = new MemoryStream();
				request.InputStream.CopyTo(body);
				string query = request.Url.Query.TrimStart('?');
				// the default document of a folder
				string page = request.Url.AbsolutePath.TrimStart('/');
				if(page.Length == 0 || page.EndsWith("/"))
					page += "Default.aspx";
				int status;
				string[] responseHeaders;
				byte[] output = host.Process(request.HttpMethod, page, query, headers, body.ToArray(), out status, out responseHeaders);

				response.StatusCode = status;
				for(int i = 0; i < responseHeaders.Length; i += 2)
				{
					string name = responseHeaders[i], value = responseHeaders[i + 1];
					if(string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
						response.ContentType = value;
					else if(string.Equals(name, "Location", StringComparison.OrdinalIgnoreCase))
						response.RedirectLocation = value;
					else if(!string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase) && !string.Equals(name, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase)
						&& !string.Equals(name, "Connection", StringComparison.OrdinalIgnoreCase) && !string.Equals(name, "Keep-Alive", StringComparison.OrdinalIgnoreCase))
						response.Headers.Add(name, value);
				}
				response.ContentLength64 = output.Length;
				response.OutputStream.Write(output, 0, output.Length);
			}
			catch(Exception e)
			{
				Console.Error.WriteLine(e);
				response.StatusCode = 500;
			}
			response.Close();
		}

		static void Main()
		{
			int port = int.Parse(ConfigurationManager.AppSettings["Port"] ?? "8080");
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["PhysicalPath"] ?? "..");
			Start(path, port);
			Console.WriteLine("Serving " + Path.GetFullPath(path) + " at http://127.0.0.1:" + port + "/ (Ctrl+C stops)");
			Thread.Sleep(Timeout.Infinite);
		}
	}

	/// <summary>
	/// A request with its verb, headers and body, whose response is kept in memory.
	/// </summary>
	class NWorkerRequest : SimpleWorkerRequest
	{
		public NWorkerRequest(string verb, string page, string query, string[] headers, byte[] body) : base(page, query, TextWriter.Null)
		{
			m_Verb = verb;
			m_Body = body;
			for(int i = 0; i < headers.Length; i += 2)
				m_Headers[headers[i]] = headers[i + 1];
		}

		public override string GetHttpVerbName() { return m_Verb; }
		public override string GetKnownRequestHeader(int index) { return (string)m_Headers[GetKnownRequestHeaderName(index)]; }
		public override string GetUnknownRequestHeader(string name) { return (string)m_Headers[name]; }
		public override string[][] GetUnknownRequestHeaders()
		{
			ArrayList list = new ArrayList();
			foreach(DictionaryEntry entry in m_Headers)
				if(GetKnownRequestHeaderIndex((string)entry.Key) < 0)
					list.Add(new string[] { (string)entry.Key, (string)entry.Value });
			return (string[][])list.ToArray(typeof(string[]));
		}
		public override byte[] GetPreloadedEntityBody() { return m_Body; }
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
		public override string GetRemoteAddress() { return "127.0.0.1"; }
		public override string GetLocalAddress() { return "127.0.0.1"; }

		public override void SendStatus(int statusCode, string statusDescription) { m_Status = statusCode; }
		public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }
		public override void SendUnknownResponseHeader(string name, string value)
		{
			m_ResponseHeaders.Add(name);
			m_ResponseHeaders.Add(value);
		}
		public override void SendResponseFromMemory(byte[] data, int length) { m_Output.Write(data, 0, length); }
		public override void SendResponseFromMemory(IntPtr data, int length)
		{
			byte[] bytes = new byte[length];
			System.Runtime.InteropServices.Marshal.Copy(data, bytes, 0, length);
			m_Output.Write(bytes, 0, length);
		}
		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			using(FileStream file = File.OpenRead(filename))
			{
				file.Position = offset;
				byte[] bytes = new byte[length];
				int read = file.Read(bytes, 0, bytes.Length);
				m_Output.Write(bytes, 0, read);
			}
		}
		public override void EndOfRequest() { m_Done.Set(); }

		private string m_Verb;
		private byte[] m_Body;
		private Hashtable m_Headers = new Hashtable(StringComparer.OrdinalIgnoreCase);
		internal int m_Status = 200;
		internal ArrayList m_ResponseHeaders = new ArrayList();
		internal MemoryStream m_Output = new MemoryStream();
		internal ManualResetEvent m_Done = new ManualResetEvent(false);
	}
}
