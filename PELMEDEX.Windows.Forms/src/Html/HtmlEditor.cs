/*
 * Hosts an MSHTML document inside a Windows Forms user control and turns it into a rich-text HTML
 * editor with a formatting toolbar, a context menu, drag-and-drop and image tracking. The control
 * registers itself as the browser's OLE client site, so MSHTML calls back into its
 * IDocHostUIHandler, IDropTarget, IHTMLChangeSink and ambient-property members for menus, keys,
 * drops, change notices and download flags. SetHtmlInternal loads content by navigating to
 * about:blank, setting design mode and streaming the HTML in through IPersistStreamInit. GetHtml
 * does the reverse: it saves the document into an HGLOBAL stream and decodes it as UTF-8. Each
 * change notice refreshes the tracked image list, raises the one-time text-changed event and
 * restarts a WinForms timer that polls toolbar state until the browser reports Complete.
 * Attachments passed to SetHtmlWithContent are matched against img src and anchor href values, and
 * GetHtmlWithContent hands the resulting HTML and content to a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;

using mshtml;

using PELMEDEX.Interop.Windows;
using PELMEDEX.Net.Mime;
using PELMEDEX.Net.Mime.Html;
using PELMEDEX.Net.Mime.Html.Search;
using PELMEDEX.Threading;
using PELMEDEX.Windows.Forms.Html.ContextMenu;
using PELMEDEX.Windows.Forms.Html.InteropSupport;
using PELMEDEX.Windows.Forms.Html.Interfaces;
using PELMEDEX.Windows.Forms.Html.Properties;
using PELMEDEX.Windows.Forms.Html.Support;
using PELMEDEX.Windows.Forms.SpellCheck.Dictionary;

using Timer = System.Windows.Forms.Timer;

namespace PELMEDEX.Windows.Forms.Html
{
	[ComVisible(true)]
	public partial class HtmlEditor : System.Windows.Forms.UserControl, Interfaces.IDocHostUIHandler, Interfaces.IDropTarget, IHTMLChangeSink, PELMEDEX.Interop.Windows.IOleClientSite
	{
		/// <summary>
		/// The delegate that will be called when we have the HTML text and all the embedded content.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args"></param>
		public delegate void GetDocHtmlWithContentDelegate(object sender, ProcessDocumentEventArgs args);

		#region Private Fields

		/// <summary>
		/// Composite format for the link hover popup: {0} receives the href, cut to at most 20
		/// characters, and {1} the localized click-to-follow text. OnMouseOverEvent fills it using
		/// InstalledUICulture.
		/// </summary>
		private const string DisplayLinkFormatString = @"<DIV id=""linkAlert"" style=""width: auto; height: auto; overflow: auto; word-wrap: break-word;"" ><P>&nbsp{0}...<BR>&nbsp<B>{1}</B></P></DIV>";
		/// <summary>
		/// Checked once in the constructor. Because a readonly field can be assigned only during
		/// construction, the client-site hookup block runs once per instance.
		/// </summary>
		private readonly bool _FirstTimeLoaded = true;
		/// <summary>
		/// Every toolbar command wrapper. UpdateHtmlEditorUI asks each one to refresh its state,
		/// SetIconSize resizes them, and Dispose disposes them and clears the list.
		/// </summary>
		private readonly List<HTMLCommandToolStripButton> _CommandButtons = new List<HTMLCommandToolStripButton>();
        /// <summary>
        /// Source list for the WinForms context menu, which is rebuilt from it on every
        /// ShowContextMenu call. InitializeDefaultContextMenuItems repopulates it after each
        /// document load.
        /// </summary>
        private readonly List<ContextMenuItemBase> _contextMenuItems;
        private readonly System.Windows.Forms.ContextMenu _currentContextMenu;
        /// <summary>
        /// Guards creating, restarting and tearing down _UpdateTimer in StartUpdateTimer and
        /// StopUpdateTimer.
        /// </summary>
        private readonly object _UpdateTimeSyncObj = new object();
        /// <summary>
        /// Serialises the compare-and-replace of _CurrentDocumentImages in ProcessImageChanged.
        /// </summary>
        private readonly object _ImageUpdateSyncObj = new object();
        private readonly DocumentContentProcessing _documentContentProcessing;
        /// <summary>
        /// Attachments supplied by SetHtmlWithContent. CreateContentListImpl looks up cid: sources
        /// here by ContentID and file: sources by AttachmentPath, so existing content identifiers
        /// are reused.
        /// </summary>
        private List<PELMEDEX.Windows.Forms.Html.Interfaces.IContentAttachment> _DocumentEmbeddedContent = new List<IContentAttachment>();
        /// <summary>
        /// The insert and font-reset methods read only entry 0, which the constructor adds;
        /// UpdateHtmlEditorUI and Dispose walk the whole list.
        /// </summary>
        private List<FontPixelToFontSize> _FontSizes = new List<FontPixelToFontSize>();
        /// <summary>
        /// As with _FontSizes, entry 0 supplies the font name that insertions use, so the
        /// constructor must add it before any text is inserted.
        /// </summary>
        private List<FontPickerControl> _FontControls = new List<FontPickerControl>();
        /// <summary>
        /// Last known set of file: and cid: images and links in the document. ProcessImageChanged
        /// compares each fresh scan against it to report additions or removals, and
        /// ResetHtmlContent rebuilds it with generated content identifiers.
        /// </summary>
        private List<PELMEDEX.Windows.Forms.Html.Interfaces.IContentAttachment> _CurrentDocumentImages = new List<PELMEDEX.Windows.Forms.Html.Interfaces.IContentAttachment>();
        private bool _ReloadingHtmlContent;
        private readonly List<CommandMenuItem> _MenuItems = new List<CommandMenuItem>();
        // ReSharper disable NotAccessedField.Local
        private DataObject _currentDataObject;
        // ReSharper restore NotAccessedField.Local
        private IHTMLDocument2 _currentDoc;
        private IHTMLDocument2 _previousDoc;
        /// <summary>
        /// Polls toolbar state after navigation and edits. It is created lazily and disposed once
        /// the browser reports Complete.
        /// </summary>
        private Timer _UpdateTimer;
        private IMarkupContainer2 _CurrentMarkupContainer;
        /// <summary>
        /// Snapshot of the initial font size and font name, taken after the pickers exist so their
        /// current values can be read.
        /// </summary>
        private DefaultComposeSettings _DefaultComposeSettings;
        private bool _AllowActivation = true;
        private uint _EventCookie;
        private SpellCheckLanguagePickerControl _spellCheckLanguagePicker;
        private HTMLForeColorButton _foregroundColorButton;
        private Font _displayLinkFont;


        /// <summary>
        /// Returned to MSHTML as the DLCONTROL ambient property by IDispatch_Invoke_Handler. It
        /// starts with images allowed and ActiveX, Java and client pull blocked. SetHtmlInternal
        /// sets or clears NoScripts from DisableScripts before each load.
        /// </summary>
        private BrowserOptions _BrowserOptions = BrowserOptions.DontRunActiveX | BrowserOptions.Images | BrowserOptions.NoActiveXDownload | BrowserOptions.NoClientPull | BrowserOptions.NoJava;


        /// <summary>
        /// Kept so Dispose can detach its Click handler. A new item is created on each load while
        /// ShowSpellCheckMenuOption is true.
        /// </summary>
        private SpellCheckMenuItem _SpellCheckMenuItem;

		#region Layout Options

		/// <summary>
		/// Read by SetHtmlInternal to choose designMode: true loads documents with designMode Off,
		/// false with designMode On.
		/// </summary>
		private bool _ReadonlyMode;

		private bool _ShowPrintButton;
		/// <summary>
		/// Latched by Notify on the first change that arrives while OnHtmlTextChanged has a
		/// subscriber. It stays true until a caller resets TextHasChanged.
		/// </summary>
		private bool _TextHasChanged;
		private bool _ShowCreateLinkButton;
		private bool _ShowInsertImageButton;
		private bool _ShowOpenFileButton;
		private bool _ShowSpellCheckMenuOption;
		/// <summary>
		/// When true, BrowserOptionsCheck shows lblBlockLabel for documents that contain img
		/// elements while image download is disabled.
		/// </summary>
		private bool _PerformBrowserOptionImageCheck;
		private bool _showHtmlEditorToolbar;
		#endregion

		/// <summary>
		/// The browser's OLE object. It is given this control as its client site so MSHTML can
		/// query the host interfaces and ambient properties, and on dispose it is closed and the
		/// site is removed.
		/// </summary>
		private PELMEDEX.Interop.Windows.IOleObject _activeXInstance;
		/// <summary>
		/// Fetched lazily by EnableImageDisplay and DisableImageDisplay to push DLCONTROL ambient
		/// changes to the browser.
		/// </summary>
		private PELMEDEX.Interop.Windows.IOleControl _activeXControl;

		/// <summary>
		/// Set first in Dispose. It turns repeat Dispose calls into no-ops and stops
		/// SetHtmlInternal and the deferred HandleCreated hookup from touching released COM
		/// objects.
		/// </summary>
		private bool _isDisposed;
		/// <summary>
		/// Read by ApplyJustification to decide whether to justify immediately, in addition to
		/// waiting for the next DocumentCompleted.
		/// </summary>
		private bool _documentCompleted;

		#endregion

		#region Constructors

		/// <summary>
		/// Parameterless constructor for designers and simple hosts; it forwards null to the main
		/// constructor.
		/// </summary>
		public HtmlEditor()
			: this(null)
		{
		}

		/// <summary>
		/// Order matters here. InitializeComponent must run before the toolbar items are wrapped in
		/// command objects, and the font pickers must exist before _DefaultComposeSettings reads
		/// their values. The browser's ActiveX object may not exist yet; in that case the client
		/// site is attached later, from HandleCreated.
		/// </summary>
		public HtmlEditor(Action<string> persistCustomForegroundColors)
		{
			_displayLinkFont = new Font("Tahoma", 12f, FontStyle.Regular);
			// Scripts are disabled by default; SetHtmlInternal turns this into the NoScripts
			// browser flag on every load.
			DisableScripts = true;
			FocusOnDocumentComplete = true;

			InitializeComponent();

			AdditionalContextMenuItems = new List<ContextMenuItemBase>();
			_documentContentProcessing = new DocumentContentProcessing();

			_currentContextMenu = new System.Windows.Forms.ContextMenu();
			CurrentContextMenu.Popup += OnCurrentContextMenuPopup;
			_contextMenuItems = new List<ContextMenuItemBase>();

			// The strings are MSHTML command identifiers such as Bold and JustifyLeft. They are
			// bound to the ToolStripButtons that InitializeComponent created.
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, fontBold, Resources.text_bold, "Bold", false, null));
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, fontItalics, Resources.text_italics, "Italic", false, null));
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, fontUnderline, Resources.text_underlined, "Underline", false, null));
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, justifyLeft, Resources.text_align_left, "JustifyLeft", false, null));
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, justifyCenter, Resources.text_align_center, "JustifyCenter", false, null));
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, justifyRight, Resources.text_align_right, "JustifyRight", false, null));
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, outdent, Resources.text_outdent, "Outdent", false, null));
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, indent, Resources.text_indent, "Indent", false, null));
			_CommandButtons.Add(new HTMLInsertAnchorButton(this, createLink));
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, OrderedList, Resources.numbered_list, "InsertOrderedList", false, null));
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, undorderdList, Resources.unordered_list, "InsertUnorderedList", false, null));
			// Kept in a field as well as in the list so the protected setters can reach its
			// custom-colour callbacks.
			_foregroundColorButton = new HTMLForeColorButton(this, setForeColor);
			_CommandButtons.Add(_foregroundColorButton);
			_CommandButtons.Add(new HTMLCommandToolStripButton(this, addImage, Resources.Image_Add, "InsertImage", true, null));
			_CommandButtons.Add(new PrintCommandButton(this, printDocument));

			// Entry 0 of _FontSizes and _FontControls is what InsertText, InsertBodyText and
			// ResetSelectedFonts read and apply.
			_FontSizes.Add(new FontPixelToFontSize(this, fontSizeCombo, new FontSizeMRU("fontSizes", 1)));
			var fontPicker = new FontPickerControl(this, fontCombo, new FontNameMRU("fontNames", 5));
			_FontControls.Add(fontPicker);

			// Language changes from the combo are routed to OnSpellCheckingLanguageChanged and
			// then to the virtual SetCurrentSpellCheckingLanguage.
			_spellCheckLanguagePicker = new SpellCheckLanguagePickerControl(this, spellCheckLanguageCombo);
			_spellCheckLanguagePicker.SelectedSpellCheckingLanguageChanged += OnSpellCheckingLanguageChanged;

			// The resource is an icon, so it is converted to a 16x16 bitmap for the toolstrip
			// button.
			importHtml.Image = new Icon(Resources.open_html, 16, 16).ToBitmap();

			_DefaultComposeSettings = new DefaultComposeSettings(_FontSizes[0].CurrentFontSize, _FontControls[0].CurrentlySelectedFont);

			_executor = new AsyncExecutor();
			_imageConverter = new Base64ImageConverter();

			if (_FirstTimeLoaded)
			{
				_FirstTimeLoaded = false;
				_activeXInstance = (PELMEDEX.Interop.Windows.IOleObject)htmlEditorCtrl.ActiveXInstance;
				if (_activeXInstance != null)
				{
					// After this call MSHTML calls this object's IDocHostUIHandler, IDropTarget
					// and ambient-property members.
					_activeXInstance.SetClientSite(this);
				}
				else
				{
					// The ActiveX object exists only once the hosting control has a handle, so the
					// hookup is retried from HandleCreated.
					htmlEditorCtrl.HandleCreated += OnHtmlEditorCtrlHandleCreated;
				}
			}
		}

		private void OnHtmlEditorCtrlHandleCreated(object sender, EventArgs e)
		{
			// Skips the hookup when the constructor already did it or when the editor has been
			// disposed.
			if (_activeXInstance != null || _isDisposed)
			{
				return;
			}
			_activeXInstance = (PELMEDEX.Interop.Windows.IOleObject)htmlEditorCtrl.ActiveXInstance;
			if (_activeXInstance != null)
			{
				_activeXInstance.SetClientSite(this);
			}
		}

		#endregion

		#region Members Added for IOleDocument implementation

		#region IDocHostUIHandler impl

		/// <summary>
		/// Helper for ShowContextMenu: it re-evaluates each item's Enabled state just before the
		/// item is added to the visible menu.
		/// </summary>
		private void AddMenuItem(ContextMenuItemBase item)
		{
			item.Enabled = item.EvaluateCurrentState();
			_currentContextMenu.MenuItems.Add(item);
		}

		/// <summary>
		/// Returning S_OK tells MSHTML to suppress its own menu and show this one. S_FALSE is
		/// returned only when the menu or item list is missing, and it lets the default browser
		/// menu appear.
		/// </summary>
		public int ShowContextMenu(uint dwID, ref mshtml.tagPOINT ppt, object pcmdtReserved, object pdispReserved)
		{
			const int extended = (int)HRESULT.S_OK;
			const int @default = (int)HRESULT.S_FALSE;

			var result = @default;

			if (_currentContextMenu != null && _contextMenuItems != null)
			{
				result = extended;
				// Cleared first so items from the previous popup are not duplicated.
				_currentContextMenu.MenuItems.Clear();
				_contextMenuItems.ForEach(AddMenuItem);

				// ppt arrives in screen coordinates, so it is converted to client coordinates for
				// ContextMenu.Show.
				var toPoint = new Point(ppt.x, ppt.y);
				toPoint = PointToClient(toPoint);
				_currentContextMenu.Show(this, toPoint);
			}

			return result;
		}

		public int GetHostInfo(Interfaces.DOCHOSTUIINFO pInfo)
		{
			// cbSize must equal the marshalled struct size so MSHTML accepts the structure.
			pInfo.cbSize = Marshal.SizeOf(typeof(Interfaces.DOCHOSTUIINFO));

			pInfo.dwDoubleClick = (int)DOCHOSTUIDBLCLK.DEFAULT;
			// Requests no 3D border, flat scrollbars, scripts disabled while inactive, and
			// in-place navigation.
			pInfo.dwFlags = (int)(DOCHOSTUIFLAG.NO3DBORDER | DOCHOSTUIFLAG.DISABLE_SCRIPT_INACTIVE | DOCHOSTUIFLAG.FLAT_SCROLLBAR | DOCHOSTUIFLAG.ENABLE_INPLACE_NAVIGATION);
			pInfo.dwReserved1 = 0;
			pInfo.dwReserved2 = 0;

			return (int)HRESULT.S_OK;
		}

		/// <summary>
		/// S_OK here means the host shows its own UI, so MSHTML adds no menus or toolbars of its
		/// own.
		/// </summary>
		public int ShowUI(int dwID, Interfaces.IOleInPlaceActiveObject activeObject, object commandTarget, Interfaces.IOleInPlaceFrame frame, object doc)
		{
			return (int)HRESULT.S_OK;
		}

		public int HideUI()
		{
			return (int)HRESULT.S_OK;
		}

		public int EnableModeless(bool fEnable)
		{
			return (int)HRESULT.S_OK;
		}

		public int OnDocWindowActivate(bool fActivate)
		{
			return (int)HRESULT.E_NOTIMPL;
		}

		public int OnFrameWindowActivate(bool fActivate)
		{
			return (int)HRESULT.E_NOTIMPL;
		}

		public int ResizeBorder(ref InteropSupport.tagRECT rect, Interfaces.IOleInPlaceUIWindow doc, bool fFrameWindow)
		{
			return (int)HRESULT.E_NOTIMPL;
		}

		/// <summary>
		/// Called for each keystroke before MSHTML handles it: S_OK consumes the key and S_FALSE
		/// lets MSHTML process it. Tab pressed without Shift alone inserts four non-breaking spaces
		/// instead of moving focus. Shift+Tab is swallowed with no insertion.
		/// </summary>
		public int TranslateAccelerator(InteropSupport.MSG msg, ref Guid group, int nCmdID)
		{
			if (msg.message == Convert.ToInt32(Interop.WindowsMessage.WM_KEYDOWN))
			{
				// The low 16 bits of wParam carry the virtual-key code. Modifiers come from
				// ModifierKeys, not from the message.
				var keyCode = (Keys)((int)msg.wParam & 0xffff);
				if (keyCode == Keys.Tab)
				{
					if (ModifierKeys != Keys.Shift)
					{
						Helpers.InsertText(DomDocument as IHTMLDocument2, false, "<SPAN>&nbsp&nbsp&nbsp&nbsp</SPAN>");
					}
					return (int)HRESULT.S_OK;
				}
				var keysProcessed = HandleAccelerator(keyCode, ModifierKeys);
				// Handle the keys accordingly, return S_OK if we've done something with them.
				if (keysProcessed)
				{
					return (int)HRESULT.S_OK;
				}
			}

			return (int)HRESULT.S_FALSE;
		}

		/// <summary>
		/// Extension point for subclasses: returning true marks the key as handled so MSHTML
		/// ignores it.
		/// </summary>
		protected virtual bool HandleAccelerator(Keys keyCod, Keys modifierKeys)
		{
			return false;
		}

		public int GetOptionKeyPath(out IntPtr pbstrKey, uint dw)
		{
			pbstrKey = IntPtr.Zero;
			return (int)HRESULT.S_FALSE;
		}

		/// <summary>
		/// Substitutes this control for MSHTML's drop target, so drag events reach the explicit
		/// IDropTarget members below and S_OK is returned.
		/// </summary>
		public int GetDropTarget(Interfaces.IDropTarget pDropTarget, out Interfaces.IDropTarget ppDropTarget)
		{
			var ret = (int)HRESULT.E_NOTIMPL;
			ppDropTarget = this;
			if (ppDropTarget != null)
			{
				ret = (int)HRESULT.S_OK;
			}
			return ret;
		}

		/// <summary>
		/// Exposes the hosting control to script as window.external once a document exists; without
		/// a document it returns S_FALSE.
		/// </summary>
		public int GetExternal(out object ppDispatch)
		{
			if (htmlEditorCtrl.Document == null)
			{
				ppDispatch = null;
				return (int)HRESULT.S_FALSE;
			}

			ppDispatch = htmlEditorCtrl;
			return (int)HRESULT.S_OK;
		}

		/// <summary>
		/// S_FALSE leaves every URL untranslated.
		/// </summary>
		public int TranslateUrl(int dwTranslate, string strURLIn, out string pstrURLOut)
		{
			pstrURLOut = null;
			return (int)HRESULT.S_FALSE;
		}

		/// <summary>
		/// No filtering is done; MSHTML keeps using the original data object.
		/// </summary>
		public int FilterDataObject(object pDO, out object ppDORet)
		{
			ppDORet = null;
			return (int)HRESULT.E_NOTIMPL;
		}

		/// <summary>
		/// MSHTML calls this when selection or command state changes; it refreshes the toolbar
		/// buttons, font pickers and menu items.
		/// </summary>
		public int UpdateUI()
		{
			UpdateHtmlEditorUI();
			return (int)HRESULT.S_OK;
		}

		#endregion

		#region IDropTarget impl

		/// <summary>
		/// Raises OnFileDragDropEvent with the dropped paths. It returns false, so Drop tries the
		/// next handler, when there are no paths, no subscriber, or a logged exception.
		/// </summary>
		private bool ProcessFileDrop(DataObject dataObject)
		{
			try
			{
				if (dataObject.ContainsFileDropList() && OnFileDragDropEvent != null)
				{
					OnFileDragDropEvent(this, new HtmlEditorFileDragDropEventArgs(dataObject.GetFileDropList()));
					return true;
				}
			}
			catch (Exception ex)
			{
				TraceTopics.HTMLEditor.exception(ex);
			}
			return false;
		}

		/// <summary>
		/// Handles text drags. When no HTML Format is present, text starting with http is wrapped
		/// in an anchor and other text is inserted as-is. When HTML Format is present, the
		/// clipboard fragment is inserted, and if its header cannot be parsed the plain text is
		/// inserted instead.
		/// </summary>
		private bool ProcessTextDrop(DataObject dataObject)
		{
			try
			{
				// we'll check for text instead of the html fragment
				if (!dataObject.ContainsText() && string.IsNullOrEmpty(dataObject.GetData(typeof(string)) as string))
				{
					return false;
				}
				// This next part results in getting the actual text of the link dragged over
				var text = (string)dataObject.GetData(typeof(string));

				// The format list is scanned for the CF_HTML name so markup can be preferred over
				// plain text.
				var formats = dataObject.GetFormats();

				// when I drag a link from a web page while in design mode, outlook sends you a fragment that is the link and the file descriptor.
				var dataFormat = Array.Find(formats, SupportsHtmlText);
				if (String.IsNullOrEmpty(dataFormat))
				{
					// Check to ensure that the text is not empty
					if (!String.IsNullOrEmpty(text))
					{
						String htmlLink;
						// Turn links into href
						if (text.StartsWith("http", true, CultureInfo.InvariantCulture))
						{
							// StartsWith with ignoreCase true matches HTTP and https as well;
							// other text, such as hello, takes the else branch and is inserted
							// literally.
							htmlLink = Helpers.CreateAnchorHtml(text, String.Empty, String.Empty, text, false);
						}
						else
						{
							// Just use the text
							htmlLink = text;
						}
						// Uses the three-argument InsertText, which selects the inserted text,
						// replaces line breaks and runs image conversion through the executor.
						InsertText(htmlLink, true, true);
						return true;
					}
				}
				else
				{
					try
					{
						// they are in design mode and could have emoticons they are trying to drop, keep them.
						var htmlFrag = new HtmlClipboardFragment(dataObject);
						// The fragment keeps its markup and is inserted without selecting it.
						InsertText(htmlFrag.Fragment, false);
						return true;
					}
					catch (FormatException formatException)
					{
						TraceTopics.HTMLEditor.exception(formatException, "There was an error getting the Html Fragment, returning plain text");
						InsertText(dataObject.GetText(), true, true);
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				TraceTopics.HTMLEditor.exception(ex);
			}
			return false;
		}

		/// <summary>
		/// Inserts a dropped bitmap with MSHTML's IDM_INSERTIMAGE command on the DOM document.
		/// </summary>
		private bool ProcessImageDrop(DataObject dataObject)
		{
			try
			{
				if (dataObject.ContainsImage())
				{
					InternalExecCommand.Execute(DomDocument, (uint)COMMAND_IDS.IDM_INSERTIMAGE, Convert.ToUInt32(false), dataObject.GetImage(), null);
					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
				TraceTopics.HTMLEditor.exception(ex);
			}
			return false;
		}

		/// <summary>
		/// Handles virtual-file drags, which carry names in FileGroupDescriptorW and bytes in
		/// FileContents instead of real paths. Each stream is written to the temp folder, and the
		/// written paths are reported through OnFileDragDropEvent.
		/// </summary>
		private bool ProcessFileGroupDescriptor(System.Windows.Forms.IDataObject dataObject)
		{
			try
			{
				var info = new DataObjectEx(dataObject);

				// Names and streams are paired by index, and pathNames drives the loop, so
				// streams[i] must belong to pathNames[i].
				var pathNames = info.GetData("FileGroupDescriptorW") as string[];
				var streams = info.GetData("FileContents") as MemoryStream[];

				var newFileNames = new List<string>();
				var destinationFolder = Path.GetTempPath();
				// Normalised with a trailing separator so the prefix test below cannot match a
				// sibling folder, such as C:\Temp2 against C:\Temp.
				var destinationRoot = Path.GetFullPath(destinationFolder);
				if (!destinationRoot.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
				{
					destinationRoot += Path.DirectorySeparatorChar;
				}

				if (pathNames == null || streams == null)
				{
					TraceTopics.HTMLEditor.warning("No file names or file streams in the file group descriptor");
					return false;
				}

				for (var i = 0; i < pathNames.Length; i++)
				{
					var pathName = pathNames[i];
					// GetFullPath resolves .. segments, so a name such as ..\x.txt ends up outside
					// the temp folder and is skipped by the next check. A rooted name makes
					// Combine drop the temp folder, and the same check skips it.
					var destinationFileName = Path.GetFullPath(Path.Combine(destinationFolder, pathName));

					if (!destinationFileName.StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase))
					{
						TraceTopics.HTMLEditor.warning("File name {} does not resolve inside {}, moving to next file in list.", pathName, destinationRoot);
						continue;
					}

					// delete the file if it exists
					if (File.Exists(destinationFileName))
					{
						try
						{
							// A file of the same name is replaced. If deletion fails, File.Create
							// below still tries to overwrite it.
							File.Delete(destinationFileName);
						}
						catch (Exception ex)
						{
							TraceTopics.HTMLEditor.warning("Could not delete file {}, going to try and stream anyway. Error:{}", destinationFileName, ex.Message);
						}
					}

					// File.Create truncates any existing file. Each source MemoryStream is
					// disposed once it has been copied.
					using (var output = File.Create(destinationFileName))
					{
						using (var sourceStream = streams[i])
						{
							try
							{
								sourceStream.WriteTo(output);
								// Only files whose bytes were written without error are reported.
								newFileNames.Add(destinationFileName);
							}
							catch (Exception ex)
							{
								TraceTopics.HTMLEditor.warning("Could not stream file {},, moving to next file in list. Error:{}", destinationFileName, ex.Message);
							}
						}
					}
				}

				// Raised with every successfully written path; the list can be empty.
				OnFileDragDropEvent(this, new HtmlEditorFileDragDropEventArgs(newFileNames));
			}
			catch (Exception ex)
			{
				TraceTopics.HTMLEditor.exception(ex);
			}
			return false;
		}

		/// <summary>
		/// Wraps a raw COM data object in a WinForms DataObject so the Contains and GetData helpers
		/// work; an existing DataObject is reused as it is.
		/// </summary>
		private DataObject CreateWinFormDataObject(object pDataObj)
		{
			if (pDataObj is DataObject)
			{
				return pDataObj as DataObject;
			}
			else
			{
				return new DataObject(pDataObj);
			}
		}

		// This method gets the height of the HTMLEditorToolStrip
		// This is so that when drag and drops occur the height of the toolstrip is taken into account.
		protected int GetToolStripHeight()
		{
			return htmlToolstrip.Height;
		}

		/// <summary>
		/// Stores the dragged data so DragOver can compute the allowed effect; pdwEffect is left
		/// untouched here.
		/// </summary>
		int Interfaces.IDropTarget.DragEnter(object pDataObj, uint grfKeyState, mshtml.tagPOINT pt, ref uint pdwEffect)
		{
			if (pDataObj != null)
			{
				_currentDataObject = CreateWinFormDataObject(pDataObj);
			}

			return (int)HRESULT.S_OK;
		}

		int Interfaces.IDropTarget.DragOver(uint grfKeyState, mshtml.tagPOINT pt, ref uint pdwEffect)
		{
			// The toolstrip height is subtracted from y before the screen-to-client conversion.
			// The caret then moves to the end of the element under the pointer, so a drop lands
			// there; the body element itself is skipped.
			var toPoint = new Point(pt.x, pt.y - htmlToolstrip.Height);
			toPoint = PointToClient(toPoint);
			var element = Document.elementFromPoint(toPoint.X, toPoint.Y);
			if(!String.Equals(element.tagName, HtmlTextWriterTag.Body.ToString(), StringComparison.OrdinalIgnoreCase))
			{
				Helpers.SetCursorAtElementEnd(element, Document);
			}
			// Without data from DragEnter, pdwEffect keeps the value MSHTML passed in.
			if (_currentDataObject != null)
			{
				// now, update your UI, setting the *pdwEffect, as desired
				pdwEffect = (uint)(DropAllowed(_currentDataObject) ? DropEffect.Copy : DropEffect.None);
			}

			return (int)HRESULT.S_OK;
		}

		int Interfaces.IDropTarget.DragLeave()
		{
			// Clearing the reference stops DragOver from updating the effect until the next
			// DragEnter.
			_currentDataObject = null;

			return (int)HRESULT.S_OK;
		}

		/// <summary>
		/// Handlers are tried in a fixed order: file paths, text or HTML, bitmap, then virtual
		/// files. The first one that returns true ends the drop with S_OK. Because text is checked
		/// before images, a drag that carries both is inserted as text.
		/// </summary>
		int Interfaces.IDropTarget.Drop(object pDataObj, uint grfKeyState, mshtml.tagPOINT pt, ref uint pdwEffect)
		{
			if (pDataObj != null)
			{
				var winFormDataObj = CreateWinFormDataObject(pDataObj);

				// check for file drop first
				if (ProcessFileDrop(winFormDataObj))
				{
					return (int)HRESULT.S_OK;
				}
				if (ProcessTextDrop(winFormDataObj))
				{
					return (int)HRESULT.S_OK;
				}
				if (ProcessImageDrop(winFormDataObj))
				{
					return (int)HRESULT.S_OK;
				}
				if (ProcessFileGroupDescriptor(winFormDataObj))
				{
					return (int)HRESULT.S_OK;
				}
			}
			// Reached only when no handler accepted the drop; S_FALSE reports that it was not
			// taken.
			_currentDataObject = null;

			return (int)HRESULT.S_FALSE;
		}

		/// <summary>
		/// Matches the clipboard format name used for CF_HTML data, ignoring case.
		/// </summary>
		private static bool SupportsHtmlText(string textFormat)
		{
			return String.Equals("HTML Format", textFormat, StringComparison.InvariantCultureIgnoreCase);
		}

		#endregion
		#endregion

		#region UI Components
		// ReSharper disable InconsistentNaming
		private System.ComponentModel.IContainer components;
		private ToolStrip htmlToolstrip;
		private ToolStripButton fontBold;
		private ToolStripButton fontItalics;
		private ToolStripButton fontUnderline;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton justifyLeft;
		private ToolStripButton justifyCenter;
		private ToolStripButton justifyRight;
		private ToolStripButton createLink;
		private ToolStripButton printDocument;
		private ToolStripButton addImage;
		private ToolStripButton setForeColor;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton indent;
		private ToolStripButton outdent;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripButton importHtml;
		private ToolStripSeparator toolStripSeparator2;
		private Label lblBlockLabel;
		private ToolStripComboBox fontCombo;
		private ToolStripComboBox fontSizeCombo;
		private ToolStripButton OrderedList;
		private ToolStripButton undorderdList;
		private Panel panel1;
		private HtmlEditorControl htmlEditorCtrl;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripComboBox spellCheckLanguageCombo;
		// ReSharper restore InconsistentNaming
		#endregion

		#region Private Methods

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(HtmlEditor));
			this.lblBlockLabel = new System.Windows.Forms.Label();
			this.htmlToolstrip = new System.Windows.Forms.ToolStrip();
			this.importHtml = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.fontBold = new System.Windows.Forms.ToolStripButton();
			this.fontUnderline = new System.Windows.Forms.ToolStripButton();
			this.setForeColor = new System.Windows.Forms.ToolStripButton();
			this.fontItalics = new System.Windows.Forms.ToolStripButton();
			this.fontCombo = new System.Windows.Forms.ToolStripComboBox();
			this.fontSizeCombo = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.indent = new System.Windows.Forms.ToolStripButton();
			this.outdent = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.justifyLeft = new System.Windows.Forms.ToolStripButton();
			this.justifyRight = new System.Windows.Forms.ToolStripButton();
			this.justifyCenter = new System.Windows.Forms.ToolStripButton();
			this.OrderedList = new System.Windows.Forms.ToolStripButton();
			this.undorderdList = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.createLink = new System.Windows.Forms.ToolStripButton();
			this.printDocument = new System.Windows.Forms.ToolStripButton();
			this.addImage = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.spellCheckLanguageCombo = new System.Windows.Forms.ToolStripComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.htmlEditorCtrl = new PELMEDEX.Windows.Forms.Html.Support.HtmlEditorControl();
			this.htmlToolstrip.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblBlockLabel
			// 
			this.lblBlockLabel.AutoEllipsis = true;
			this.lblBlockLabel.BackColor = System.Drawing.Color.PeachPuff;
			this.lblBlockLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.lblBlockLabel, "lblBlockLabel");
			this.lblBlockLabel.ForeColor = System.Drawing.Color.SteelBlue;
			this.lblBlockLabel.Name = "lblBlockLabel";
            this.lblBlockLabel.Click += OnBlockImageLabelClick;
            this.lblBlockLabel.MouseLeave += OnBlockImageLabelMouseLeave;
            this.lblBlockLabel.MouseHover += OnBlockImageLabelMouseHover;

			// 
			// htmlToolstrip
			// 
			this.htmlToolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.htmlToolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			                                  	{
			                                  		this.importHtml,
			                                  		this.toolStripSeparator2,
			                                  		this.fontBold,
			                                  		this.fontUnderline,
			                                  		this.setForeColor,
			                                  		this.fontItalics,
			                                  		this.fontCombo,
			                                  		this.fontSizeCombo,
			                                  		this.toolStripSeparator1,
			                                  		this.indent,
			                                  		this.outdent,
			                                  		this.toolStripSeparator4,
			                                  		this.justifyLeft,
			                                  		this.justifyRight,
			                                  		this.justifyCenter,
			                                  		this.OrderedList,
			                                  		this.undorderdList,
			                                  		this.toolStripSeparator3,
			                                  		this.createLink,
			                                  		this.printDocument,
			                                  		this.addImage,
			                                  		this.toolStripSeparator5,
			                                  		this.spellCheckLanguageCombo
			                                  	});
			resources.ApplyResources(this.htmlToolstrip, "htmlToolstrip");
			this.htmlToolstrip.Name = "htmlToolstrip";
			// 
			// importHtml
			// 
			this.importHtml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.importHtml, "importHtml");
			this.importHtml.Name = "importHtml";
			this.importHtml.Click += OnImportHtmlClick;
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// fontBold
			// 
			this.fontBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.fontBold.Name = "fontBold";
			resources.ApplyResources(this.fontBold, "fontBold");
			// 
			// fontUnderline
			// 
			this.fontUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.fontUnderline.Name = "fontUnderline";
			resources.ApplyResources(this.fontUnderline, "fontUnderline");
			// 
			// setForeColor
			// 
			this.setForeColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.setForeColor.Name = "setForeColor";
			resources.ApplyResources(this.setForeColor, "setForeColor");
			// 
			// fontItalics
			// 
			this.fontItalics.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.fontItalics.Name = "fontItalics";
			resources.ApplyResources(this.fontItalics, "fontItalics");
			// 
			// fontCombo
			// 
			this.fontCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fontCombo.Name = "fontCombo";
			resources.ApplyResources(this.fontCombo, "fontCombo");
			// 
			// fontSizeCombo
			// 
			resources.ApplyResources(this.fontSizeCombo, "fontSizeCombo");
			this.fontSizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fontSizeCombo.Name = "fontSizeCombo";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// indent
			// 
			this.indent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.indent.Name = "indent";
			resources.ApplyResources(this.indent, "indent");
			// 
			// outdent
			// 
			this.outdent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.outdent.Name = "outdent";
			resources.ApplyResources(this.outdent, "outdent");
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// justifyLeft
			// 
			this.justifyLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.justifyLeft.Name = "justifyLeft";
			resources.ApplyResources(this.justifyLeft, "justifyLeft");
			// 
			// justifyRight
			// 
			this.justifyRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.justifyRight.Name = "justifyRight";
			resources.ApplyResources(this.justifyRight, "justifyRight");
			// 
			// justifyCenter
			// 
			this.justifyCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.justifyCenter.Name = "justifyCenter";
			resources.ApplyResources(this.justifyCenter, "justifyCenter");
			// 
			// OrderedList
			// 
			this.OrderedList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.OrderedList, "OrderedList");
			this.OrderedList.Name = "OrderedList";
			// 
			// undorderdList
			// 
			this.undorderdList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.undorderdList, "undorderdList");
			this.undorderdList.Name = "undorderdList";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// createLink
			// 
			this.createLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.createLink.Name = "createLink";
			resources.ApplyResources(this.createLink, "createLink");
			// 
			// printDocument
			// 
			this.printDocument.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.printDocument.Name = "printDocument";
			resources.ApplyResources(this.printDocument, "printDocument");
			// 
			// addImage
			// 
			this.addImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.addImage.Name = "addImage";
			resources.ApplyResources(this.addImage, "addImage");
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// spellCheckLanguageCombo
			// 
			this.spellCheckLanguageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.spellCheckLanguageCombo.Name = "spellCheckLanguageCombo";
			resources.ApplyResources(this.spellCheckLanguageCombo, "spellCheckLanguageCombo");
			this.spellCheckLanguageCombo.DropDown += this.spellCheckLanguageCombo_DropDown;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.htmlEditorCtrl);
			this.panel1.Controls.Add(this.lblBlockLabel);
			this.panel1.Controls.Add(this.htmlToolstrip);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// htmlEditorCtrl
			// 
			this.htmlEditorCtrl.AllowNavigation = false;
			this.htmlEditorCtrl.CustomControlKeysFilter = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("htmlEditorCtrl.CustomControlKeysFilter")));
			this.htmlEditorCtrl.CustomKeysFilter = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("htmlEditorCtrl.CustomKeysFilter")));
			resources.ApplyResources(this.htmlEditorCtrl, "htmlEditorCtrl");
			this.htmlEditorCtrl.MinimumSize = new System.Drawing.Size(20, 20);
			this.htmlEditorCtrl.Name = "htmlEditorCtrl";
			this.htmlEditorCtrl.ScriptErrorsSuppressed = true;
			this.htmlEditorCtrl.Navigated += OnHtmlEditorNavigated;
			// 
			// HtmlEditor
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Name = "HtmlEditor";
			this.htmlToolstrip.ResumeLayout(false);
			this.htmlToolstrip.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Used by the InsertText overloads to run the image-conversion step and then the
		/// DOM-insertion step, with the caller's SynchronizationContext passed along.
		/// </summary>
		private readonly IAsyncExecutor _executor;
		/// <summary>
		/// Rewrites the HTML to be inserted before it reaches the document; it is called in the
		/// InsertText pre-processing step.
		/// </summary>
		private readonly Base64ImageConverter _imageConverter;

		#endregion

		#region Events

		public event EventHandler OnHtmlContentLoadCompleted;

		public event EventHandler OnHtmlDocumentClick;

		/// <summary>
		/// Raised when the blocked-images label is clicked, carrying the current HTML, the embedded
		/// content and whether the document has images.
		/// </summary>
		public event EventHandler<ProcessDocumentEventArgs> OnImageDownloadRequest;

		/// <summary>
		/// Raised by ProcessImageChanged: with the removed items and false when images disappear,
		/// and with the full list and true when images are added.
		/// </summary>
		public event EventHandler<ProcessDocumentEventArgs> OnImagesChanged;

		/// <summary>
		/// Raised for dropped file paths and for virtual files written to the temp folder.
		/// </summary>
		public event EventHandler<HtmlEditorFileDragDropEventArgs> OnFileDragDropEvent;

		/// <summary>
		/// Raised by the context menu's spell-check item, which is added only when
		/// ShowSpellCheckMenuOption is true at load time.
		/// </summary>
		public event EventHandler OnSpellCheckRequest;

		/// <summary>
		/// Raised once per TextHasChanged latch; reset the property to receive it again.
		/// </summary>
		public event EventHandler OnHtmlTextChanged;

		#endregion

		#region Properties

		/// <summary>
		/// Mapped to the NoScripts browser flag when each document is loaded, so a change affects
		/// only the next SetHtml.
		/// </summary>
		public bool DisableScripts { get; set; }

		/// <summary>
		/// Pass-through to the hosting control's key filters, which InitializeComponent seeds from
		/// resources.
		/// </summary>
		public List<Keys> ControlKeysFilter
		{
			get { return htmlEditorCtrl.CustomControlKeysFilter; }
			set { htmlEditorCtrl.CustomControlKeysFilter = value; }
		}

		public List<Keys> KeysFilter
		{
			get { return htmlEditorCtrl.CustomKeysFilter; }
			set { htmlEditorCtrl.CustomKeysFilter = value; }
		}

		/// <summary>
		/// Indicates if the user has made changes to the text in the editor.
		/// Once they have made changes, it will be "TRUE" and the event "OnHtmlTextChanged" will no longer fire.
		/// </summary>
		public bool TextHasChanged
		{
			get { return _TextHasChanged; }
			set { _TextHasChanged = value; }
		}

		public bool AllowActivation
		{
			get { return _AllowActivation; }
			set { _AllowActivation = value; }
		}

		public List<PELMEDEX.Windows.Forms.Html.Interfaces.IContentAttachment> CurrentDocumentImages
		{
			get { return _CurrentDocumentImages; }
		}

		/// <summary>
		/// Setting this reloads the current HTML whenever the design mode actually changes, because
		/// changing designMode on a live document resets its contents.
		/// </summary>
		public bool ReadOnlyMode
		{
			get { return _ReadonlyMode; }
			set
			{
				_ReadonlyMode = value;
				SetReadOnlyMode(value);
			}
		}

		/// <summary>
		/// Does nothing before a document exists. Otherwise it compares the wanted designMode with
		/// the document's current one.
		/// </summary>
		private void SetReadOnlyMode(bool readOnlyMode)
		{
			if (htmlEditorCtrl.Document == null) return;

			var doc = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;

			if (doc == null)
			{
				return;
			}

			var mode = readOnlyMode ? "Off" : "On";
			if (String.Equals(doc.designMode, mode, StringComparison.OrdinalIgnoreCase))
			{
				// The designMode is already on the right setting, we shouldn't touch it because it will reset the document.
				return;
			}

			// Captured before designMode changes, because the switch discards the document; it is
			// then streamed back in with SetHtmlInternal under the new mode.
			var currentHTML = GetHtml();
			// show source view
			doc.designMode = mode;
			SetHtmlInternal(currentHTML);
		}

		public bool ShowHtmlEditorToolbar
		{
			get { return _showHtmlEditorToolbar; }
			set
			{
				_showHtmlEditorToolbar = value;
				htmlToolstrip.Visible = value;
			}
		}

		/// <summary>
		/// Hiding a toolbar button here also disables it, so its command cannot run while it is
		/// hidden. The same applies to the link, print and open-file buttons below.
		/// </summary>
		public bool ShowInsertImageButton
		{
			get { return _ShowInsertImageButton; }
			set
			{
				_ShowInsertImageButton = value;
				addImage.Visible = value;
				addImage.Enabled = value;
			}
		}

		public bool ShowCreateLinkButton
		{
			get { return _ShowCreateLinkButton; }
			set
			{
				_ShowCreateLinkButton = value;
				createLink.Visible = value;
				createLink.Enabled = value;
			}
		}

		public bool ShowPrintButton
		{
			get { return _ShowPrintButton; }
			set
			{
				_ShowPrintButton = value;
				printDocument.Visible = value;
				printDocument.Enabled = value;
			}
		}

		/// <summary>
		/// Read only when the context menu items are rebuilt, which happens on the next document
		/// load.
		/// </summary>
		public bool ShowSpellCheckMenuOption
		{
			get { return _ShowSpellCheckMenuOption; }
			set { _ShowSpellCheckMenuOption = value; }
		}

		public bool ShowOpenFileButton
		{
			get { return _ShowOpenFileButton; }
			set
			{
				_ShowOpenFileButton = value;
				importHtml.Visible = value;
				importHtml.Enabled = value;
			}
		}

		/// <summary>
		/// If this is true, we will do a quick analysis of which images are missing and block them from displaying.
		/// </summary>
		public bool PerformBrowserOptionImageCheck
		{
			get { return _PerformBrowserOptionImageCheck; }
			// Setting true removes the Images flag and notifies the browser so image downloads
			// stop; setting false restores the flag.
			set
			{
				_PerformBrowserOptionImageCheck = value;
				if(_PerformBrowserOptionImageCheck)
				{
					DisableImageDisplay();
				}
				else
				{
					EnableImageDisplay();
				}
			}
		}

		/// <summary>
		/// A change takes effect only when the browser next queries DLCONTROL, for example after
		/// EnableImageDisplay or DisableImageDisplay.
		/// </summary>
		public BrowserOptions EditorOptions
		{
			get { return _BrowserOptions; }
			set { _BrowserOptions = value; }
		}

		/// <summary>
		/// The raw MSHTML document object of the hosted browser, or null before any document
		/// exists.
		/// </summary>
		public object DomDocument
		{
			get { return htmlEditorCtrl.Document == null ? null : htmlEditorCtrl.Document.DomDocument; }
		}

		public DockStyle PreferredDockStyle
		{
			get { return DockStyle.Fill; }
		}

		/// <summary>
		/// Set by SetHtmlInternal after each load. It is null when the last load found no
		/// DomDocument, and after Dispose.
		/// </summary>
		public IHTMLDocument2 Document
		{
			// Due to threading issues it is possible for the document to be null since this is done in a BeginInvoke.
			get { return _currentDoc; }
		}

		public System.Windows.Forms.HtmlDocument HtmlDocument
		{
			get { return htmlEditorCtrl.Document; }
		}

		/// <summary>
		///  This method will specifically set the html control's focus
		/// </summary>
		public void SetEditorFocus()
		{
			// Focuses the document's window rather than the WinForms control, so the keyboard
			// caret goes into the editable body.
			if (Document != null)
			{
				var window = Document.parentWindow;
				if (window != null)
				{
					window.focus();
				}
			}
		}


		/// <summary>
		/// This property contains only the text of the email, not processed by any method call.
		/// </summary>
		public string SearchText
		{
			// The body's inner text with each carriage return turned into a space and each line
			// feed removed; for example a\r\nb becomes a b.
			get
			{
				var text = string.Empty;
				if (htmlEditorCtrl.Document != null)
				{
					var doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
					if (doc2 != null && doc2.body != null)
					{
						text = doc2.body.innerText;
						text = text.Replace("\r", " ").Replace("\n", "");
					}
				}
				return text;
			}
		}

		/// <summary>
		/// This property contains the plain text of the email body.
		/// </summary>
		public string TextView
		{
			// Unlike SearchText, line breaks are kept, and a COM error is logged and yields an
			// empty string.
			get
			{
				var text = string.Empty;
				try
				{
					if (htmlEditorCtrl.Document != null)
					{
						var doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
						if (doc2 != null && doc2.body != null)
						{
							text = doc2.body.innerText;
						}
					}
				}
				catch (Exception ex)
				{
					TraceTopics.HTMLEditor.exception(ex);
				}
				return text;
			}
		}

		/// <summary>
		/// This is so that any clients can append on additional context menu items, etc.
		/// </summary>
		public System.Windows.Forms.ContextMenu CurrentContextMenu
		{
			get { return _currentContextMenu; }
		}

		/// <summary>
		/// This is so that any clients can append on any context menu items they would like,, 
		/// simply add them to the collection.we will evaluate each and build the context menu
		/// with only the enabled items upon right+click.
		/// </summary>
		public List<ContextMenuItemBase> ContextMenuItems
		{
			// Rebuilt from the defaults plus AdditionalContextMenuItems on every load, so items
			// added directly to this list are lost at the next SetHtml.
			get { return _contextMenuItems; }
		}

		#endregion

		#region Private Methods

		// ReSharper disable ConvertClosureToMethodGroup
		internal void DisableImageDisplay()
		{
			// Clears the Images flag and then fires OnAmbientPropertyChange for DLCONTROL, which
			// makes the browser re-query IDispatch_Invoke_Handler and pick up the new flags.
			_BrowserOptions = _BrowserOptions & ~BrowserOptions.Images;

			if (_activeXControl == null)
			{
				// Fetched lazily because the ActiveX object may not exist when this is first
				// called; if it is still null, only the stored flag changes.
				_activeXControl = (PELMEDEX.Interop.Windows.IOleControl)htmlEditorCtrl.ActiveXInstance;
			}

			if (_activeXControl != null)
			{
				_activeXControl.OnAmbientPropertyChange((int)DISPID.DISPID_AMBIENT_DLCONTROL);
			}
		}

		/// <summary>
		/// Mirror of DisableImageDisplay: it sets the Images flag and asks the browser to re-read
		/// DLCONTROL.
		/// </summary>
		internal void EnableImageDisplay()
		{
			_BrowserOptions = _BrowserOptions | BrowserOptions.Images;
			if (_activeXControl == null)
			{
				_activeXControl = (PELMEDEX.Interop.Windows.IOleControl)htmlEditorCtrl.ActiveXInstance;
			}

			if (_activeXControl != null)
			{
				_activeXControl.OnAmbientPropertyChange((int)DISPID.DISPID_AMBIENT_DLCONTROL);
			}
		}

		/// <summary>
		/// Shows a hand cursor and a small popup naming the link target when the pointer enters an
		/// anchor. The popup width is the measured href width plus the click-text width, and its
		/// height is both text heights plus 10. For example, widths 140 and 90 with heights 19 and
		/// 19 give a popup of 230 by 48.
		/// </summary>
		private void OnMouseOverEvent(IHTMLEventObj eventObject)
		{
			var pAnchor = Helpers.GetAnchorElement(eventObject.srcElement);

			try
			{
				if (pAnchor == null)
				{
					return;
				}
				if (htmlEditorCtrl.Document != null)
				{
					InternalExecCommand.Execute(htmlEditorCtrl.Document.DomDocument, (uint)COMMAND_IDS.IDM_HAND, Convert.ToUInt32(false), true, null);
					this.Cursor = Cursors.Hand;
				}
				if (htmlEditorCtrl.Document != null)
				{
					var sHref = pAnchor.href;
					// Truncate the href to 20 characters
					if (sHref != null && sHref.Length >= 20)
					{
						sHref = sHref.Substring(0, 20);
					}
					var htmlBody = String.Format(CultureInfo.InstalledUICulture, DisplayLinkFormatString, sHref, Resources.CLICK_TO_FOLLOW);

					var hrefStringSize = TextRenderer.MeasureText(sHref, _displayLinkFont);
					var clickStringSize = TextRenderer.MeasureText(Resources.CLICK_TO_FOLLOW, _displayLinkFont);

					var screenPopup = new PopupLocation
 					{
						ClientX = eventObject.clientX,
						ClientY = eventObject.clientY,
						Width = hrefStringSize.Width + clickStringSize.Width,
						Height = 10 + clickStringSize.Height + hrefStringSize.Height
					};

					HtmlPopup.ShowPopup(htmlEditorCtrl.Document.DomDocument, htmlBody, screenPopup);
				}
			}
			catch (Exception ex)
			{
				TraceTopics.HTMLEditor.exception(ex, "There was an error showing the html popup for the selected anchor element.");
			}
			finally
			{
				// The anchor is a COM wrapper, and it is released even when showing the popup
				// fails.
				if (pAnchor != null)
				{
					Marshal.ReleaseComObject(pAnchor);
				}
			}
		}

		// This is here to get the IMarkupContainer2 interface out of the document object.
		private IMarkupContainer2 GetMarkupContainer()
		{
			// Get the dom document and cast it to an object
			var domDoc = HtmlDocument.DomDocument;
			// Create a guid from the markup container 2 type
			var markupContainerGuid = typeof(IMarkupContainer2).GUID;
			// Get an iunknown for the object
			var iUnknown = Marshal.GetIUnknownForObject(domDoc);
			// Set the markup container to an empty pointer.
			var markupContainerPointer = IntPtr.Zero;
			// Query the interface and get the markup container into that pointer
			Marshal.QueryInterface(iUnknown, ref markupContainerGuid, out markupContainerPointer);
			// Get a unique object from that pointer
			var container = Marshal.GetUniqueObjectForIUnknown(markupContainerPointer);
			// Clean up the IUnknown
			Marshal.Release(iUnknown);
			// Clean up the markup
			Marshal.Release(markupContainerPointer);
			// Return the container as the type we want.
			return (IMarkupContainer2)container;
		}

		/// <summary>
		/// This methods must be used within an InvokeRequired block since it will attempt to change the set the document to null.
		/// </summary>
		/// <param name="html"></param>
		private void SetHtmlInternal(string html)
		{
			// Returns without doing anything after Dispose, so a late reload does not touch
			// released COM objects.
			if (_isDisposed)
			{
				return;
			}

			try
			{
				using (TraceTopics.HTMLEditor.scope("HtmlEditor.SetHtml"))
				{
					// Browser options are refreshed before navigating, so the new document loads
					// with the current script setting.
					if (DisableScripts)
					{
						_BrowserOptions = _BrowserOptions | BrowserOptions.NoScripts;
					}
					else
					{
						_BrowserOptions = _BrowserOptions & ~BrowserOptions.NoScripts;
					}
					TraceTopics.HTMLEditor.note("html='{}'", html);

					// Any link popup belongs to the old document, so it is released before the
					// document is replaced.
					HtmlPopup.ReleaseHtmlPopup();
					TraceTopics.HTMLEditor.note("Navigating to about:blank to create empty document");

					// A blank document is created first; the HTML is then streamed into it through
					// IPersistStreamInit.
					htmlEditorCtrl.Navigate("about:blank");
					TraceTopics.HTMLEditor.note("Document Encoding:{}", htmlEditorCtrl.Document != null ? htmlEditorCtrl.Document.Encoding : null);

					if (htmlEditorCtrl.Document != null && htmlEditorCtrl.Document.DomDocument != null)
					{
						TraceTopics.HTMLEditor.note("Document was successfully created.");
						// Get at the IHTML Document interface and turn on design mode
						_currentDoc = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
						if (_currentDoc != null)
						{
							htmlEditorCtrl.DocumentCompleted += OnDocumentCompleted;

							// read-only is "Off", design mode is "On"
							if (_ReadonlyMode == false)
							{
								TraceTopics.HTMLEditor.verbose("Successfully retrieved IHTMLDocument2 interface. Turning on design mode.");
								_currentDoc.designMode = "On";
								TraceTopics.HTMLEditor.verbose("Design mode enabled on document.");
							}
							else
							{
								_currentDoc.designMode = "Off";
								TraceTopics.HTMLEditor.verbose("Design mode Disabled on document.");
							}

							// Makes sure the string carries a byte-order mark before it is
							// streamed.
							if (!HtmlDocumentEncoding.IsBomPresent(html))
							{
								html = HtmlDocumentEncoding.CreatePreambledString(html, Encoding.UTF8);
							}

							System.Runtime.InteropServices.ComTypes.IStream str = null;

							TraceTopics.HTMLEditor.verbose("Creating StreamOnHGlobal");

							// StringToHGlobalAuto copies the string into an HGLOBAL in the
							// platform's default character set, and the true argument makes the
							// stream free that memory when the stream is released.
							Win32Methods.CreateStreamOnHGlobal
								(Marshal.StringToHGlobalAuto(html), Convert.ToInt32(true), out str);

							TraceTopics.HTMLEditor.verbose("Created IStream successfully");
							TraceTopics.HTMLEditor.verbose("Casting IHTMLDocument2 to IPersistStreamInit");
							// Current implementation will crash because it is an unknown refernce.
							var persistStreamInit = _currentDoc as Interfaces.IPersistStreamInit;
							TraceTopics.HTMLEditor.verbose("Successfully casted IHTMLDocument2 to IPersistStreamInit");
							if (persistStreamInit != null)
							{
								TraceTopics.HTMLEditor.verbose("Initializing new IPersistStreamInit");
								// InitNew resets the document before Load replaces its contents
								// with the stream.
								persistStreamInit.InitNew();
								TraceTopics.HTMLEditor.verbose("Loading IStream into IPersistStreamInit");
								persistStreamInit.Load(str);
								TraceTopics.HTMLEditor.verbose("Load completed of IPersistStreamInit");
								persistStreamInit = null;
							}
							// Release the stream
							try
							{
								if (str != null)
								{
									// Releasing the stream also frees the HGLOBAL, because the
									// stream was created with delete-on-release.
									Marshal.ReleaseComObject(str);
								}
							}
							catch (Exception ex)
							{
								TraceTopics.HTMLEditor.warning(ex.Message);
							}
						}
						else
						{
							TraceTopics.HTMLEditor.error("Unable to get IHTMLDocument2 pointer from document.");
						}

						// Focus and click handlers are attached to each new document, so the
						// toolbar stays in sync when the user clicks or focuses into it.
						htmlEditorCtrl.Document.Focusing += OnDocumentFocusing;
						htmlEditorCtrl.Document.Click += OnDocumentClick;
					}
					else
					{
						// Cleared so that Document reports null instead of the previous document.
						_currentDoc = null;
						TraceTopics.HTMLEditor.warning("Failed to set document text in HtmlEditorCtrl control, Document and/or DomDocument is null");
					}
					// Add in the default context menu options
					InitializeDefaultContextMenuItems();
				}
			}
			catch (InvalidComObjectException)
			{
				// This should get thrown when we attempt to disable the HTML Document listener
			}
		}

		/// <summary>
		/// Compares a fresh scan of file: and cid: images and links with _CurrentDocumentImages,
		/// and acts only when the counts differ. If fewer exist, the removed items are raised with
		/// false. If more exist, each item keeps the content ID of a cached item with the same path
		/// (ignoring case) or gets a new one, and the full list is raised with true. Equal counts,
		/// such as one image swapped for another, raise nothing.
		/// </summary>
		private void ProcessImageChanged(System.Windows.Forms.HtmlDocument htmlDocument)
		{
			Guard.ArgumentNotNull(htmlDocument, "htmlDocument");

			// This variable holds the new list of images as they exist in the document.
			var images = CreateContentList(htmlEditorCtrl.Document, false);

			lock (_ImageUpdateSyncObj)
			{
				if (_CurrentDocumentImages != null)
				{
					// Skips when both the scan and the cache are empty; a change from some images
					// to none still counts.
					if (images != null && images.Count > 0 || // A change
						(images != null && images.Count <= 0 && _CurrentDocumentImages.Count > 0)) // A deletion
					{
						if (images.Count != _CurrentDocumentImages.Count)
						{
							if (_CurrentDocumentImages.Count > images.Count)
							{
								// For example, cached {a,b,c} and new {a,c} give {b}, using the
								// items' own equality through Contains.
								var list = _CurrentDocumentImages.Where(content => !images.Contains(content)).ToList();

								// Update the cached records
								_CurrentDocumentImages = images;

								if (OnImagesChanged != null)
								{
									OnImagesChanged(this, new ProcessDocumentEventArgs(GetHtml(), list, false));
								}
							}
							else // This is when we have a new content added.
							{
								// New content added, go through the list, update the current images hash with the new content.
								foreach (var content in images)
								{
									// Get the source and find it in the current document images list.
									var srcPath = content.AttachmentPath;
									var current =
										_CurrentDocumentImages.Find(
											attachment => String.Equals(attachment.AttachmentPath, srcPath, StringComparison.OrdinalIgnoreCase));
									// Keeps existing content IDs stable across edits, so
									// references already handed out stay valid.
									content.ContentID = current == null ? IdGenerator.GenerateContentIdentifier(srcPath) : current.ContentID;
								}
								_CurrentDocumentImages = images;

								if (OnImagesChanged != null)
								{
									OnImagesChanged(this, new ProcessDocumentEventArgs(GetHtml(), _CurrentDocumentImages, true));
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Puts the given font name and pixel size back into the pickers and re-applies them at the
		/// caret.
		/// </summary>
		private void ResetSelectedFonts(string fontName, int fontPixelSize)
		{
			_FontControls[0].CurrentlySelectedFont = fontName;
			_FontSizes[0].CurrentFontPixelSize = fontPixelSize;
			SetSelectedFont();
		}

		// This method allows us to set the selected font for the editor, so any new text entered has this font set
		private void SetSelectedFont()
		{
			// Applies the picker font name and size as commands at the caret, so the next typed or
			// inserted text uses them.
			_FontControls[0].SafeExecCommand();
			_FontSizes[0].SafeExecCommand();
		}

		protected void SetSelectedSpellCheckLanguage(SpellCheckingLanguage language)
		{
			_spellCheckLanguagePicker.CurrentlySelectedSpellCheckLanguage = language;
		}

		/// <summary>
		/// Lets subclasses supply the callback the foreground colour button uses to save custom
		/// colours.
		/// </summary>
		protected void SetForegroundPersistCustomColors(Action<string> persistCustomColors)
		{
			_foregroundColorButton.PersistCustomColorsAction = persistCustomColors;
		}

		/// <summary>
		/// Lets subclasses supply the callback the foreground colour button uses to restore saved
		/// custom colours.
		/// </summary>
		protected void SetForegroundLoadCustomColors(Func<string> loadCustomColors)
		{
			_foregroundColorButton.LoadCustomColorsAction = loadCustomColors;
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Reads a user-chosen file fully into a string and loads it through SetHtml, which
		/// replaces the whole document and focuses the editor. A failure to open shows a localized
		/// message; a failure to read is only logged. StreamReader decodes with UTF-8 unless a
		/// byte-order mark says otherwise.
		/// </summary>
		private void OnImportHtmlClick(object sender, EventArgs e)
		{
			var openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Title = Resources.DIALOG_TITLE;
			openFileDialog1.Filter = Resources.OPEN_FILE_DIALOG_FILTER;
			openFileDialog1.RestoreDirectory = true;

			if (openFileDialog1.ShowDialog(NativeWindow.FromHandle(Handle)) == DialogResult.OK)
			{
				Stream fileStream = null;
				var fileContents = string.Empty;
				try
				{
					fileStream = openFileDialog1.OpenFile();
				}
				catch (Exception ex)
				{
					TraceTopics.HTMLEditor.exception(ex, "The file '{}' could not be opened.", openFileDialog1.FileName);
					LocalizedMessageBox.Show(string.Format(CultureInfo.InvariantCulture, Resources.FileOpen_Error, openFileDialog1.FileName), Resources.MessageBox_Title);
				}
				if (fileStream != null)
				{
					try
					{
						using (var sr = new StreamReader(fileStream))
						{
							fileContents = sr.ReadToEnd();
						}
						TraceTopics.HTMLEditor.note("Read in HTML of '{}'", fileContents);
						SetHtml(fileContents);
					}
					catch (Exception ex)
					{
						TraceTopics.HTMLEditor.exception(ex, "Exception caught trying to read contents of file.");
					}
					finally
					{
						// Covers a failure before the reader took ownership of the stream; closing
						// an already closed stream has no effect.
						fileStream.Close();
					}
				}
			}
		}

		// This starts the timer that checks the state of the toolbar buttons, and to know when the document is complete.
		private void StartUpdateTimer(int ms)
		{
			// A repeated call restarts the existing timer with the new interval instead of
			// creating a second one. Edits arriving every 100 ms therefore keep pushing back
			// Notify's 400 ms tick.
			lock (_UpdateTimeSyncObj)
			{
				if (_UpdateTimer == null)
				{
					_UpdateTimer = new Timer();
					_UpdateTimer.Interval = ms;
					_UpdateTimer.Tick += OnUpdateTimerTick;
					_UpdateTimer.Start();
				}
				else
				{
					_UpdateTimer.Stop();
					_UpdateTimer.Interval = ms;
					_UpdateTimer.Start();
				}
			}
		}

		/// <summary>
		/// Disposes the timer and sets the field to null, so the next StartUpdateTimer creates a
		/// fresh one.
		/// </summary>
		private void StopUpdateTimer()
		{
			lock (_UpdateTimeSyncObj)
			{
				if (_UpdateTimer != null)
				{
					_UpdateTimer.Stop();
					_UpdateTimer.Dispose();
					_UpdateTimer = null;
				}
			}
		}

		/// <summary>
		/// Hover highlight for the blocked-images label; MouseLeave restores the colours
		/// InitializeComponent set.
		/// </summary>
		private void OnBlockImageLabelMouseHover(object sender, EventArgs e)
		{
			lblBlockLabel.BackColor = Color.Orange;
			lblBlockLabel.ForeColor = Color.Black;
		}

		private void OnBlockImageLabelMouseLeave(object sender, EventArgs e)
		{
			lblBlockLabel.BackColor = Color.PeachPuff;
			lblBlockLabel.ForeColor = Color.SteelBlue;
		}

		/// <summary>
		/// Passes the current HTML, the embedded content from SetHtmlWithContent and whether images
		/// exist, and leaves the download decision to subscribers.
		/// </summary>
		private void OnBlockImageLabelClick(object sender, EventArgs e)
		{
			// Fire the event handler to prompt the client to ask if they would like to retrieve the images from the server.
			if (OnImageDownloadRequest != null)
			{
				OnImageDownloadRequest(this, new ProcessDocumentEventArgs(GetHtml(), _DocumentEmbeddedContent, DocumentContentProcessing.HasImages(HtmlDocument)));
			}
		}

		/// <summary>
		/// Used by the Popup handler to re-evaluate each item's Enabled state.
		/// </summary>
		private static void EvaluateItem(ContextMenuItemBase item)
		{
			item.Enabled = item.EvaluateCurrentState();
		}

		/// <summary>
		/// Rebuilt on every load because the default items are bound to the current HtmlDocument,
		/// which SetHtmlInternal replaces each time. Client items from AdditionalContextMenuItems
		/// are appended last.
		/// </summary>
		private void InitializeDefaultContextMenuItems()
		{
			ContextMenuItems.Clear();

			ContextMenuItems.Add(new SeparatorMenuItem());
			ContextMenuItems.Add(new UndoMenuItem(htmlEditorCtrl.Document));
			ContextMenuItems.Add(new SeparatorMenuItem());
			ContextMenuItems.Add(new CutMenuItem(htmlEditorCtrl.Document));
			ContextMenuItems.Add(new CopyMenuItem(htmlEditorCtrl.Document));
			ContextMenuItems.Add(new PasteMenuItem(htmlEditorCtrl.Document));
			ContextMenuItems.Add(new DeleteMenuItem(htmlEditorCtrl.Document));
			ContextMenuItems.Add(new SeparatorMenuItem());
			ContextMenuItems.Add(new SelectAllMenuItem(htmlEditorCtrl.Document));
			if (_ShowSpellCheckMenuOption)
			{
				ContextMenuItems.Add(new SeparatorMenuItem());
				// Kept in a field so Dispose can detach its Click handler.
				_SpellCheckMenuItem = new SpellCheckMenuItem(htmlEditorCtrl.Document);
				_SpellCheckMenuItem.Click += OnSpellCheckClick;
				ContextMenuItems.Add(_SpellCheckMenuItem);
			}

			// Append the addition context menu items after the internal ones.
			foreach (var item in AdditionalContextMenuItems)
			{
				ContextMenuItems.Add(item);
			}
		}

		public IList<ContextMenuItemBase> AdditionalContextMenuItems { get; private set; }

		/// <summary>
		/// Acts only when PerformBrowserOptionImageCheck is on. With image download disabled, the
		/// block label is shown if the document has any img element and hidden if it has none. With
		/// images enabled, the label is hidden.
		/// </summary>
		private void BrowserOptionsCheck()
		{
			if (_PerformBrowserOptionImageCheck)
			{
				// We only test this if it is a client value.
				var ignoreImages = (_BrowserOptions & BrowserOptions.Images) != BrowserOptions.Images;
				if (ignoreImages)
				{
					TraceTopics.HTMLEditor.note("We are blocking images.");
					if (htmlEditorCtrl.Document != null)
					{
						var images = htmlEditorCtrl.Document.GetElementsByTagName("img");

						if (images != null && images.Count > 0)
						{
							TraceTopics.HTMLEditor.note("Blocking Image");
							lblBlockLabel.Visible = true;
							return;
						}
						lblBlockLabel.Visible = false;
						// When no img elements are found, images stay disabled for the current
						// options.
						_BrowserOptions = _BrowserOptions & ~BrowserOptions.Images;
					}
				}
				else
				{
					lblBlockLabel.Visible = false;
				}
			}
		}

		/// <summary>
		/// Creates a list of content descriptions given the document.
		/// </summary>
		/// <param name="document">The current document.</param>
		/// <param name="createContentIdentifiers">Whether content identifiers are generated for content not yet embedded.</param>
		/// <returns></returns>
		private List<IContentAttachment> CreateContentList(System.Windows.Forms.HtmlDocument document, bool createContentIdentifiers)
		{
			// Scans img src values first and anchor href values second, so image entries come
			// before link entries in the list.
			Guard.ArgumentNotNull(document, "document");

			var contentList = new List<IContentAttachment>();

			CreateContentListImpl("src", createContentIdentifiers, contentList, DocumentContentProcessing.GetImgElementCollection(document));
			CreateContentListImpl("href", createContentIdentifiers, contentList, DocumentContentProcessing.GetAnchorElementCollection(document));

			return contentList;
		}

		private void CreateContentListImpl(String tag, bool createContentIdentifiers, List<PELMEDEX.Windows.Forms.Html.Interfaces.IContentAttachment> _contentList, HtmlElementCollection _images)
		{
			// Collects only absolute file: and cid: URIs; http links, relative paths and
			// unparseable values are skipped.
			foreach (HtmlElement element in _images)
			{
				// Get the source path
				var sourcePath = element.GetAttribute(tag);
				// Get the identifier if it has one.
				var contentID = element.GetAttribute("id");
				Uri srcUri;
				// A relative value such as images/a.png fails here and is logged and skipped.
				if (!Uri.TryCreate(sourcePath, UriKind.Absolute, out srcUri))
				{
					TraceTopics.HTMLEditor.warning("Failed to properly create Uri. Source Uri: {}", sourcePath);
					// Skip this one and try the next content identifier.
					continue;
				}
				var isContentId = String.Equals(srcUri.Scheme, "cid", StringComparison.OrdinalIgnoreCase);

				if (srcUri.IsFile || isContentId)
				{
					var contentDescription = String.IsNullOrEmpty(contentID) ? Path.GetFileName(srcUri.GetComponents(UriComponents.Path, UriFormat.SafeUnescaped)) : contentID;

					IContentAttachment mimePart = null;
					if (isContentId)
					{
						// search the attached content to link up the path to the embedded content, using the content ID as a lookup.
						mimePart = _DocumentEmbeddedContent.Find(attachment => srcUri.LocalPath == attachment.ContentID);
					}
					else
					{
						// For file: URIs the local path, such as C:\tmp\pic.png, must equal
						// AttachmentPath exactly; for cid: URIs the LocalPath is compared with
						// ContentID.
						mimePart = _DocumentEmbeddedContent.Find(attachment => srcUri.LocalPath == attachment.AttachmentPath);
					}

					// retrieve the content
					var contentIdentifier = (mimePart != null) ? mimePart.ContentID :
						createContentIdentifiers ? IdGenerator.GenerateContentIdentifier(sourcePath) :
						String.Empty;

					// block is for tracking the information for displayed images in the viewer.

					var contentSource = (mimePart != null && isContentId) && mimePart.AttachmentPath != null ? mimePart.AttachmentPath : srcUri.LocalPath;

					// The identifier comes from the matching attachment's ContentID, else a
					// generated one when requested, else an empty string. The source is the
					// attachment's own path for cid: matches and the URI's local path otherwise.
					_contentList.Add(new ContentAttachment(contentSource, contentIdentifier, contentDescription));
				}
			}
		}

		/// <summary>
		/// Resizes each command button's image and the strip's scaling size together, so icons and
		/// layout match.
		/// </summary>
		public void SetIconSize(Size size)
		{
			foreach (var button in _CommandButtons)
			{
				if (button != null)
				{
					button.SetIconSize(size);
				}
			}
			htmlToolstrip.ImageScalingSize = size;
		}

		// ReSharper restore ConvertClosureToMethodGroup

		/// <summary>
		/// Accepts or denies a dataobject for a drag n drop operation.
		/// </summary>
		/// <param name="dataObject">Data Type being drug from source.</param>
		/// <returns>False to deny the action.</returns>
		public virtual bool DropAllowed(DataObject dataObject)
		{
			// Refuses everything in read-only mode; otherwise it accepts virtual files, file
			// lists, bitmaps or any text. DragOver maps the result to Copy or None, and subclasses
			// can override it to narrow what is accepted.
			if (dataObject == null)
			{
				return false;
			}
			if (ReadOnlyMode)
			{
				return false;
			}

			// A string payload counts even when ContainsText reports false.
			var link = (string)dataObject.GetData(typeof(string));
			return
				dataObject.GetDataPresent("FileGroupDescriptor") ||
				dataObject.ContainsFileDropList() ||
				dataObject.ContainsImage() ||
				dataObject.ContainsText() ||
				!(String.IsNullOrEmpty(link));
		}

		/// <summary>
		/// Delegates to SearchReplace from startPosition. With no document it logs under the
		/// spell-check trace topic and returns false.
		/// </summary>
		public bool StringReplace(int startPosition, string stringToReplace, string replacementString, bool matchWholeWord, bool matchCase)
		{
			if (htmlEditorCtrl.Document != null)
			{
				var doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
				return SearchReplace.Replace(doc2, stringToReplace, matchWholeWord, matchCase, replacementString, startPosition);
			}

			TraceTopics.SpellCheck.error("The HTML Document is null.  Unable to replace ({}) with ({})", stringToReplace, replacementString);
			return false;
		}

		/// <summary>
		/// Does nothing when there is no document.
		/// </summary>
		public void StringReplaceAll(string stringToReplace, string replacementString, bool matchWholeWord, bool matchCase)
		{
			if (htmlEditorCtrl.Document != null)
			{
				var doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
				SearchReplace.ReplaceAll(doc2, stringToReplace, matchWholeWord, matchCase, replacementString);
			}
		}

		/// <summary>
		/// Applies the picker font first. The HTML is then passed through the image converter and
		/// inserted at the selection with the picker's font name and pixel size, with optional
		/// selection and line-break replacement.
		/// </summary>
		public void InsertText(string textToInsert, bool selectInsertedText, bool replaceLineBreaks)
		{
			using (TraceTopics.HTMLEditor.scope("InsertText():'{}' Replace Line Breaks:'{}'", textToInsert, replaceLineBreaks))
			{
				Guard.ArgumentNotNull(textToInsert, "textToInsert");
				if (htmlEditorCtrl.Document != null)
				{
					// The document is captured before the executor runs, so the insertion targets
					// the document that was current at call time.
					IHTMLDocument2 _doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
					// Need to set the font before we put any text in the document.
					SetSelectedFont();

					// Running in a UI Thread has lend to UI locks. Use the async.
					_executor.Execute(
						// Pre-Process operation
						() =>
						{
							textToInsert = _imageConverter.ConvertHtml(textToInsert);
						},
						// Post-Process operation
						() =>
						{
							// The picker values are read when this step runs, not when InsertText
							// was called.
							Helpers.InsertText(_doc2, selectInsertedText, textToInsert, replaceLineBreaks, _FontControls[0].CurrentlySelectedFont, _FontSizes[0].CurrentFontPixelSize);
						},
						null,
						System.Threading.SynchronizationContext.Current);
				}
			}
		}

		/// <summary>
		/// Calls Helpers.ClearActiveWord on the document before inserting, without selection or
		/// line-break replacement.
		/// </summary>
		public void InsertWithReplacement(string textToInsert)
		{
			if (htmlEditorCtrl.Document == null) return;

			var doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
			Helpers.ClearActiveWord(doc2);
			InsertText(textToInsert, false, false);
		}

		/// <summary>
		/// Unlike InsertText, this runs directly, without the executor or image conversion, and
		/// uses the caller's font face and size instead of the pickers.
		/// </summary>
		public void InsertBodyText(string textToInsert, bool selectInsertedText, string fontFace, int fontSize)
		{
			IHTMLDocument2 doc2;
			using (TraceTopics.HTMLEditor.scope("InsertText():'{}'", textToInsert))
			{
				Guard.ArgumentNotNull(textToInsert, "textToInsert");
				if (htmlEditorCtrl.Document != null)
				{
					doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
					SetSelectedFont();
					if (doc2 != null)
					{
						Helpers.InsertBodyText(doc2, selectInsertedText, textToInsert, fontFace, fontSize);
					}
				}
			}
		}

		/// <summary>
		/// Uses the picker values and then restores them after the insertion, so the pickers and
		/// the caret keep the fonts from before.
		/// </summary>
		public void InsertBodyText(string textToInsert, bool selectInsertedText)
		{
			IHTMLDocument2 doc2;
			string fontFace;
			int fontSize;
			using (TraceTopics.HTMLEditor.scope("InsertText():'{}'", textToInsert))
			{
				Guard.ArgumentNotNull(textToInsert, "textToInsert");
				if (htmlEditorCtrl.Document != null)
				{
					doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
					// Need to set the font before we put any text in the document.
					SetSelectedFont();
					fontFace = _FontControls[0].CurrentlySelectedFont;
					fontSize = _FontSizes[0].CurrentFontPixelSize;
					if (doc2 != null)
					{
						Helpers.InsertBodyText(doc2, selectInsertedText, textToInsert, fontFace, fontSize);
						ResetSelectedFonts(fontFace, fontSize);
					}
				}
			}
		}


		/// <summary>
		/// Two-argument variant without the line-break flag; when the DOM document is not an
		/// IHTMLDocument2 it skips the executor entirely.
		/// </summary>
		public void InsertText(string textToInsert, bool selectInsertedText)
		{
			using (TraceTopics.HTMLEditor.scope("InsertText():'{}'", textToInsert))
			{
				Guard.ArgumentNotNull(textToInsert, "textToInsert");
				if (htmlEditorCtrl.Document != null)
				{
					var doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
					SetSelectedFont();
					// Inset client HTML
					if (doc2 != null)
					{
						// Running in a UI Thread has lend to UI locks. Use the async.
						_executor.Execute(
							// Pre-Process operation
							() =>
							{
								textToInsert = _imageConverter.ConvertHtml(textToInsert);
							},
							// Post-Process operation
							() =>
							{
								Helpers.InsertText(doc2, selectInsertedText, textToInsert, _FontControls[0].CurrentlySelectedFont, _FontSizes[0].CurrentFontPixelSize);
							},
							null,
							System.Threading.SynchronizationContext.Current);
					}
				}
			}
		}

		/// <summary>
		/// Re-displays the current document with its attachments. It enables images, rechecks the
		/// block label, rewrites cid: references to src paths from the attachments and rebuilds the
		/// image list with generated identifiers. It then pumps messages with DoEvents until the
		/// browser reports Complete, so other UI events can run during the call.
		/// </summary>
		public void ResetHtmlContent(List<IContentAttachment> contentAttachments)
		{
			using (TraceTopics.HTMLEditor.scope("SetHtmlWithContent"))
			{
				Guard.ArgumentNotNull(contentAttachments, "contentAttachments");

				if (htmlEditorCtrl.Document == null)
				{
					// Throws instead of returning, because there is no document to rewrite.
					throw new Exception(Resources.ErrorHtmlControlNullDocument);
				}

				EnableImageDisplay();
				BrowserOptionsCheck();

				// Convert the cid tags to SRC tags
				DocumentContentProcessing.ConvertCidToSrc(htmlEditorCtrl.Document, contentAttachments);
				// This is here to ensure that we have the correct content in case some one decides to change a paramater
				_CurrentDocumentImages = CreateContentList(htmlEditorCtrl.Document, true);

				while (htmlEditorCtrl.ReadyState != WebBrowserReadyState.Complete)
				{
					Application.DoEvents();
				}
			}
		}

		/// <summary>
		/// The embedded list is cleared before loading and filled afterwards, so it is empty while
		/// SetHtmlInternal runs; lookups see the new attachments only after this method returns.
		/// </summary>
		public void SetHtmlWithContent(string html, List<IContentAttachment> contentAttachments)
		{
			using (TraceTopics.HTMLEditor.scope("SetHtmlWithContent"))
			{
				Guard.ArgumentNotNull(html, "html");
				Guard.ArgumentNotNull(contentAttachments, "contentAttachments");
				if (_DocumentEmbeddedContent == null)
				{
					_DocumentEmbeddedContent = new List<IContentAttachment>();
				}
				_DocumentEmbeddedContent.Clear();
				SetHtmlInternal(html);

				Focus();
				_DocumentEmbeddedContent.AddRange(contentAttachments);
			}
		}

		/// <summary>
		/// Passes header and footer tables, the user name and the read-only flag to PrintSupport;
		/// nothing happens without a document.
		/// </summary>
		public void Print(Hashtable emailHeaderText, Hashtable footerEmailText, string userName, bool showPrintDialog, bool showPreview)
		{
			if (htmlEditorCtrl.Document != null)
			{
				PrintSupport.Print(htmlEditorCtrl, emailHeaderText, footerEmailText, userName, showPrintDialog, showPreview, ReadOnlyMode);
			}
		}

		public void Print(bool showPrintDialog, bool showPreview)
		{
			if (htmlEditorCtrl.Document != null)
			{
				PrintSupport.Print(htmlEditorCtrl.Document.DomDocument, showPrintDialog, showPreview);
			}
		}

		/// <summary>
		/// Loads an empty document and applies justification that matches RightToLeft.
		/// </summary>
		public void PrepareFreshDocument()
		{
			SetHtml(string.Empty);
			ApplyJustification();
		}

		public void SetHtml(string html)
		{
			SetHtml(html, true);
		}

		/// <summary>
		/// Loads the HTML through SetHtmlInternal and then, if asked, focuses the user control.
		/// </summary>
		public void SetHtml(string html, bool shouldFocus)
		{
			SetHtmlInternal(html);
			if (shouldFocus)
			{
				Focus();
			}
		}

		public bool FocusOnDocumentComplete { get; set; }

		/// <summary>
		/// Saves the live document with IPersistStreamInit into an HGLOBAL stream, copies the byte
		/// count reported by Stat out under GlobalLock, decodes it as UTF-8 and passes the result
		/// through XmlSanitizingStringReader. A COM failure is logged and gives an empty string.
		/// </summary>
		public string GetHtml()
		{
			using (TraceTopics.HTMLEditor.scope("GetHtml"))
			{
				var html = string.Empty;
				System.Runtime.InteropServices.ComTypes.IStream stream = null;
				try
				{
					IHTMLDocument2 doc2 = null;
					if (htmlEditorCtrl.Document != null)
					{
						TraceTopics.HTMLEditor.verbose("Creating IHTMLDocument2.");
						doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
					}

					if (doc2 != null)
					{
						// The title and charset are written to the live document before saving;
						// the UTF-8 charset matches the decoding below.
						doc2.title = HttpUtility.HtmlEncode(doc2.title);
						doc2.charset = Encoding.UTF8.WebName;

						TraceTopics.HTMLEditor.verbose("Creating IPersistStreamInit from IHTMLDocument2");
						var persistStream = (Interfaces.IPersistStreamInit)doc2;

						TraceTopics.HTMLEditor.verbose("Creating stream.");
						// IntPtr.Zero lets the stream allocate its own memory, and true frees that
						// memory when the stream is released in the finally block.
						Win32Methods.CreateStreamOnHGlobal(IntPtr.Zero, Convert.ToInt32(true), out stream);

						TraceTopics.HTMLEditor.verbose("Saving stream to PersistStreamInit");
						persistStream.Save(stream, true);

						System.Runtime.InteropServices.ComTypes.STATSTG statistics;
						stream.Stat(out statistics, 1);
						var size = (int)statistics.cbSize;
						var buffer = new byte[size];

						IntPtr hGlobal;
						Win32Methods.GetHGlobalFromStream(stream, out hGlobal);
						// GlobalLock returns a pointer to the movable memory. Bytes are copied
						// only when locking succeeds; otherwise html stays empty.
						var pointer = Win32Methods.GlobalLock(hGlobal);
						if (pointer != IntPtr.Zero)
						{
							Marshal.Copy(pointer, buffer, 0, size);
							Win32Methods.GlobalUnlock(hGlobal);

							TraceTopics.HTMLEditor.verbose("Reading stream into string using Encoding:{}", Encoding.UTF8);
							using (var reader = new StreamReader(new MemoryStream(buffer), Encoding.UTF8))
							{
								html = reader.ReadToEnd();
							}
						}
					}
				}
				catch (Exception ex)
				{
					TraceTopics.HTMLEditor.exception(ex);
				}
				finally
				{
					if (stream != null)
					{
						Marshal.ReleaseComObject(stream);
					}
				}

				TraceTopics.HTMLEditor.verbose("returning html Text:'{}'", html);
				return new XmlSanitizingStringReader(html).ReadToEnd();
			}
		}

		/// <summary>
		/// Returns the first body element's inner HTML, or an empty string when there is no
		/// document, body or inner HTML.
		/// </summary>
		public string GetBodyHtml()
		{
			if (htmlEditorCtrl.Document == null)
			{
				TraceTopics.HTMLEditor.warning("null document, unable to get body text.");
				return string.Empty;
			}

			var bodies = htmlEditorCtrl.Document.GetElementsByTagName("body");
			if (bodies.Count <= 0)
			{
				return string.Empty;
			}

			var body = bodies[0];
			if (body == null || body.InnerHtml == null)
			{
				return string.Empty;
			}

			return new XmlSanitizingStringReader(body.InnerHtml).ReadToEnd();
		}

		/// <summary>
		/// Called from MSHTML callbacks, the timer and click handlers. When called off the UI
		/// thread it marshals with a blocking Invoke, then refreshes every font picker, command
		/// button, size picker and menu item.
		/// </summary>
		public void UpdateHtmlEditorUI()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(UpdateHtmlEditorUI));
				return;
			}

			foreach (var fontControl in _FontControls)
			{
				fontControl.UpdateState();
			}
			foreach (var button in _CommandButtons)
			{
				button.UpdateState();
			}
			foreach (var fontSize in _FontSizes)
			{
				fontSize.UpdateState();
			}
			foreach (var menuItem in _MenuItems)
			{
				menuItem.UpdateState();
			}
		}

		/// <summary>
		/// Gets any selected text, HTMLText, or Text.
		/// </summary>
		/// <param name="bTopLevel"></param>
		/// <param name="ReturnAsHTML"></param>
		/// <returns></returns>
		public string GetSelectedText(bool bTopLevel, bool ReturnAsHTML)
		{
			// Returns an empty string unless bTopLevel is true, since only then is the document
			// fetched. A selection of type none or control also gives an empty string; otherwise
			// the text range's HTML or plain text is returned.
			if (htmlEditorCtrl == null)
			{
				return String.Empty;
			}

			IHTMLDocument2 doc2 = null;
			Interfaces.IHTMLSelectionObject selObject = null;
			IHTMLTxtRange range = null;

			if (bTopLevel)
			{
				if (htmlEditorCtrl.Document != null)
				{
					doc2 = htmlEditorCtrl.Document.DomDocument as IHTMLDocument2;
				}
			}

			if (doc2 == null || doc2.selection == null)
			{
				return String.Empty;
			}

			selObject = doc2.selection as Interfaces.IHTMLSelectionObject;

			if (selObject == null)
			{
				return String.Empty;
			}

			if (selObject.EventType == "none" || selObject.EventType == "control")
			{
				return String.Empty;
			}

			range = selObject.createRange() as IHTMLTxtRange;

			if (range == null)
			{
				return String.Empty;
			}

			return ReturnAsHTML ? range.htmlText : range.text;
		}


		/// <summary>
		/// Calls back on the calling thread with the final HTML and content. With images, src
		/// references are rewritten to cid: form and the referenced content is returned; without
		/// images, plain GetHtml output is sent with an empty list. The callback runs in finally,
		/// so it still fires after a logged failure, with whatever HTML was produced.
		/// </summary>
		public void GetHtmlWithContent(GetDocHtmlWithContentDelegate callbackDelegate)
		{
			using (TraceTopics.HTMLEditor.scope("GetHtmlWithContent"))
			{
				Guard.ArgumentNotNull(callbackDelegate, "callbackDelegate");
				var documentContent = new List<IContentAttachment>();
				var resultsHtml = string.Empty;

				// Test to see if we have images, if we don't do not process the document at all..
				var hasImages = DocumentContentProcessing.HasImages(htmlEditorCtrl.Document);

				try
				{
					if (hasImages)
					{
						// Build the document and background imagery
						documentContent = _documentContentProcessing.ConvertHtmlMarkupAndGetContent(GetHtml(),
																									_CurrentDocumentImages,
																									DocumentContentProcessing.Direction.SrcToCid,
																									DisableScripts,
																									out resultsHtml);
					}
					else
					{
						// Otherwise we dont have any images so just say the documents
						resultsHtml = GetHtml();
					}

					TraceTopics.HTMLEditor.verbose("Content Length:{}", documentContent.Count);
					TraceTopics.HTMLEditor.verbose("Document Text:'{}'", resultsHtml);
				}
				catch (Exception ex)
				{
					TraceTopics.HTMLEditor.exception(ex);
				}
				finally
				{
					var args = new ProcessDocumentEventArgs(resultsHtml, documentContent, hasImages);
					callbackDelegate(this, args);
				}
			}
		}

		/// <summary>
		/// The language combo is hidden when the list is empty.
		/// </summary>
		public void SetSpellCheckingLanguages(IList<SpellCheckingLanguage> languages)
		{
			_spellCheckLanguagePicker.Languages = languages;
			spellCheckLanguageCombo.Visible = languages.Count > 0;
		}

		/// <summary>
		/// Appended after the spell-check combo, at the end of the strip.
		/// </summary>
		public void AddToolStripItem(ToolStripItem item)
		{
			htmlToolstrip.Items.Add(item);
		}

		/// <summary>
		/// Guarded by _isDisposed so it runs once. Managed parts go first: handlers are detached,
		/// wrappers disposed, COM document references released and the browser control disposed.
		/// Then base.Dispose runs, and the OLE object is closed, unhooked from this client site and
		/// released; an InvalidComObjectException there means it was already released.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_isDisposed)
			{
				return;
			}
			_isDisposed = true;

			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (_UpdateTimer != null)
				{
					_UpdateTimer.Tick -= OnUpdateTimerTick;
				}

				if (_SpellCheckMenuItem != null)
				{
					_SpellCheckMenuItem.Click -= OnSpellCheckClick;
				}

				if (importHtml != null)
				{
					importHtml.Click -= OnImportHtmlClick;
				}

				if (_CommandButtons != null)
				{
					foreach (var button in _CommandButtons)
					{
						button.Dispose();
					}
					_CommandButtons.Clear();
				}

				if (_FontControls != null)
				{
					foreach (var fontControl in _FontControls)
					{
						fontControl.Dispose();
					}
					_FontControls.Clear();
					_FontControls = null;
				}

				if (_FontSizes != null)
				{
					foreach (var fontSize in _FontSizes)
					{
						fontSize.Dispose();
					}
					_FontSizes.Clear();
					_FontSizes = null;
				}

				if (_spellCheckLanguagePicker != null)
				{
					_spellCheckLanguagePicker.SelectedSpellCheckingLanguageChanged -= OnSpellCheckingLanguageChanged;
					_spellCheckLanguagePicker.Dispose();
				}

				if (_contextMenuItems != null)
				{
					foreach (var item in _contextMenuItems)
					{
						item.Dispose();
					}
					_contextMenuItems.Clear();
				}

				// The handler is removed before the menu is disposed, so no Popup callback reaches
				// a half-disposed editor.
				CurrentContextMenu.Popup -= OnCurrentContextMenuPopup;
				CurrentContextMenu.Dispose();

				if (_CurrentMarkupContainer != null)
				{
					Marshal.ReleaseComObject(_CurrentMarkupContainer);
					_CurrentMarkupContainer = null;
				}

				if (_currentDoc != null)
				{
					Marshal.ReleaseComObject(_currentDoc);
					_currentDoc = null;
				}

				if (_previousDoc != null)
				{
					Marshal.ReleaseComObject(_previousDoc);
					_previousDoc = null;
				}

				if (_displayLinkFont != null)
				{
					_displayLinkFont.Dispose();
					_displayLinkFont = null;
				}

				if (htmlEditorCtrl != null)
				{
					try
					{
						htmlEditorCtrl.Navigated -= OnHtmlEditorNavigated;
						if (htmlEditorCtrl.Document != null)
						{
							htmlEditorCtrl.Document.Focusing -= OnDocumentFocusing;
							htmlEditorCtrl.Document.Click -= OnDocumentClick;
						}
						htmlEditorCtrl.Dispose();
					}
					catch (InvalidComObjectException)
					{
						// The document has already been released.
					}
				}
			}

			try
			{
				base.Dispose(disposing);

				if (_activeXInstance != null)
				{
					_activeXInstance.Close(1);
					// Clearing the client site removes MSHTML's reference back to this control
					// before the COM object is released.
					_activeXInstance.SetClientSite(null);
					Marshal.ReleaseComObject(_activeXInstance);
					_activeXInstance = null;
				}

				if (_activeXControl != null)
				{
					Marshal.ReleaseComObject(_activeXControl);
					_activeXControl = null;
				}
			}
			catch (InvalidComObjectException)
			{
				// The ActiveX instance has already been released.
			}
			catch (Exception ex)
			{
				TraceTopics.HTMLEditor.exception(ex);
			}
		}

		#region Event Handlers

		private void OnHtmlEditorStatusTextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Returns whether the click was used as a Ctrl+click on a link.
		/// </summary>
		private bool OnHtmlDocumentElementClick(IHTMLEventObj pEvtObj)
		{
			return ProcessControlKeyMouseClick(pEvtObj);
		}

		/// <summary>
		/// Only Control on its own counts, not Ctrl+Shift. A click on an anchor is passed to
		/// Helpers.HandleAnchorElementClick and reported as handled.
		/// </summary>
		private bool ProcessControlKeyMouseClick(IHTMLEventObj pEvtObj)
		{
			if (ModifierKeys == Keys.Control)
			{
				var anchor = Helpers.GetAnchorElement(pEvtObj.srcElement);
				if (anchor == null)
				{
					return false;
				}

				Helpers.HandleAnchorElementClick(anchor, htmlEditorCtrl.Document);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Undoes OnMouseOverEvent: it restores the arrow cursor, sends the hand command with a
		/// null value and hides the popup.
		/// </summary>
		private void OnDocumentMouseOutEvent(IHTMLEventObj eventObject)
		{
			var anchor = Helpers.GetAnchorElement(eventObject.srcElement);
			if (anchor == null)
			{
				return;
			}

			if (htmlEditorCtrl.Document != null)
			{
				this.Cursor = Cursors.Arrow;
				InternalExecCommand.Execute(htmlEditorCtrl.Document.DomDocument, (uint)COMMAND_IDS.IDM_HAND, Convert.ToUInt32(false), null, null);
			}
			HtmlPopup.HidePopup();
		}

		/// <summary>
		/// Exceptions thrown by subscribers are logged, not passed on.
		/// </summary>
		private void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				try
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
				catch (Exception ex)
				{
					TraceTopics.HTMLEditor.exception(ex, "Exception caught firing property changed from string append value source builder.");
				}
			}
		}

		/// <summary>
		/// Raises OnHtmlDocumentClick and then refreshes toolbar state for the new caret position.
		/// </summary>
		private void OnDocumentClick(object sender, HtmlElementEventArgs e)
		{
			EventsHelper.Raise(OnHtmlDocumentClick, this, EventArgs.Empty);
			UpdateHtmlEditorUI();
		}

		// ReSharper disable UnusedParameter.Local
		private void OnDocumentFocusing(object sender, HtmlElementEventArgs e)
		{
			UpdateHtmlEditorUI();
		}
		// ReSharper restore UnusedParameter.Local

		private void OnCurrentContextMenuPopup(object sender, EventArgs e)
		{
			// Re-evaluates Enabled state every time the menu pops up, including when other code
			// shows it through CurrentContextMenu.
			ContextMenuItems.ForEach(EvaluateItem);
		}

		private void OnSpellCheckClick(object sender, EventArgs e)
		{
			if (OnSpellCheckRequest != null)
			{
				OnSpellCheckRequest(this, e);
			}
		}

		// ReSharper disable UnusedParameter.Local
		private void OnHtmlEditorNavigated(object sender, WebBrowserNavigatedEventArgs e)
		// ReSharper restore UnusedParameter.Local
		{
			// Each navigation, including the about:blank load in SetHtmlInternal, starts polling
			// every 200 ms until the document is Complete.
			StartUpdateTimer(200);
		}

		/// <summary>
		/// Stops the timer once the browser control is disposing or has finished loading. The
		/// toolbar update runs on every tick, including the one that stops the timer.
		/// </summary>
		private void OnUpdateTimerTick(object sender, EventArgs e)
		{
			// protect for race conditions....
			if (htmlEditorCtrl.IsDisposed || htmlEditorCtrl.Disposing)
			{
				StopUpdateTimer();
			}
			else if (htmlEditorCtrl.Handle != IntPtr.Zero && htmlEditorCtrl.ReadyState == System.Windows.Forms.WebBrowserReadyState.Complete)
			{
				StopUpdateTimer();
			}
			// updates the ui
			UpdateHtmlEditorUI();
		}

		/// <summary>
		/// Applies the justification at once when _documentCompleted is set. It also subscribes a
		/// one-shot handler that applies it on the next DocumentCompleted and then unsubscribes
		/// itself.
		/// </summary>
		protected void ApplyJustification()
		{
			if (_documentCompleted)
			{
				ApplyJustificationNow();
			}

			htmlEditorCtrl.DocumentCompleted += ApplyJustificationOnCompletion;
		}

		private void ApplyJustificationOnCompletion(object sender, WebBrowserDocumentCompletedEventArgs args)
		{
			htmlEditorCtrl.DocumentCompleted -= ApplyJustificationOnCompletion;
			ApplyJustificationNow();
		}

		/// <summary>
		/// Uses JustifyLeft normally and JustifyRight when RightToLeft is Yes. It runs against
		/// _currentDoc, so a document must already have been loaded.
		/// </summary>
		private void ApplyJustificationNow()
		{
			var textCommand = "JustifyLeft";

			//"RightToLeft" can be an intuitive name when you have an RTL locale, but can also be misleading since it sounds a lot like "align to right"  
			//More accurately, we have a directionality of text, charset, and justification.  LTR/RTL generally map to directional and justification, but  
			//not necessarily--we just happen to use LTR always have the two as the same.
			if (RightToLeft == RightToLeft.Yes)
			{
				textCommand = "JustifyRight";
			}

			_currentDoc.execCommand(textCommand, false, null);
		}

		/// <summary>
		/// Ignores a null selection or one without an id; otherwise it hands the language to the
		/// virtual hook.
		/// </summary>
		private void OnSpellCheckingLanguageChanged(object sender, EventArgs e)
		{
			var language = _spellCheckLanguagePicker.CurrentlySelectedSpellCheckLanguage;
			if (language == null || String.IsNullOrEmpty(language.Id))
			{
				TraceTopics.HTMLEditor.verbose("No selected language.  Taking no action.");
				return;
			}

			SetCurrentSpellCheckingLanguage(language);
		}

		protected virtual void SetCurrentSpellCheckingLanguage(SpellCheckingLanguage language)
		{
			// Due to the partial implementation, often clients need to do nothing in this method.
		}

		#endregion

		#endregion

		#region Interface Methods and Events

		// This is a data binding for when properties are changed.
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called by MSHTML when the document changes. It runs the subclass hook, compares the
		/// images, raises OnHtmlTextChanged once per latch and then restarts the update timer at
		/// 400 ms, even if something failed.
		/// </summary>
		public void Notify()
		{
			if (_currentDoc != null)
			{
				try
				{
					OnHTMLChanged(_currentDoc);
					ProcessImageChanged(htmlEditorCtrl.Document);

					// The latch is set only when someone is subscribed, so a handler attached
					// later still receives the next change.
					if (!_TextHasChanged && OnHtmlTextChanged != null)
					{
						_TextHasChanged = true;
						OnHtmlTextChanged(this, EventArgs.Empty);
					}
				}
				catch (Exception ex)
				{
					TraceTopics.HTMLEditor.exception(ex);
				}
				StartUpdateTimer(400);
			}
		}

		/// <summary>
		/// Subclass hook run at the start of each Notify, before the image comparison.
		/// </summary>
		public virtual void OnHTMLChanged(IHTMLDocument2 pDoc)
		{
		}

		/// <summary>
		/// MSHTML reads DLCONTROL through the client site's IDispatch; this DispId routes that
		/// request to the current BrowserOptions flags.
		/// </summary>
		[DispId((int)DISPID.DISPID_AMBIENT_DLCONTROL)]
		public virtual int IDispatch_Invoke_Handler()
		{
			return (int)_BrowserOptions;
		}
		#endregion

		#region IOleClientSite implementation

		/// <summary>
		/// Minimal client site: ShowObject reports success and the other members decline with
		/// E_NOTIMPL.
		/// </summary>
		public int SaveObject()
		{
			return (int)HRESULT.E_NOTIMPL;
		}
		public int GetMoniker(int dwAssign, int dwWhichMoniker, out object moniker)
		{
			moniker = null;
			return (int)HRESULT.E_NOTIMPL;
		}
		public int GetContainer(out object container)
		{
			container = null;
			return (int)HRESULT.E_NOTIMPL;
		}
		public int ShowObject()
		{
			return (int)HRESULT.S_OK;
		}

		public int OnShowWindow(int fShow)
		{
			return (int)HRESULT.E_NOTIMPL;
		}

		public int RequestNewObjectLayout()
		{
			return (int)HRESULT.E_NOTIMPL;
		}

		#endregion

		// ReSharper disable RedundantNameQualifier
		// ReSharper disable InconsistentNaming
		private void spellCheckLanguageCombo_DropDown(object sender, EventArgs e)
		{
			// Widens the drop-down to the widest item text, measured in the combo's font, but
			// never narrower than the box. For example, a 120-pixel box whose longest item
			// measures 163.4 gets 163.
			var comboBox = sender as ToolStripComboBox;
			if (comboBox == null || comboBox.ComboBox == null)
			{
				return;
			}

			using (var graphics = comboBox.ComboBox.CreateGraphics())
			{
				var maxWidth = comboBox.Width;
				foreach (var item in comboBox.Items)
				{
					var itemWidth = (int)graphics.MeasureString(item.ToString(), comboBox.Font).Width;
					if (itemWidth > maxWidth)
					{
						maxWidth = itemWidth;
					}
				}
				comboBox.DropDownWidth = maxWidth;
			}
		}
		// ReSharper restore RedundantNameQualifier
		// ReSharper restore InconsistentNaming
	}
}
