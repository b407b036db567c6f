using System;
using System.Collections.Generic;
using mshtml;

namespace PELMEDEX.Windows.Forms.Html
{
	/// <summary>
	/// Parses an HTML body and returns the identifiers referenced by image src and link href
	/// attributes.
	/// </summary>
	public static class EmailAttachmentProcessor
	{
		public static List<string> GetContentIdsFromBody(string htmlBody, bool disableScripts)
		{
			var contentIds = new List<string>();
			try
			{
				IHTMLDocument2 document2 = new HTMLDocumentClass();
				if (disableScripts)
				{
					// With design mode on, scripts in the written body do not run while it is
					// parsed.
					document2.designMode = "On";
				}
				document2.write(new object[] { htmlBody });
				document2.close();
				// Converts references to cid form before the attributes are read, so the fixed
				// prefix strip below sees the cid form.
				DocumentContentProcessing.ConvertMhtmlToCid(document2);

				var imageCollection = document2.images;
				GetContentIdsFromBodyImpl("src", contentIds, imageCollection);

				var linksCollection = document2.links;
				GetContentIdsFromBodyImpl("href", contentIds, linksCollection);
			}
			catch (Exception e)
			{
				TraceTopics.HtmlDocProcessingTopic.exception(e);
			}
			return contentIds;
		}

		static void GetContentIdsFromBodyImpl(string tag, List<string> contentIds, IHTMLElementCollection elementCollection)
		{
			if (elementCollection != null && elementCollection.length > 0)
			{
				foreach (IHTMLElement htmlElement in elementCollection)
				{
					string value = htmlElement.getAttribute(tag, 0) as string;
					if (!string.IsNullOrEmpty(value) && value.StartsWith("cid:", StringComparison.OrdinalIgnoreCase))
					{
						contentIds.Add(GetContentIdentifierString(value));
					}
				}
			}
		}

		/// <summary>
		/// Drops the first four characters without checking them; callers pass only values that
		/// start with the cid prefix.
		/// </summary>
		static string GetContentIdentifierString( string imageSrcAttributeValue )// Removes the "CID:" string from the beginning of the HTML srcATTRIBUTE (CID = Content identifier)
		{
			return imageSrcAttributeValue.Substring(4);
		}
	}
}
