/*
 * Holds one attachment record: a file path, a content identifier that markup refers to as cid:, an
 * optional display name and an optional caller-owned Tag object. Every value is a plain read-write
 * property with no checks, so any of them may be null.
 */
using PELMEDEX.Windows.Forms.Html.Interfaces;

namespace PELMEDEX.Windows.Forms.Html
{
	/// <summary>
	/// Represents an item in the outgoing message's Attachments collection.
	/// </summary>
	public class ContentAttachment : IContentAttachment
	{
		public ContentAttachment(string attachmentPath, string contentId)
			: this(attachmentPath, contentId, null)
		{
		}

		public ContentAttachment(string attachmentPath, string contentId, string name)
		{
			_AttachmentPath = attachmentPath;
			_ContentID = contentId;
			_Name = name;
		}

		/// <summary>
		/// A literal null third argument binds to the string-name overload, because string is more
		/// specific than object. This overload leaves Name null.
		/// </summary>
		public ContentAttachment(string attachmentPath, string contentId, object tag)
		{
			_AttachmentPath = attachmentPath;
			_ContentID = contentId;
			_Tag = tag;
		}

		/// <summary>
		/// Sets Name through the chained constructor, then sets Tag here.
		/// </summary>
		public ContentAttachment(string attachmentPath, string contentId, string name, object tag)
			:this(attachmentPath, contentId, name)
		{
			_Tag = tag;
		}

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		public string AttachmentPath
		{
			get { return _AttachmentPath; }
			set { _AttachmentPath = value; }
		}

		public string ContentID
		{
			get { return _ContentID; }
			set { _ContentID = value; }
		}

		public object Tag
		{
			get { return _Tag; }
			set { _Tag = value; }
		}

		private string _Name;
		private string _AttachmentPath;
		private string _ContentID;
		private object _Tag;
	}
}
