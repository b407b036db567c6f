/*
 * Event data holding a list of file name strings, taken as a List<string> or copied out of a
 * StringCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace PELMEDEX.Windows.Forms.Html
{
    public class HtmlEditorFileDragDropEventArgs : EventArgs
    {
        private readonly List<string> _fileList;

        public HtmlEditorFileDragDropEventArgs(List<string> fileList)
        {
            // Keeps the caller's list itself, so later changes by either side show through
            // FileList.
            _fileList = fileList;
        }

        public HtmlEditorFileDragDropEventArgs (StringCollection fileList)
        {
            _fileList = new List<string>();

            foreach (string filename in fileList)
            {
                _fileList.Add(filename);
            }
        }
        
        public List<string> FileList
        {
            get { return _fileList; }
        }
    }
}
