using System;
using System.Net.Mail;
using System.Windows.Forms;
using LanguageEditor.Configuration;

namespace LanguageEditor.LangPacking
{
	/// <summary>
	/// Mails a language package to the developer. SmtpClient takes host, port and sender from the
	/// system.net/mailSettings/smtp section of the program's config.
	/// </summary>
	public static class LangMailSender
	{
		public static void Send(string packagePath)
		{
			try
			{
				using (var message = new MailMessage())
				using (var client = new SmtpClient())
				{
					message.To.Add(ApplicationSettings.Default.DeveloperMailAddress);
					message.Subject = "Translated language files";
					message.Body = "The language files are attached.";
					message.Attachments.Add(new Attachment(packagePath));
					client.Send(message);
				}
			}
			catch (SmtpException e)
			{
				MessageBox.Show(string.Format("The language files could not be sent.\n\n{0}", e.GetBaseException().Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
