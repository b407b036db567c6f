/*
 * Holds the most recently chosen font size and stores it as an XML-serialized List<string> in
 * mruList_{listName}.mru in the user's isolated storage for the assembly. Add replaces the whole
 * list with the new item, trims it to MaxLimit and raises OnListChanged. Load replaces the list
 * from the file and trims it without raising the event. A FontNameMRU built with the same list
 * name uses the same file name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace PELMEDEX.Windows.Forms.Html
{
	public class FontSizeMRU : IMRUList< string >
	{
		private const string _MRUFilter = "*.mru";
		#region Fields

		private List<string> _MruItemsList;
		private readonly string _FileName;
		private readonly Threading.ReaderWriterSpinLock _MruListLock;

		private string _ListName;
		/// <summary>
		/// Default limit of one item, kept when the constructor receives zero or less.
		/// </summary>
		private int _MaxLimit = 1;

		#endregion

		#region Constructors
		public FontSizeMRU(string listName, int maxLimit)
			: this()
		{
			Guard.ArgumentNotNull(listName, "listName");

			_ListName = listName;

			_MaxLimit = (maxLimit <= 0) ? _MaxLimit : maxLimit;

			_FileName = string.Format("mruList_{0}.{1}", _ListName, "mru");
		}

		public FontSizeMRU()
		{
			_MruItemsList = new List<string>();
			_MruListLock = new Threading.ReaderWriterSpinLock();
		}
		#endregion

		#region Properties
		public string Separator
		{
			get
			{
				// This list has no separator entry, so reading the property always throws.
				throw new NotSupportedException();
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
			set
			{
				_MaxLimit = value;
			}
		}
		#endregion

		#region Methods

		public void Add(string item)
		{
			// Clearing first means the list holds only the latest item after each Add, whatever
			// MaxLimit is.
			using (_MruListLock.CreateWriteScope())
			{
				_MruItemsList.Clear();
				_MruItemsList.Add(item);
			}
			RaiseOnListChangedEvent();
		}

		/// <summary>
		/// Unlike Add, this raises no OnListChanged, so listeners are not told of the change.
		/// </summary>
		public void Clear()
		{
			using (_MruListLock.CreateWriteScope())
			{
				_MruItemsList.Clear();
			}

		}

		public void Load()
		{
			if (string.IsNullOrEmpty(_ListName))
			{
				throw new InvalidOperationException("ListName is null");
			}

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

			// A missing file, or any error logged above, leaves an empty list.
			if (fontItemList == null)
			{
				fontItemList = new List<string>();
			}
			_MruItemsList = fontItemList;
			// Trims a stored list that is longer than the limit; with the default of 1, a stored
			// [12, 14] keeps only 12.
			UpdateList();
		}

		private void UpdateList()
		{
			if (_MruItemsList.Count > _MaxLimit)
			{
				using (_MruListLock.CreateWriteScope())
				{
					for (int i = _MruItemsList.Count - 1; i >= _MaxLimit; i--)
					{
						_MruItemsList.RemoveAt(i);
					}
				}
			}
		}

		public void Save()
		{
			if (string.IsNullOrEmpty(_ListName))
			{
				throw new InvalidOperationException("ListName is null");
			}
			try
			{
				using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
				{
					IsolatedStorageFileStream storageStream;
					// Truncate rewrites an existing file from its start; Create makes the file
					// when it is absent.
					if (!string.IsNullOrEmpty(ExistingStorageFile(isolatedStorageFile)))
					{
						storageStream = new IsolatedStorageFileStream(_FileName, FileMode.Truncate, isolatedStorageFile);
					}
					else
					{
						storageStream = new IsolatedStorageFileStream(_FileName, FileMode.Create, isolatedStorageFile);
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

		private string ExistingStorageFile(IsolatedStorageFile isolatedStorageFile)
		{
			return Array.Find(isolatedStorageFile.GetFileNames(_MRUFilter), item => item == _FileName);
		}
		#endregion

		#region Events
		public System.Collections.ObjectModel.ReadOnlyCollection<string> List
		{
			get
			{
				// A read-only view over the current list object. Load swaps in a new list, so a
				// view taken before Load still shows the old one.
				return _MruItemsList.AsReadOnly();
			}
		}

		public event EventHandler OnListChanged;

		private void RaiseOnListChangedEvent()
		{
			UpdateList();
			EventsHelper.Raise(OnListChanged, this, EventArgs.Empty);
		}
		#endregion
	}
}
