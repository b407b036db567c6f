/*
 * Carries an HTML string, its list of content attachments and an images flag through an event.
 * Handlers can replace any of them through the setters.
 */
using System;
using System.Collections.Generic;
using PELMEDEX.Windows.Forms.Html.Interfaces;

namespace PELMEDEX.Windows.Forms.Html
{
    public class ProcessDocumentEventArgs : EventArgs
    {
        private bool _HasImages;
        private string _Html;
        private List<IContentAttachment> _ContentAttachments;

        /// <summary>
        /// The two-argument constructor leaves HasImages false.
        /// </summary>
        public ProcessDocumentEventArgs(string html, List<IContentAttachment> contentAttachments, bool hasImages)
            : this(html, contentAttachments)
        {
            _HasImages = hasImages;
        }


        public ProcessDocumentEventArgs(string html, List<IContentAttachment> contentAttachments)
        {
            // Null is only rejected when the object is built; the setters do not check, so Html
            // and ContentAttachments can later be set to null.
            Guard.ArgumentNotNull(html, "html");
            Guard.ArgumentNotNull(contentAttachments, "contentAttachments");

            _Html = html;
            // The caller's list itself is stored, so changes made through it are seen by both
            // sides.
            _ContentAttachments = contentAttachments;
        }

        public bool HasImages
        {
            get { return _HasImages; }
            set { _HasImages = value; }
        }

        public string Html
        {
            get { return _Html; }
            set { _Html = value; }
        }

        public List<IContentAttachment> ContentAttachments
        {
            get { return _ContentAttachments; }
            set { _ContentAttachments = value; }
        }
    }
}
