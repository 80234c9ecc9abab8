/*
 * Tests the language package. One test checks that packing stores each file of a temporary
 * languages folder as its own part. The other mails the package to a local fake SMTP server and
 * unpacks the attachment from the lines it received.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using LanguageEditor.Configuration;
using LanguageEditor.LangPacking;
using Xunit;

namespace LanguageEditor.Tests
{
	public class LangPackingTests
	{
		private readonly string path = LanguageFolder.Create();
		private readonly string package = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");

		/// <summary>
		/// ApplicationSettings.Default is shared, so each test instance points the languages path
		/// at its own new folder before packing.
		/// </summary>
		public LangPackingTests()
		{
			ApplicationSettings.Default.LanguagesPath = path;
		}

		private static Dictionary<string, string> ReadParts(Stream zip)
		{
			using (Package opened = Package.Open(zip, FileMode.Open, FileAccess.Read))
			{
				// Opens the zip as a package and maps each part's URI to its whole text.
				return opened.GetParts().ToDictionary(part => part.Uri.ToString(), part => new StreamReader(part.GetStream()).ReadToEnd());
			}
		}

		[Fact]
		public void PackToStoresEachLanguageFileUnderLanguagesCultureFile()
		{
			Assert.True(LangPacker.PackTo(package));

			Dictionary<string, string> parts = ReadParts(File.OpenRead(package));
			// LanguageFolder writes two cultures with two files each, so exactly four parts are
			// expected.
			Assert.Equal(new[] { "/Languages/de-DE/Help.xml", "/Languages/de-DE/Menu.xml", "/Languages/en-US/Help.xml", "/Languages/en-US/Menu.xml" },
				parts.Keys.OrderBy(k => k));
			Assert.Equal(File.ReadAllText(Path.Combine(path, "de-DE", "Menu.xml")), parts["/Languages/de-DE/Menu.xml"]);
		}

		/// <summary>
		/// The test's App.config points the mail settings at 127.0.0.1:2526, where this test
		/// answers as an SMTP server.
		/// </summary>
		[Fact]
		public async Task SendMailsThePackageToTheDeveloper()
		{
			ApplicationSettings.Default.DeveloperMailAddress = "translations@localhost";
			LangPacker.PackTo(package);
			// The listener starts before Send, and Receive runs on its own task, because
			// AcceptTcpClient blocks until Send connects.
			var listener = new TcpListener(IPAddress.Loopback, 2526);
			listener.Start();
			Task<List<string>> received = Task.Run(() => Receive(listener));

			// Send disposes the message together with its attachment, so the package file can be
			// deleted before the received mail is checked.
			LangMailSender.Send(package);
			File.Delete(package);

			List<string> mail = await received;
			listener.Stop();
			Assert.Contains("RCPT TO:<translations@localhost>", mail);
			int attachment = mail.FindIndex(line => line.StartsWith("content-disposition: attachment", StringComparison.OrdinalIgnoreCase));
			// The attachment's base64 lines start two lines after its content-disposition header
			// and end at the next empty line; decoded, they are the zip itself.
			string base64 = string.Concat(mail.Skip(attachment + 2).TakeWhile(line => line != ""));
			Dictionary<string, string> parts = ReadParts(new MemoryStream(Convert.FromBase64String(base64)));
			Assert.Contains("/Languages/en-US/Menu.xml", parts.Keys);
		}

		/// <summary>
		/// Acts as a minimal SMTP server for one connection. It greets with 220, answers 250 to
		/// EHLO, HELO, MAIL and RCPT, answers 354 to DATA and then collects message lines up to the
		/// lone dot, and answers 221 to QUIT. It returns every command line and message line it
		/// received.
		/// </summary>
		private static List<string> Receive(TcpListener listener)
		{
			var lines = new List<string>();
			using (TcpClient client = listener.AcceptTcpClient())
			using (var reader = new StreamReader(client.GetStream()))
			using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
			{
				writer.WriteLine("220 localhost");
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					lines.Add(line);
					// Lines other than these commands get no reply.
					if (Regex.IsMatch(line, "^(EHLO|HELO|MAIL|RCPT)"))
					{
						writer.WriteLine("250 OK");
					}
					else if (line == "DATA")
					{
						writer.WriteLine("354 Go on");
						while ((line = reader.ReadLine()) != ".")
						{
							lines.Add(line);
						}
						writer.WriteLine("250 OK");
					}
					else if (line == "QUIT")
					{
						writer.WriteLine("221 Bye");
						break;
					}
				}
			}
			return lines;
		}
	}
}
