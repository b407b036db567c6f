using PELMEDEX.IO;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using HtmlAgilityPack;
using System.Drawing;


namespace PELMEDEX.Windows.Forms.Html
{
	/// <summary>
	/// Class that will convert a Html doc of base64 images to a doc containing attachments
	/// </summary>
	public class Base64ImageConverter
	{
		private readonly Regex _base64Regex;

		/// <summary>
		/// Constructor
		/// </summary>
		public Base64ImageConverter()
		{
			// Group 2 is the part after "/" in the MIME type, which becomes the file extension.
			// Group 4 is the base64 payload.
			_base64Regex = new Regex("data:(.)+/(.+);(\\s)*base64,(.+)");
		}

		/// <summary>
		/// Converts the html given in a string retuning another string that contains file references rather than base64.
		/// </summary>
		/// <param name="html">html that contains base64 images</param>
		/// <returns>html that contains file system image links</returns>
		public string ConvertHtml(string html)
		{

			var htmlDoc = new HtmlDocument();
			htmlDoc.LoadHtml(html);

			//Don't do any conversion if we don't have to.
			if (!HasBase64Images(htmlDoc))
				return html;

			// The document is reserialized only when at least one image matched. Otherwise the
			// input string is returned unchanged.
			return ConvertBase64ImagesToAttachments(htmlDoc);
		}

		private bool HasBase64Images(HtmlDocument doc)
		{
			var imgNodes = doc.DocumentNode.SelectNodes("//img");
			if (imgNodes == null)
				return false;
			foreach (var node in imgNodes)
			{
				var src = node.GetAttributeValue("src", String.Empty);
				if (_base64Regex.Match(src).Success)
					return true;
			}
			return false;
		}

		private string ConvertBase64ImagesToAttachments(HtmlDocument doc)
		{
			var imgNodes = doc.DocumentNode.SelectNodes("//img");
			// No null check is needed here, because HasBase64Images already found at least one img
			// node in this same document.
			foreach (var node in imgNodes)
			{
				var src = node.GetAttributeValue("src", String.Empty);
				var match = _base64Regex.Match(src);
				if (match.Success)
				{
					TraceTopics.HtmlHelpersTopic.note("Converting base64 image: {}", src);
					var path = CreateImageFile(match.Groups[4].Value, match.Groups[2].Value);
					// A failed image keeps its original data URI, so the other images are still
					// converted.
					if (String.IsNullOrEmpty(path))
					{
						TraceTopics.HtmlHelpersTopic.warning("Failed to convert file not modifying value");
						continue;
					}
					node.SetAttributeValue("src", path);
				}
			}
			return doc.DocumentNode.OuterHtml;
		}

		private string CreateImageFile(string base64String, string extension)
		{
			// The extension becomes part of the file name, so it may not contain path or other file name characters.
			if (String.IsNullOrEmpty(extension) || extension.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				TraceTopics.HtmlHelpersTopic.warning("Embedded image has an unusable file extension.");
				return null;
			}

			// Create the temp file that will hold our data.
			string path;
			if (!PathUtilities.TryGetSafeTempFileName(out path))
			{
				TraceTopics.HtmlHelpersTopic.warning("Failed to get a safe temp path for an embedded image.");
				return null;
			}
			// The extension is appended after the temp name is obtained, so a unique path is
			// needed again.
			path = PathUtilities.GetUniquePath(path + "." + extension);

			try
			{
				// The image is decoded and saved again rather than written raw. Image.Save picks
				// the format from the path; with no encoder given, it may store PNG whatever the
				// extension says.
				using (var ms = new MemoryStream(Convert.FromBase64String(base64String)))
				using (Image image = Image.FromStream(ms))
					image.Save(path);
			}
			catch (Exception ex)
			{
				TraceTopics.HtmlHelpersTopic.exception(ex);
				// On failure an empty string is returned, and the caller checks for it with
				// IsNullOrEmpty.
				path = String.Empty;
			}
			return path;
		}
		  
	}
}
