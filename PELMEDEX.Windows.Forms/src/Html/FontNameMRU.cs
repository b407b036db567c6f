/*
 * Keeps a most-recently-used list of font names, newest first, and stores it as an XML-serialized
 * List<string> in mruList_{listName}.mru in the user's isolated storage for the assembly. Add and
 * Clear trim the list to MaxLimit and raise OnListChanged, while Load replaces the list from the
 * file and trims it without raising the event. List returns the MRU names, then the separator,
 * then the installed font families, so one drop-down can show both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;


namespace PELMEDEX.Windows.Forms.Html
{
	public class FontNameMRU : IMRUList< string >
	{
		private const string _MRUFilter = "*.mru";
		/// <summary>
		/// Marks the boundary between the MRU names and the installed fonts in List; Add ignores
		/// it, compared case-insensitively.
		/// </summary>
		private const string _Separator = "----------";

		#region Fields

		private List<string> _MruItemsList;
		private readonly List<string> _BaseInstalledFonts;
		private readonly string _FileName;
		private readonly Threading.ReaderWriterSpinLock _MruListLock;

		private string _ListName;
		private int _MaxLimit = 10;

		#endregion

		#region Constructors
		/// <summary>
		/// A maxLimit of zero or less keeps the default of 10. Installed families are read once
		/// here and named in the current UI culture, so fonts installed later are not listed.
		/// </summary>
		public FontNameMRU(string listName, int maxLimit)
			: this()
		{
			Guard.ArgumentNotNull(listName, "listName");

			_ListName = listName;

			_MaxLimit = (maxLimit <= 0) ? _MaxLimit : maxLimit;

			_FileName = string.Format( "mruList_{0}.{1}", _ListName, "mru" );

			var installedFonts = new InstalledFontCollection();

            foreach (var family in installedFonts.Families)
			{
				_BaseInstalledFonts.Add(family.GetName(CultureInfo.CurrentUICulture.LCID));
			}
		}

		/// <summary>
		/// Leaves the list name null, so Load and Save throw InvalidOperationException. It also
		/// leaves the installed font list empty.
		/// </summary>
		public FontNameMRU()
		{
			_MruItemsList = new List<string>();
			_BaseInstalledFonts = new List<string>();
			_MruListLock = new Threading.ReaderWriterSpinLock();
		}
		#endregion

		#region Properties

		public string Separator
		{
			get
			{
				return _Separator;
			}
		}

		public string ListName
		{
			get
			{
				return _ListName;
			}
			set
			{
				_ListName = value;
			}
		}

		public int MaxLimit
		{
			get
			{
				return _MaxLimit;
			}
			// No trim happens here; a lower limit takes effect at the next Add, Clear or Load.
			set
			{
				_MaxLimit = value;
			}
		}
		#endregion

		#region Methods

		private bool IsInList(string item)
		{
			bool inList = false;
			using (_MruListLock.CreateReadScope())
			{
				inList = _MruItemsList.Contains(item);
			}
			return inList;
		}

		/// <summary>
		/// Example: with [Arial, Tahoma, Verdana], Add("Verdana") gives [Verdana, Arial, Tahoma]. A
		/// new name added to a full list of 10 goes first, and the tenth old one is trimmed.
		/// </summary>
		public void Add(string item)
		{
			if (string.Equals(item, _Separator, StringComparison.OrdinalIgnoreCase))
			{
				// don't want this in the list
				return;
			}

			bool alreadyInList = IsInList(item);
			using (_MruListLock.CreateWriteScope())
			{
				if (alreadyInList)
				{
					_MruItemsList.Remove(item);
				}

				_MruItemsList.Insert(0, item);
			}

			RaiseOnListChangedEvent();
		}

		public void Clear()
		{
			using (_MruListLock.CreateWriteScope())
			{
				_MruItemsList.Clear();
			}

			RaiseOnListChangedEvent();
		}

		public void Load()
		{
			if (string.IsNullOrEmpty(_ListName))
			{
				throw new InvalidOperationException("ListName is null");
			}

			// Any failure while reading is logged and leaves this null, so the list becomes empty
			// rather than keeping its old items.
			List<string> fontItemList = null;
			try
			{
				using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
				{
					string storageFiles = ExistingStorageFile(isolatedStorageFile);
					if (!string.IsNullOrEmpty(storageFiles))
					{
						using (var storageStream = new IsolatedStorageFileStream(_FileName, FileMode.Open, FileAccess.ReadWrite, isolatedStorageFile))
						{
							var xmlSerializer = new XmlSerializer(typeof(List<string>));
							fontItemList =
								xmlSerializer.Deserialize(storageStream) as List<string>;
						}
					}
				}
			}
			catch (Exception exception)
			{
				TraceTopics.HTMLEditor.exception(exception);
			}

			_MruItemsList = fontItemList ?? new List<string>();
			UpdateList();
		}

		public void Save()
		{
			if (string.IsNullOrEmpty(_ListName))
			{
				throw new InvalidOperationException("ListName is null.");
			}
			try
			{
				using (IsolatedStorageFile userStoreForAssembly = IsolatedStorageFile.GetUserStoreForAssembly())
				{
					IsolatedStorageFileStream storageStream;
					string storageFiles = ExistingStorageFile(userStoreForAssembly);
					if (!string.IsNullOrEmpty(storageFiles))
					{
						storageStream = new IsolatedStorageFileStream(_FileName, FileMode.Truncate, userStoreForAssembly);
					}
					else
					{
						storageStream = new IsolatedStorageFileStream(_FileName, FileMode.Create, userStoreForAssembly);
					}

					using (storageStream)
					{
						var xmlSerializer = new XmlSerializer(typeof(List<string>));
						xmlSerializer.Serialize(storageStream, _MruItemsList);
					}
				}
			}
			catch (Exception exception)
			{
				TraceTopics.HTMLEditor.exception(exception);
			}
		}

		public ReadOnlyCollection<string> List
		{
			get
			{
				// Built fresh on each call, so later MRU changes do not alter a collection that
				// was already returned.
				var items = new List<string>();
				items.AddRange(_MruItemsList);
				items.Add(Separator);
				items.AddRange(_BaseInstalledFonts);

				return items.AsReadOnly();
			}
		}

		public event EventHandler OnListChanged;

		private void UpdateList()
		{
			if (_MruItemsList.Count > _MaxLimit)
			{
				using (_MruListLock.CreateWriteScope())
				{
					// Removes from the end so the newest items stay; 13 items with a limit of 10
					// loses indexes 12, 11 and 10.
					for (int i = _MruItemsList.Count - 1; i >= _MaxLimit; i--)
					{
						_MruItemsList.RemoveAt(i);
					}
				}
			}
		}

		private string ExistingStorageFile(IsolatedStorageFile isolatedStorageFile)
		{
			// Null when the store has no .mru file with exactly this name.
			return Array.Find(isolatedStorageFile.GetFileNames(_MRUFilter), item=> item == _FileName);
		}

		private void RaiseOnListChangedEvent()
		{
			UpdateList();
			EventsHelper.Raise(OnListChanged, this, EventArgs.Empty);
		}
		#endregion
	}
}
