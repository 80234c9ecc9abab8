using System.Configuration;

namespace LanguageEditor.Configuration
{
	/// <summary>
	/// User settings, kept between runs once Program saves them on exit.
	/// </summary>
	public sealed class ApplicationSettings : ApplicationSettingsBase
	{
		private static ApplicationSettings defaultInstance = (ApplicationSettings)Synchronized(new ApplicationSettings());

		public static ApplicationSettings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// Mono's settings provider writes an empty value for every setting that was not assigned
		/// in this run, which would replace the defaults at the next start; so each one is
		/// assigned before saving.
		/// </summary>
		public override void Save()
		{
			foreach (SettingsProperty property in Properties)
			{
				this[property.Name] = this[property.Name];
			}
			base.Save();
		}

		/// <summary>
		/// The folder that holds one subfolder per culture.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("Languages")]
		public string LanguagesPath
		{
			get { return (string)this["LanguagesPath"]; }
			set { this["LanguagesPath"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string SourceLanguage
		{
			get { return (string)this["SourceLanguage"]; }
			set { this["SourceLanguage"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string TargetLanguage
		{
			get { return (string)this["TargetLanguage"]; }
			set { this["TargetLanguage"] = value; }
		}

		/// <summary>
		/// A placeholder until the page of the help is set here.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("https://example.com/languageeditor/help")]
		public string OnlineHelpUrl
		{
			get { return (string)this["OnlineHelpUrl"]; }
			set { this["OnlineHelpUrl"] = value; }
		}

		/// <summary>
		/// The recipient of "Send to developer".
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("developer@localhost")]
		public string DeveloperMailAddress
		{
			get { return (string)this["DeveloperMailAddress"]; }
			set { this["DeveloperMailAddress"] = value; }
		}
	}
}
