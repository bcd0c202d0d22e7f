/*
 * Runs the web example's class hierarchy page in a real web server and acts as a browser on it.
 * SiteFixture copies the built site to a temporary folder, rewrites its port and starts the server
 * once for all tests of the class. Each test gets the page with Page.Get and posts it back with
 * Page.PostBack, which rebuilds the form fields from the returned HTML so that hidden state
 * survives from one request to the next. The image map's areas and the downloaded PNG are read
 * back to check titles, positions and colours.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Nevron.Examples.Diagram.Webform.Tests
{
	// Serves a copy of the site that the web example's build lays out (its output folder: page, user
	// control, web.config, bin/) by starting the web server as the README does, with its
	// Port setting pointed at a free port.
	public class SiteFixture : IDisposable
	{
		public readonly string BaseUrl;
		readonly Process m_Server;

		public SiteFixture()
		{
			// The site is looked for two folders above the test binaries; if the build has not
			// produced it, the assertion fails at once and reports the path it looked in.
			string site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../Nevron.Examples.Diagram.Webform/debug"));
			Assert.True(File.Exists(Path.Combine(site, "bin/WebHost.exe")), "no site at " + site);
			// A fresh folder per fixture lets the config be rewritten without touching the build
			// output.
			string copy = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid());
			foreach (string file in Directory.GetFiles(site, "*", SearchOption.AllDirectories))
			{
				// Relative path of the file under the site root; the +1 skips the separator after
				// the root.
				string target = Path.Combine(copy, file.Substring(site.Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			// Listening on port 0 makes the system pick a free port, which is read back and
			// released so the server can take it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string config = Path.Combine(copy, "bin/WebHost.exe.config");
			// Only a Port setting written exactly with value 8080 is replaced; any other form
			// leaves the config as it was.
			File.WriteAllText(config, File.ReadAllText(config).Replace("\"Port\" value=\"8080\"", "\"Port\" value=\"" + port + "\""));
			m_Server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(copy, "bin/WebHost.exe") + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
			// Blocks until the server writes its first line of output, taken as the sign that it
			// is ready before any request is made.
			m_Server.StandardOutput.ReadLine();
			BaseUrl = "http://127.0.0.1:" + port + "/";
		}
		public void Dispose()
		{
			// The server runs until killed; WaitForExit keeps Dispose from returning before the
			// process is gone.
			m_Server.Kill();
			m_Server.WaitForExit();
		}
	}

	// A page as the browser holds it: its form fields, image and image map.
	class Page
	{
		public readonly string Html;
		readonly string m_BaseUrl;

		public Page(string baseUrl, string html)
		{
			m_BaseUrl = baseUrl;
			Html = html;
		}
		public static Page Get(string baseUrl)
		{
			using (WebClient client = new WebClient())
				return new Page(baseUrl, client.DownloadString(baseUrl));
		}
		// Posts the form back as the browser does after __doPostBack(target, argument).
		public Page PostBack(string target, string argument, params string[] changedFields)
		{
			// The form is rebuilt from the current HTML: hidden inputs, each select's selected
			// option, and each checked checkbox, which posts "on". Unchecked boxes send nothing.
			NameValueCollection form = new NameValueCollection();
			foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
				form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
			foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]+)\".*?<option selected=\"selected\" value=\"([^\"]*)\"", RegexOptions.Singleline))
				form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
			foreach (Match m in Regex.Matches(Html, "<input id=\"[^\"]*\" type=\"checkbox\" name=\"([^\"]+)\" checked=\"checked\""))
				form[m.Groups[1].Value] = "on";
			// changedFields is read as name, value pairs applied after the scraped fields, so they
			// win. A null value removes the field, which is how a checkbox is unchecked. An odd
			// count runs past the array on the last pair.
			for (int i = 0; i < changedFields.Length; i += 2)
			{
				if (changedFields[i + 1] == null)
					form.Remove(changedFields[i]);
				else
					form[changedFields[i]] = changedFields[i + 1];
			}
			// ASP.NET reads these two fields to learn which control raised the postback and with
			// what argument.
			form["__EVENTTARGET"] = target;
			form["__EVENTARGUMENT"] = argument;
			using (WebClient client = new WebClient())
				return new Page(m_BaseUrl, Encoding.UTF8.GetString(client.UploadValues(m_BaseUrl + "Default.aspx", form)));
		}
		// The image map's areas: title, rectangle and postback argument (null without postback).
		public List<Tuple<string, Rectangle, string>> Areas
		{
			get
			{
				var areas = new List<Tuple<string, Rectangle, string>>();
				// The coords are left, top, right, bottom, hence Rectangle.FromLTRB. Group 6 keeps
				// the rest of the tag for the href check.
				foreach (Match m in Regex.Matches(Html, "<area shape=\"rect\" coords=\"(\\d+),(\\d+),(\\d+),(\\d+)\" title=\"([^\"]*)\"([^>]*)>"))
				{
					int x = int.Parse(m.Groups[1].Value), y = int.Parse(m.Groups[2].Value);
					// The href quotes its arguments as &#39; entities and the second one is
					// captured; an area without such an href yields null.
					Match postBack = Regex.Match(m.Groups[6].Value, "href=\"javascript:__doPostBack\\(&#39;[^&]*&#39;,&#39;([^&]*)&#39;\\)\"");
					areas.Add(Tuple.Create(m.Groups[5].Value, Rectangle.FromLTRB(x, y, int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value)),
						postBack.Success ? postBack.Groups[1].Value : null));
				}
				return areas;
			}
		}
		public string[] Titles
		{
			// Sorted, so tests can compare against a fixed array whatever the map's order.
			get { return Areas.Select(a => a.Item1).OrderBy(t => t).ToArray(); }
		}
		public Bitmap Image(out string contentType)
		{
			// The src is taken without its leading slash and appended to the base URL. The map
			// named by usemap must also be in the page.
			Match img = Regex.Match(Html, "<img id=\"ClassHierarchy1_NDrawingView1\" src=\"/([^\"]+)\" width=\"(\\d+)\" height=\"(\\d+)\"[^>]*usemap=\"#([^\"]+)\"");
			Assert.True(img.Success, "no image with a map");
			Assert.Contains("<map name=\"" + img.Groups[4].Value + "\"", Html);
			using (WebClient client = new WebClient())
			{
				byte[] png = client.DownloadData(m_BaseUrl + WebUtility.HtmlDecode(img.Groups[1].Value));
				contentType = client.ResponseHeaders[HttpResponseHeader.ContentType];
				Bitmap bitmap = new Bitmap(new MemoryStream(png));
				// The decoded PNG must be exactly the size the img tag declares.
				Assert.Equal(new Size(int.Parse(img.Groups[2].Value), int.Parse(img.Groups[3].Value)), bitmap.Size);
				return bitmap;
			}
		}
		public Bitmap Image()
		{
			string contentType;
			return Image(out contentType);
		}
	}

	public class ClassHierarchyPageTests : IClassFixture<SiteFixture>
	{
		const string View = "ClassHierarchy1$NDrawingView1";
		const string RootTypes = "ClassHierarchy1$RootTypesDropDownList";
		const string LeftToRight = "ClassHierarchy1$ShowAsLeftToRightTreeCheckBox";
		const string Complete = "ClassHierarchy1$ShowCompleteHierarchyCheckBox";
		readonly string m_BaseUrl;

		public ClassHierarchyPageTests(SiteFixture site)
		{
			m_BaseUrl = site.BaseUrl;
		}

		/// <summary>
		/// Samples the pixel 3 in from the area's top-left corner and compares it with
		/// Color.LightBlue exactly.
		/// </summary>
		static bool IsLightBlue(Bitmap bitmap, Rectangle area)
		{
			return bitmap.GetPixel(area.X + 3, area.Y + 3).ToArgb() == Color.LightBlue.ToArgb();
		}

		[Fact]
		public void GetShowsTheControlsAndTheNDiagramElementHierarchyAsAnImageWithAMap()
		{
			Page page = Page.Get(m_BaseUrl);

			Assert.Contains("<option selected=\"selected\" value=\"NDiagramElement hierarchy\">", page.Html);
			Assert.Contains("<option selected=\"selected\" value=\"Nevron.Diagram.NDiagramElement\">", page.Html);
			Assert.Contains("type=\"checkbox\" name=\"" + LeftToRight + "\"", page.Html);
			Assert.Contains("type=\"checkbox\" name=\"" + Complete + "\"", page.Html);
			// a light-blue box per sub-hierarchy, each posting back
			Assert.Contains("Follow NModel hierarchy", page.Titles);
			Assert.Contains("Follow NDocument hierarchy", page.Titles);
			string contentType;
			using (Bitmap image = page.Image(out contentType))
			{
				Assert.Equal("image/png", contentType);
				Assert.All(page.Areas, a => Assert.NotNull(a.Item3));
				Assert.All(page.Areas, a => Assert.True(IsLightBlue(image, a.Item2), a.Item1));
				// top to bottom: the sub-hierarchy boxes are on one row
				Assert.Single(page.Areas.Select(a => a.Item2.Y).Distinct());
			}
		}

		[Fact]
		public void ChoosingAnotherRootTypeRedrawsTheHierarchyUnderIt()
		{
			// Posts the dropdown as its own event target with its value changed to NShape, as a
			// selection that posts back would.
			Page page = Page.Get(m_BaseUrl).PostBack(RootTypes, "", RootTypes, "Nevron.Diagram.NShape");

			// NShape's classes with the box leading back to the hierarchy NShape belongs to
			Assert.Equal(new[] { "Follow NAggregateModel hierarchy" }, page.Titles);
			using (Bitmap image = page.Image())
				Assert.True(IsLightBlue(image, page.Areas[0].Item2));
		}

		[Fact]
		public void ClickingAHierarchyBoxRedrawsFromThatClass()
		{
			Page page = Page.Get(m_BaseUrl);
			var model = page.Areas.Single(a => a.Item1 == "Follow NModel hierarchy");

			// Sends the area's captured postback argument with the drawing view as the target.
			page = page.PostBack(View, model.Item3);

			Assert.Equal(new[] { "Follow NAggregateModel hierarchy", "Follow NDiagramElement hierarchy", "Follow NPrimitiveModel hierarchy" }, page.Titles);
			// and back up through the base hierarchy box, the document kept across the postbacks
			page = page.PostBack(View, page.Areas.Single(a => a.Item1 == "Follow NDiagramElement hierarchy").Item3);
			Assert.Contains("Follow NModel hierarchy", page.Titles);
		}

		[Fact]
		public void ShowAsLeftToRightTreeLaysTheTreeOutLeftToRight()
		{
			Page page = Page.Get(m_BaseUrl);
			Size topToBottom = page.Image().Size;

			// The checkbox is both the event target and set to "on" among the fields.
			page = page.PostBack(LeftToRight, "", LeftToRight, "on");

			Assert.Contains("name=\"" + LeftToRight + "\" checked=\"checked\"", page.Html);
			// the sub-hierarchy boxes are now in one column, right of the rest
			Assert.Single(page.Areas.Select(a => a.Item2.X).Distinct());
			Size leftToRight = page.Image().Size;
			Assert.True(leftToRight.Width < topToBottom.Width && leftToRight.Height > topToBottom.Height, leftToRight + " " + topToBottom);
		}

		[Fact]
		public void TheCheckBoxesPostbacksRedrawThePicture()
		{
			Page page = Page.Get(m_BaseUrl);
			Size broken = page.Image().Size;

			// the complete hierarchy draws every class: no sub-hierarchy boxes remain
			page = page.PostBack(Complete, "", Complete, "on");
			Assert.Empty(page.Areas);
			Size complete = page.Image().Size;
			Assert.True(complete.Width > broken.Width, complete + " " + broken);

			// A null value drops the checkbox field, so it posts unchecked and the page returns to
			// the broken-up hierarchy at its first size.
			page = page.PostBack(Complete, "", Complete, null);
			Assert.Contains("Follow NModel hierarchy", page.Titles);
			Assert.Equal(broken, page.Image().Size);
		}
	}
}
