/*
 * Registers an edit designer with an MSHTML document through the document's edit services, so the
 * editor calls the four IHTMLEditDesigner methods for editing events. Activate looks up the edit
 * services with QueryService on the document and adds this object; Deactivate repeats the lookup
 * on the stored document and removes it. Each handler returns S_FALSE, so editing carries on as
 * usual.
 */
using System;
using System.Runtime.InteropServices;

namespace PELMEDEX.Windows.Forms.Html
{
	public class HTMLEditDesigner : Interfaces.IHTMLEditDesigner
	{
		// S_OK should be used if the method sinks the event to stop further event sinking and bubbling.
		const int S_OK = 0;

		// S_FALSE should be used if editing is to continue as usual.
		const int S_FALSE = 1;

		/// <summary>
		/// Set by ActivateEditDesigner and used by DeactivateEditDesigner; null until activation is
		/// attempted.
		/// </summary>
		private mshtml.IHTMLDocument2 _HTMLDocument2;

		/// <summary>
		/// Passed by ref to QueryService, which rules out declaring them readonly.
		/// </summary>
		static Guid SID_SHTMLEditServices = new Guid("3050f7f9-98b5-11cf-bb82-00aa00bdce0b");
		static Guid IID_IHTMLEditServices = new Guid("3050f663-98b5-11cf-bb82-00aa00bdce0b");


		public bool DeactivateEditDesigner()
		{
			// Stays false when there is no stored document, the document is not a service
			// provider, or no edit services are returned.
			bool retValue = false;

			if (null != _HTMLDocument2)
			{
				var pServiceProvider = _HTMLDocument2 as Interfaces.IServiceProvider;

				if (null != pServiceProvider)
				{
					IntPtr ppvObject = IntPtr.Zero;
					pServiceProvider.QueryService(ref SID_SHTMLEditServices, ref IID_IHTMLEditServices, out ppvObject);

					if (ppvObject != IntPtr.Zero)
					{
						var pEditServices = Marshal.GetObjectForIUnknown(ppvObject) as Interfaces.IHTMLEditServices;
						if (null != pEditServices)
						{
							pEditServices.RemoveDesigner(this);
							return true;
						}
					}
				}
			}

			return retValue;
		}

		public bool ActivateEditDesigner(mshtml.IHTMLDocument2 document2)
		{
			Guard.ArgumentNotNull(document2, "document2");


			bool retValue = false;

			// Stored before the lookups, so Deactivate targets this document even when activation
			// returned false.
			_HTMLDocument2 = document2;

			var pServiceProvider = document2 as Interfaces.IServiceProvider;

			if (null != pServiceProvider)
			{
				IntPtr ppvObject = IntPtr.Zero;

				pServiceProvider.QueryService(ref SID_SHTMLEditServices, ref IID_IHTMLEditServices, out ppvObject);

				if (ppvObject != IntPtr.Zero)
				{
					var pEditServices = Marshal.GetObjectForIUnknown(ppvObject) as Interfaces.IHTMLEditServices;
					if (null != pEditServices)
					{
						pEditServices.AddDesigner(this);

						return true;
					}
				}
			}


			return retValue;
		}

		#region IHTMLEditDesigner Members

		public int PreHandleEvent(int inEvtDispId, mshtml.IHTMLEventObj pIEventObj)
		{
			return S_FALSE;
		}

		public int PostHandleEvent(int inEvtDispId, mshtml.IHTMLEventObj pIEventObj)
		{
            return S_FALSE;
		}

		public int TranslateAccelerator(int inEvtDispId, mshtml.IHTMLEventObj pIEventObj)
		{
			return S_FALSE;
		}

		public int PostEditorEventNotify(int inEvtDispId, mshtml.IHTMLEventObj pIEventObj)
		{
			return S_FALSE;
		}

		#endregion
	}
}
