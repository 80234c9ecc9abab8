/*
 * Packs every file found under the configured languages folder into a single package archive.
 * PackTo creates the package, walks each top-level culture folder recursively, and copies each
 * file into a compressed part. The part's path is built from the file's parent folder, that
 * folder's parent, and the file's name.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Windows.Forms;
using LanguageEditor.Configuration;

namespace LanguageEditor.LangPacking
{
	public static class LangPacker
	{
		public static bool PackTo(string packagePath)
		{
			bool success = false;
			// FileMode.Create replaces any existing package. The using block closes the package
			// even when packing reports failure.
			using (Package package = Package.Open(packagePath, FileMode.Create))
			{
				success = PackAllLanguageFiles(package);
			}
			return success;
		}

		private static bool PackAllLanguageFiles(Package package)
		{
			string languagesPath = ApplicationSettings.Default.LanguagesPath;
			if (!Directory.Exists(languagesPath))
			{
				// The package file has already been created at this point, so failure leaves an
				// empty archive behind.
				MessageBox.Show("No language folder has been found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			foreach (string languageDirectory in Directory.GetDirectories(languagesPath, "*", SearchOption.TopDirectoryOnly))
			{
				if (IsExcludedDirectory(languageDirectory))
				{
					continue;
				}
				PackSingleDirectory(languageDirectory, package);
			}
			return true;
		}

		private static void PackSingleDirectory(string directoryPath, Package package)
		{
			// AllDirectories also picks up files in nested subfolders of each culture folder.
			foreach (string file in Directory.GetFiles(directoryPath, "*", SearchOption.AllDirectories))
			{
				PackSingleLangFile(file, package);
			}
		}

		/// <summary>
		/// Pack a single file into the package
		/// </summary>
		/// <param name="filePath">e.g. ../Resources/Languages/de-DE/MyFile.xml</param>
		/// <param name="package">Target package for the file</param>
		private static void PackSingleLangFile(string filePath, Package package)
		{
			// For ../Resources/Languages/de-DE/MyFile.xml this gives the part
			// /Languages/de-DE/MyFile.xml.
			Uri partUri = PackUriHelper.CreatePartUri(new Uri(GetInPackagePath(filePath), UriKind.Relative));
			// Every file is stored as text/xml with maximum compression, whatever its extension.
			PackagePart part = package.CreatePart(partUri, "text/xml", CompressionOption.Maximum);
			using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
			{
				CopyStream(fileStream, part.GetStream());
			}
		}

		private static string GetInPackagePath(string filePath)
		{
			// Only the two folder names directly above the file are kept. A file at
			// Languages/de-DE/sub/F.xml therefore maps to de-DE/sub/F.xml.
			string culturePath = Path.GetDirectoryName(filePath);
			return Path.Combine(
				Path.GetFileName(Path.GetDirectoryName(culturePath)),
				Path.GetFileName(culturePath),
				Path.GetFileName(filePath)
			);
		}

		private static void CopyStream(Stream source, Stream target)
		{
			const int bufferSize = 4096;
			byte[] buffer = new byte[bufferSize];
			int bytesRead = 0;
			// The loop copies in 4096-byte chunks until Read returns zero at the end of the
			// source.
			while ((bytesRead = source.Read(buffer, 0, bufferSize)) > 0)
			{
				target.Write(buffer, 0, bytesRead);
			}
		}

		private static bool IsExcludedDirectory(string directoryPath)
		{
			return false;
		}
	}
}
