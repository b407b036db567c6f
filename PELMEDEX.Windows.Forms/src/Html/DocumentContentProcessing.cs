using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using PELMEDEX.Windows.Forms.Html.Interfaces;

namespace PELMEDEX.Windows.Forms.Html
{
	/// <summary>
	/// Converts image and link references in HTML markup between
	/// content identifiers and local file paths.
	/// </summary>
	class DocumentContentProcessing
	{
		public static bool HasImages(HtmlDocument htmlDocument)
		{
			bool hasImages;

			// Links count as well, so a document with only anchors also reports true; a null
			// document gives false.
			if(htmlDocument != null && (htmlDocument.Images.Count > 0 || htmlDocument.Links.Count > 0))
				hasImages = true;
			else
				hasImages = false;

			return hasImages;
		}

		/// <summary>
		/// Returns an empty string when parsing or conversion fails, so the caller cannot tell a
		/// failure from an empty result.
		/// </summary>
		static public string ConvertMhtmlToCid(string html)
		{
			string convertedMarkup = string.Empty;
			try
			{
				mshtml.IHTMLDocument2 htmlDocument = new mshtml.HTMLDocumentClass();

				// Design mode is set before write so that scripts in the markup do not run while
				// it is parsed.
				htmlDocument.designMode = "On";

				htmlDocument.write(html);
				htmlDocument.close();

				ConvertMhtmlToCid(htmlDocument);
				// Serialises from the html element, so anything outside it, such as a doctype, is
				// dropped.
				convertedMarkup = new XmlSanitizingStringReader(htmlDocument.body.parentElement.outerHTML).ReadToEnd();
			}
			catch(Exception ex)
			{
				TraceTopics.HtmlDocProcessingTopic.exception(ex);
			}
			return convertedMarkup;
		}

		/// <summary>
		/// Rewrites an image source that starts with "mhtml:" and contains "cid:" to the part from
		/// "cid:" onwards; other sources are left as they are.
		/// </summary>
		static public void ConvertMhtmlToCid(mshtml.IHTMLDocument2 htmlDocument)
		{
			try
			{
				mshtml.IHTMLElementCollection imgCollection = htmlDocument.images;

				if(imgCollection != null && imgCollection.length > 0)
				{
					foreach(mshtml.IHTMLElement imgElement in imgCollection)
					{
						string imgSrc = imgElement.getAttribute("src", 0) as string;
						if(!string.IsNullOrEmpty(imgSrc))
						{
							TraceTopics.HtmlDocProcessingTopic.note("Image Source Path:'{}'", imgSrc);
							//MHTML 
							// <img border="0" width="244" height="75" name="Picture 1" src="mhtml:file://C:\MHTML-Test\MHTML-Test.mht!http://localhost/MHTML-Test/10/Picture%201.jpg"/> 
							//SO: 
							//        mhtmlPrefix = "mhtml:"
							//        contentIdentifier = "cid:"
							if(imgSrc.StartsWith(MHTML_IDENTIFIER_PREFIX, StringComparison.OrdinalIgnoreCase) 
								&& imgSrc.Contains(CONTENT_IDENTIFIER_PREFIX))
							{
								string newSource = GetContentIdentifierString(imgSrc);
								
								imgElement.setAttribute("src", newSource, 0);
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				TraceTopics.HtmlDocProcessingTopic.exception(ex);
			}
		}

		/// <summary>
		/// The caller must ensure the prefix is present; with no match IndexOf returns -1 and
		/// Substring throws.
		/// </summary>
		static private string GetContentIdentifierString(string imageSrcAttributeValue)
		{
			int index = imageSrcAttributeValue.IndexOf(CONTENT_IDENTIFIER_PREFIX, 0, StringComparison.OrdinalIgnoreCase);

			return imageSrcAttributeValue.Substring(index);
		}

		[Obsolete("Use the overload that explicitly allows or disallows scripts.")]
		public List<IContentAttachment> ConvertHtmlMarkupAndGetContent (string html,
			List<IContentAttachment> imageContent, 
			Direction direction, 
			out string convertedHtmlMarkup)
		{
			return ConvertHtmlMarkupAndGetContent(html, imageContent, direction, false, out convertedHtmlMarkup);
		}

		/// <summary>
		/// Returns only the attachments that were referenced in SrcToCid mode; CidToSrc always
		/// returns an empty list and only rewrites the markup.
		/// </summary>
		public List<IContentAttachment> ConvertHtmlMarkupAndGetContent (string html,
			List<IContentAttachment> imageContent, 
			Direction direction,
			bool disableScripts,
			out string convertedHtmlMarkup)
		{
			convertedHtmlMarkup = string.Empty;

			try
			{
				List<IContentAttachment> _content = new List<IContentAttachment>();

				mshtml.IHTMLDocument2 htmlDocument = new mshtml.HTMLDocumentClass();

				// Design mode is set before write so that scripts in the markup do not run while
				// it is parsed.
				if (disableScripts)
					htmlDocument.designMode = "On";

				htmlDocument.write(html);
				htmlDocument.close();

				if(direction == Direction.SrcToCid)
				{
					// With an empty list nothing is rewritten in SrcToCid mode, so links to
					// unknown local files do not gain new attachments either.
					if(imageContent.Count > 0)
					{
						_content = ConvertSrcToCid(htmlDocument, imageContent, false);
					}
				}
				else
				{
					// Throws ArgumentNullException here if imageContent is null; the catch below
					// turns that into an empty result.
					ConvertCidToSrc(htmlDocument, imageContent);
				}

				convertedHtmlMarkup = new XmlSanitizingStringReader((htmlDocument.body.parentElement.outerHTML)).ReadToEnd();

				return _content;
			}
			catch(Exception ex)
			{
				TraceTopics.HtmlDocProcessingTopic.exception(ex);
				return new List<IContentAttachment>();
			}
		}

		static public HtmlElementCollection GetImgElementCollection(HtmlDocument htmlDocument)
		{
			return htmlDocument.Images;
		}

		static public HtmlElementCollection GetAnchorElementCollection(HtmlDocument htmlDocument)
		{
			return htmlDocument.Links;
		}

		/// <summary>
		/// Rewrites src on images, then href on links, from "cid:x" to the local path of the
		/// attachment whose ContentID is x, ignoring case.
		/// </summary>
		static public void ConvertCidToSrc(mshtml.IHTMLDocument2 htmlDocument,
			List<IContentAttachment> contentAttachments)
		{
			using(TraceTopics.HtmlDocProcessingTopic.scope("ConvertCidToSrc()"))
			{
				
				Guard.ArgumentNotNull(htmlDocument, "htmlDocument");
				Guard.ArgumentNotNull(contentAttachments, "contentAttachments");

				
				//Images first
				try
				{
					mshtml.IHTMLElementCollection imgElementCollection = htmlDocument.images;
					ConvertCidToSrcImpl("src", contentAttachments, imgElementCollection);
					
				
					//and then hrefs.
					mshtml.IHTMLElementCollection anchorElementCollection = htmlDocument.links;
					ConvertCidToSrcImpl("href", contentAttachments, anchorElementCollection);
				}
				catch(Exception ex)
				{

					TraceTopics.HtmlDocProcessingTopic.exception(ex);
					// Logged and rethrown, unlike the markup-level entry points, which swallow
					// errors.
					throw;
				}
			}
		}

		static void ConvertCidToSrcImpl(string tag, List<IContentAttachment> contentAttachments, mshtml.IHTMLElementCollection elementCollection)
		{
			if(elementCollection != null && elementCollection.length > 0)
			{
				foreach(mshtml.IHTMLElement element in elementCollection)
				{
					string elementSource = element.getAttribute(tag, 0) as string;
					TraceTopics.HtmlDocProcessingTopic.note("Element Source Path:'{}'", elementSource);

					if(!string.IsNullOrEmpty(elementSource)
						&& elementSource.StartsWith(CONTENT_IDENTIFIER_PREFIX, StringComparison.OrdinalIgnoreCase))
					{
						// Cuts off the four characters of "cid:"; the prefix check above
						// guarantees they are there.
						string contentID = elementSource.Substring(CONTENT_IDENTIFIER_PREFIX.Length);

						// Find matching content id
						IContentAttachment contentAttachment = contentAttachments.Find(attachment => string.Equals(attachment.ContentID, contentID, StringComparison.OrdinalIgnoreCase));
						if(contentAttachment != null)
						{
							TraceTopics.HtmlDocProcessingTopic.note("Found content attachment, ContentID: '{}', AttachmentPath:'{}', Name:'{}'", contentAttachment.ContentID, contentAttachment.AttachmentPath, contentAttachment.Name);
							if(!string.IsNullOrEmpty(contentAttachment.AttachmentPath))
							{
								// Inner text is read before the attribute changes and written back
								// afterwards, as the comment below requires.
								string elementInnerText = element.innerText;

								// new Uri throws on a relative path; that exception ends the whole
								// conversion through the caller's rethrow.
								element.setAttribute(tag, new System.Uri(contentAttachment.AttachmentPath).LocalPath, 0);

								// for duplicate links in email that have had the src changed to an attachment path, we
								// need to save the inner text of the first link, since it has already been processed
								// and the subsequent link will blow away the inner text on the first one.
								// 
								//************ WARNING: riffraff after this point!! ************
								// This next bit fixes a strange issue in Word and probably other applications. It turns out that
								// there is a parsing bug in Word the forces it to render the line break after an image as weird
								// +1 indent. Why it does this is unclear, but removing, changing, or replacing this next bit of code
								// will cause this weird bug to appear again. Game over.
								// ************ END OF RIFFRAFF ************
								if (!string.IsNullOrEmpty(elementInnerText))
									element.innerText = elementInnerText;

								// A null Name still writes the id attribute.
								element.setAttribute("id", contentAttachment.Name, 0);
							}
						}
					}
				}
			}
		}

		static public void ConvertCidToSrc(HtmlDocument htmlDocument, 
			List<IContentAttachment> contentAttachments)
		{
			using(TraceTopics.HtmlDocProcessingTopic.scope("ConvertCidToSrc()"))
			{
				Guard.ArgumentNotNull(htmlDocument, "htmlDocument");
				Guard.ArgumentNotNull(contentAttachments, "contentAttachments");

				//Images first
				try
				{
					HtmlElementCollection imgElementCollection = GetImgElementCollection(htmlDocument);
					ConvertCidToSrcImpl("src", contentAttachments, imgElementCollection);

					//and then hrefs.
					HtmlElementCollection anchorElementCollection = GetAnchorElementCollection(htmlDocument);
					ConvertCidToSrcImpl("href", contentAttachments, anchorElementCollection);
				}
				catch(Exception ex)
				{

					TraceTopics.HtmlDocProcessingTopic.exception(ex);
					throw;
				}
			}
		}

		static void ConvertCidToSrcImpl(string tag, List<IContentAttachment> contentAttachments, HtmlElementCollection elementCollection)
		{
			if(elementCollection != null && elementCollection.Count > 0)
			{
				foreach(HtmlElement element in elementCollection)
				{
					string elementSource = element.GetAttribute(tag);
					TraceTopics.HtmlDocProcessingTopic.note("Element Source Path:'{}'", elementSource);

					if(!string.IsNullOrEmpty(elementSource) 
						&& elementSource.StartsWith(CONTENT_IDENTIFIER_PREFIX, StringComparison.OrdinalIgnoreCase))
					{
						string contentID = elementSource.Substring(CONTENT_IDENTIFIER_PREFIX.Length);

						// Find matching content id
						IContentAttachment contentAttachment = contentAttachments.Find(attachment => string.Equals(attachment.ContentID, contentID,StringComparison.OrdinalIgnoreCase));
						if(contentAttachment != null)
						{
							TraceTopics.HtmlDocProcessingTopic.note("Found content attachment, ContentID: '{}', AttachmentPath:'{}', Name:'{}'", contentAttachment.ContentID, contentAttachment.AttachmentPath, contentAttachment.Name);

							Uri localFileUri;
							// This overload skips attachments whose path is not an absolute URI
							// instead of throwing.
							if(Uri.TryCreate(contentAttachment.AttachmentPath, UriKind.Absolute, out localFileUri))
							{
								string elementInnerText = element.InnerText;
								element.SetAttribute(tag, localFileUri.LocalPath);

								// for duplicate links in email that have had the src changed to an attachment path, we
								// need to save the inner text of the first link, since it has already been processed
								// and the subsequent link will blow away the inner text on the first one.
								// 
								//************ WARNING: riffraff after this point!! ************
								// This next bit fixes a strange issue in Word and probably other applications. It turns out that
								// there is a parsing bug in Word the forces it to render the line break after an image as weird
								// +1 indent. Why it does this is unclear, but removing, changing, or replacing this next bit of code
								// will cause this weird bug to appear again. Game over.
								// ************ END OF RIFFRAFF ************
								if (!string.IsNullOrEmpty(elementInnerText))
									element.InnerText = elementInnerText;

								element.SetAttribute("id", contentAttachment.Name);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns local file sources into "cid:" references. It returns one entry per rewritten or
		/// unknown element, so duplicates are possible when elements repeat.
		/// </summary>
		static public List<IContentAttachment> ConvertSrcToCid(mshtml.IHTMLDocument2 htmlDocument,
			List<IContentAttachment> imageContent, bool setReplacmentInnerText)
		{
			using(TraceTopics.HtmlDocProcessingTopic.scope("ConvertSrcToCid()"))
			{

				
				Guard.ArgumentNotNull(htmlDocument, "htmlDocument");

				List<IContentAttachment> _content = new List<IContentAttachment>();

				try
				{
					// process images
					mshtml.IHTMLElementCollection imgElementCollection = htmlDocument.images;
					ConvertSrcToCidImpl("src", htmlDocument, imageContent, setReplacmentInnerText, _content, imgElementCollection);

					// process hrefs
					mshtml.IHTMLElementCollection anchorElementCollection = htmlDocument.links;
					ConvertSrcToCidImpl("href", htmlDocument, imageContent, setReplacmentInnerText, _content, anchorElementCollection);
				}
				catch(Exception ex)
				{
					TraceTopics.HtmlDocProcessingTopic.exception(ex);
					throw;
				}
				return _content;
			}
		}

		/// <summary>
		/// A source that fails to parse as an absolute URI is only logged, and the element is
		/// skipped.
		/// </summary>
		static void ConvertSrcToCidImpl(string tag, mshtml.IHTMLDocument2 htmlDocument, List<IContentAttachment> imageContent, bool setReplacmentInnerText,
			List<IContentAttachment> _content, mshtml.IHTMLElementCollection imgElementCollection)
		{
			if(imgElementCollection != null && imgElementCollection.length > 0)
			{
				TraceTopics.HtmlDocProcessingTopic.note("Document has '{}' images.", imgElementCollection.length);

				foreach(mshtml.IHTMLElement element in imgElementCollection)
				{
					string elementSource = element.getAttribute(tag, 0) as string;
					Uri srcUri;
					
					if(!Uri.TryCreate(elementSource, UriKind.Absolute, out srcUri))
					{
						TraceTopics.HTMLEditor.warning("Failed to properly create Uri. Source Uri: {}",elementSource);
					}
					else
					{
						TraceTopics.HtmlDocProcessingTopic.note("Element Source Path:'{}'", elementSource);
						// Only file URIs are converted; http and other schemes are left as they
						// are.
						if(srcUri != null 
							&& srcUri.IsFile
							&& !elementSource.StartsWith(CONTENT_IDENTIFIER_PREFIX, StringComparison.OrdinalIgnoreCase))
						{
							// file path on local computer
							TraceTopics.HtmlDocProcessingTopic.note("Creating content attachment.");
							// Matching compares the stored path with the URI's local path,
							// ignoring case, so AttachmentPath must hold a plain file path rather
							// than a URI.
							IContentAttachment attachment = imageContent.Find(delegate(IContentAttachment attach)
							{
								return string.Equals(attach.AttachmentPath, srcUri.LocalPath, StringComparison.OrdinalIgnoreCase);
							});

							if(attachment != null)
							{
								// Assigns an id only when none is set; this changes the caller's
								// attachment object.
								if(string.IsNullOrEmpty(attachment.ContentID))
								{
									attachment.ContentID = IdGenerator.GenerateContentIdentifier(attachment.Name);
								}
								
								TraceTopics.HtmlDocProcessingTopic.note("ContentID:'{}', AttachmentPath:'{}' Name:'{}'", attachment.ContentID, attachment.AttachmentPath, attachment.Name);
								string elementInnerText = element.innerText;
								element.setAttribute(tag, string.Format("cid:{0}", attachment.ContentID), 0);

								// for duplicate links in email that have had the src changed to an attachment path, we
								// need to save the inner text of the first link, since it has already been processed
								// and the subsequent link will blow away the inner text on the first one.
								// 
								//************ WARNING: riffraff after this point!! ************
								// This next bit fixes a strange issue in Word and probably other applications. It turns out that
								// there is a parsing bug in Word the forces it to render the line break after an image as weird
								// +1 indent. Why it does this is unclear, but removing, changing, or replacing this next bit of code
								// will cause this weird bug to appear again. Game over.
								// ************ END OF RIFFRAFF ************
								if (!string.IsNullOrEmpty(elementInnerText))
									element.innerText = elementInnerText;

								element.setAttribute("id", attachment.Name, 0);

								if(setReplacmentInnerText)
								{
									// With the replacement flag set, the id is also shown as alt
									// text and as a visible "[cid:x]" span after the element.
									element.setAttribute("alt", string.Format("cid:{0}", attachment.ContentID), 0);

									mshtml.IHTMLElement spanElement = htmlDocument.createElement("span");
									spanElement.innerText = string.Format("[cid:{0}]", attachment.ContentID);
									mshtml.IHTMLElement2 element2 = element as mshtml.IHTMLElement2;

									if(element2 != null)
									{
										element2.insertAdjacentElement("afterEnd", spanElement);
									}
								}

								TraceTopics.HtmlDocProcessingTopic.note("Adding content '{}' to list.", attachment.ContentID);
								_content.Add(attachment);
							}
							else
							{
								TraceTopics.HtmlDocProcessingTopic.warning("Could not find {} in current document image list.", elementSource);
								// An unknown local file still gets a new attachment whose path is
								// the raw source URI and whose name is the unescaped file name,
								// but the element itself keeps its original source.
								_content.Add(new ContentAttachment(elementSource, IdGenerator.GenerateContentIdentifier(elementSource), Path.GetFileName(srcUri.GetComponents(UriComponents.Path, UriFormat.SafeUnescaped))));
							}
						}
					}
				}
			}
		}

		static public List<IContentAttachment> ConvertSrcToCid(HtmlDocument htmlDocument, 
			List<IContentAttachment> imageContent, bool setReplacmentInnerText)
		{
			using(TraceTopics.HtmlDocProcessingTopic.scope("ConvertSrcToCid()"))
			{
				Guard.ArgumentNotNull(htmlDocument, "htmlDocument");

				List<IContentAttachment> _content = new List<IContentAttachment>();

				try
				{
					// process images
					HtmlElementCollection imgElementCollection = GetImgElementCollection(htmlDocument);
					ConvertSrcToCidImpl("src", htmlDocument, imageContent, setReplacmentInnerText, _content, imgElementCollection);

					// process hrefs
					HtmlElementCollection anchorElementCollection = GetAnchorElementCollection(htmlDocument);
					ConvertSrcToCidImpl("href", htmlDocument, imageContent, setReplacmentInnerText, _content, anchorElementCollection);
				}
				catch(Exception ex)
				{
					TraceTopics.HtmlDocProcessingTopic.exception(ex);
					throw;
				}
				return _content;
			}
		}

		static void ConvertSrcToCidImpl(string tag, HtmlDocument htmlDocument, 
			List<IContentAttachment> imageContent, bool setReplacmentInnerText, List<IContentAttachment> _content, HtmlElementCollection imgElementCollection)
		{
			if(imgElementCollection != null
				&& imgElementCollection.Count > 0)
			{
				TraceTopics.HtmlDocProcessingTopic.note("Document has '{}' images.", imgElementCollection.Count);

				foreach(HtmlElement element in imgElementCollection)
				{
					string elementSource = element.GetAttribute(tag);
					Uri srcUri;
					// Skips elements without a valid absolute URI; this includes a null attribute
					// value.
					if(!Uri.TryCreate(elementSource, UriKind.Absolute, out srcUri))
					{
						TraceTopics.HTMLEditor.warning("Failed to properly create Uri. Source Uri: {}", elementSource);
						continue;
					}

					TraceTopics.HtmlDocProcessingTopic.note("Element Source Path:'{}'", elementSource);
					if(srcUri != null 
						&& srcUri.IsFile
						&& !elementSource.StartsWith(CONTENT_IDENTIFIER_PREFIX, StringComparison.OrdinalIgnoreCase))
					{
						// file path on local computer
						TraceTopics.HtmlDocProcessingTopic.note("Creating content attachment.");
						IContentAttachment attachment = imageContent.Find(delegate(IContentAttachment attach)
						{
							return string.Equals(attach.AttachmentPath, srcUri.LocalPath, StringComparison.OrdinalIgnoreCase);
						});

						if(attachment != null)
						{
							if(string.IsNullOrEmpty(attachment.ContentID))
							{
								// Mutates the shared attachment, so later matches reuse the same
								// id.
								attachment.ContentID = IdGenerator.GenerateContentIdentifier(attachment.Name);
							}

							TraceTopics.HtmlDocProcessingTopic.note("ContentID:'{}', AttachmentPath:'{}' Name:'{}'", attachment.ContentID, attachment.AttachmentPath, attachment.Name);
							string elementInnerText = element.InnerText;
							element.SetAttribute(tag, string.Format("cid:{0}", attachment.ContentID));

							// for duplicate links in email that have had the src changed to an attachment path, we
							// need to save the inner text of the first link, since it has already been processed
							// and the subsequent link will blow away the inner text on the first one.
							//
							//************ WARNING: riffraff after this point!! ************
							// This next bit fixes a strange issue in Word and probably other applications. It turns out that
							// there is a parsing bug in Word the forces it to render the line break after an image as weird
							// +1 indent. Why it does this is unclear, but removing, changing, or replacing this next bit of code
							// will cause this weird bug to appear again. Game over.
							// ************ END OF RIFFRAFF ************
							if (!string.IsNullOrEmpty(elementInnerText))
								element.InnerText = elementInnerText;

							element.SetAttribute("id", attachment.Name);

							if(setReplacmentInnerText)
							{
								element.SetAttribute("alt", string.Format("cid:{0}", attachment.ContentID));

								HtmlElement spanElement = htmlDocument.CreateElement("span");
								spanElement.InnerText = string.Format("[cid:{0}]", attachment.ContentID);

								// The span is inserted after the element, outside it, so the
								// element's inner text is not affected.
								element.InsertAdjacentElement(HtmlElementInsertionOrientation.AfterEnd, spanElement);
							}

							TraceTopics.HtmlDocProcessingTopic.note("Adding content '{}' to list.", attachment.ContentID);
							_content.Add(attachment);
						}
						else
						{
							TraceTopics.HtmlDocProcessingTopic.warning("Could not find {} in current document image list.", elementSource);
							// As with the MSHTML overload, the element stays unchanged and only
							// the returned list grows.
							_content.Add(new ContentAttachment(elementSource, IdGenerator.GenerateContentIdentifier(elementSource), Path.GetFileName(srcUri.GetComponents(UriComponents.Path, UriFormat.SafeUnescaped))));
						}
					}
				}
			}
		}

		#region Private members

		/// <summary>
		/// Compared ignoring case throughout, except in the Contains check in ConvertMhtmlToCid.
		/// </summary>
		private const string CONTENT_IDENTIFIER_PREFIX = "cid:";
		private const string MHTML_IDENTIFIER_PREFIX = "mhtml:";

		#endregion
		public enum Direction
		{
			CidToSrc,
			SrcToCid
		}
	}
}
