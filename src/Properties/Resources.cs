/*
 * Gives the program's bitmaps by name from the embedded Resources resource set.
 */
using System.Drawing;
using System.Resources;

namespace LanguageEditor.Properties
{
	/// <summary>
	/// The strongly typed access to Resources.resx.
	/// </summary>
	internal class Resources
	{
		/// <summary>
		/// The base name must match the embedded resource's name, or GetObject throws
		/// MissingManifestResourceException.
		/// </summary>
		private static ResourceManager resourceManager = new ResourceManager("LanguageEditor.Properties.Resources", typeof(Resources).Assembly);

		internal static Bitmap ModifiedIcon
		{
			get { return (Bitmap)resourceManager.GetObject("ModifiedIcon"); }
		}

		internal static Bitmap ModifiedIconDifferent
		{
			get { return (Bitmap)resourceManager.GetObject("ModifiedIconDifferent"); }
		}

		internal static Bitmap RemoveFilter
		{
			get { return (Bitmap)resourceManager.GetObject("RemoveFilter"); }
		}
	}
}
