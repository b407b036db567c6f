/*
 * Defines the serializable records that hold a control's saved layout, and the helper that loads
 * and saves them. The abstract StatePersistenceData keeps the control name, position and size; the
 * form, grid and plain-control subclasses add what each kind needs, with each grid column stored
 * by name as a FilterDataGridViewColumnInfo. StatePersistenceProperties wraps a live control,
 * picks the matching record type for it, and passes that record to the provider returned by
 * PersistanceRepository.Provider, grouped under ParentFormName. Loading may replace the record
 * with a new instance, so callers should read StateData again after a load.
 */
using System;
using System.Xml.Serialization;
using PELMEDEX.Collections;
using PELMEDEX.Xml.Serialization;

using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.Providers.Persistence
{
    /// <summary>
    /// Manages saving and loading persistence data
    /// </summary>
    [Serializable]
    public abstract class StatePersistenceData : XmlSerializationBase
    {
        #region Public Fields
        /// <summary>
        /// Position and size are plain ints with no range checks.
        /// </summary>
        public int PositionLeft { get { return m_PositionLeft; } set { m_PositionLeft = value; } }
        public int PositionTop { get { return m_PositionTop; } set { m_PositionTop = value; } }
        public int Width { get { return m_Width; } set { m_Width = value; } }
        public int Height { get { return m_Height; } set { m_Height = value; } }
        #endregion

        #region Public Properties
        /// <summary>
        /// XmlPersistenceProvider uses this value as an XML element name, so saving works only when
        /// it is a valid, non-empty XML name.
        /// </summary>
        public string ControlName { get { return m_ControlName; } set { m_ControlName = value; } }
        

        #endregion
        #region Private Members

        private string m_ControlName = string.Empty;
        private int m_PositionLeft;
        private int m_PositionTop;
        private int m_Width;
        private int m_Height;
        #endregion

        #region Constructors
        /// <summary>
        /// A parameterless constructor lets deserialization create instances of this record.
        /// </summary>
        public StatePersistenceData()
        {
        }
        public StatePersistenceData(string name)
        {
            m_ControlName = name;
        }
        #endregion
    }
    /// <summary>
    /// Holds persistence data about form controls
    /// </summary>
    [Serializable]
    public class FormPersistenceData : StatePersistenceData
    {
        #region Public Properties
        /// <summary>
        /// The window state is kept as an int rather than as a typed value.
        /// </summary>
        public int FormWindowState 
        {
            get { return m_FormWindowState; }
            set { m_FormWindowState = value; }
        }
        #endregion

        #region  Private Members
        private int m_FormWindowState;
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FormPersistenceData"/> class.
        /// </summary>
        public FormPersistenceData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormPersistenceData"/> class.
        /// </summary>
        /// <param name="controlName">Name of the control.</param>
        public FormPersistenceData(string controlName) : base(controlName)
        {
        }
        #endregion
    }

    /// <summary>
    /// Holds persistence data about form controls
    /// </summary>
    [Serializable]
    public class ControlPersistenceData : StatePersistenceData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlPersistenceData"/> class.
        /// </summary>
        public ControlPersistenceData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlPersistenceData"/> class.
        /// </summary>
        /// <param name="controlName">Name of the control.</param>
        public ControlPersistenceData(string controlName) : base(controlName)
        {
        }
    }

    /// <summary>
    /// Holds persistence data about FilterDataGrid control
    /// </summary>
    [Serializable]
    public class FilterDataGridPersistenceData : StatePersistenceData
    {
        #region Public Properties
        public string SortColumnName { get { return m_SortColumnName; } set { m_SortColumnName = value; } }
        public SortOrder SortColumnOrder { get { return m_SortColumnOrder; } set { m_SortColumnOrder = value; } }
        /// <summary>
        /// The property starts as an empty dictionary; AddFilterDataGridViewColumnData assumes it
        /// has not been set to null.
        /// </summary>
        public SerializableDictionary<string, FilterDataGridViewColumnInfo> FilterDataGridViewColumns { get { return m_FilterDataGridViewColumns; } set { m_FilterDataGridViewColumns = value; } }
        #endregion
        #region Private Members
        private SortOrder m_SortColumnOrder;
        private string m_SortColumnName = string.Empty;
        private SerializableDictionary<string, FilterDataGridViewColumnInfo> m_FilterDataGridViewColumns = new SerializableDictionary<string, FilterDataGridViewColumnInfo>();
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterDataGridPersistenceData"/> class.
        /// </summary>
        public FilterDataGridPersistenceData()
        {
        }
        public FilterDataGridPersistenceData(string name) : base(name)
        {
        }
        #endregion

        /// <summary>
        /// Inserts or replaces by ColumnName, so adding a column named "Name" twice keeps only the
        /// second entry. A null argument throws when ColumnName is read.
        /// </summary>
        public void AddFilterDataGridViewColumnData(FilterDataGridViewColumnInfo data)
        {
            if(!FilterDataGridViewColumns.ContainsKey(data.ColumnName))
            {
                FilterDataGridViewColumns.Add(data.ColumnName, data);
            }
            else
            {
                FilterDataGridViewColumns[data.ColumnName] = data;
            }
        }
    }

    /// <summary>
    /// Holds persistence data about data grid view columns.
    /// </summary>
    [Serializable()]
    public class FilterDataGridViewColumnInfo: XmlSerializationBase
    {
        #region String Fields
        /// <summary>
        /// These are public fields, so they are serialized along with the record; the name fields
        /// default to empty strings.
        /// </summary>
        public string ColumnName = string.Empty;
        public string DisplayName = string.Empty;
        public string Format;
        #endregion
        #region Bool Fields
        public bool Visible;
        #endregion
        #region Struct Fields
        public DataGridViewTriState Resizable;
        public DataGridViewContentAlignment Alignment;
        #endregion
        #region Int Fields
        public int DisplayIndex;
        public int Width;
        public int MinimumWidth;
        #endregion
        #region Constructors
        public FilterDataGridViewColumnInfo()
        {
        }
        public FilterDataGridViewColumnInfo(string name,
                                            string displayName,
                                            bool visible, 
                                            DataGridViewTriState resizable,
                                            int displayIndex, 
                                            int width, 
                                            int minWidth,
                                            DataGridViewContentAlignment alignment,
                                            string format)
        {
            ColumnName = name;
            DisplayName = displayName;
            Visible = visible;
            Resizable = resizable;
            DisplayIndex = displayIndex;
            Width = width;
            MinimumWidth = minWidth;
            Alignment = alignment;
            Format = format;
        }
        #endregion
    }
    /// <summary>
    /// Ties one live control to its persistence record and to the active provider, for loading and
    /// saving that record.
    /// </summary>
    public class StatePersistenceProperties
    {
        #region Private Member Variables
        private string m_ControlName = string.Empty;
        private bool m_RestoreLocation;
        private bool m_RestoreColumnsWidth;
        private bool m_RestoreFilterDataGridView;
        private bool m_IsPesisted;
        /// <summary>
        /// Set by LoadStateData; it tells IsPersisted whether a load has already happened.
        /// </summary>
        private bool m_IsPersistenceChecked=false;
        private string m_ParentFormName = string.Empty;
        #endregion
        #region Properties
        public bool RestoreLocation
        {
            get { return m_RestoreLocation; }
            set { m_RestoreLocation = value; }
        }
        public bool RestoreColumnsWidth
        {
            get { return m_RestoreColumnsWidth; }
            set { m_RestoreColumnsWidth = value; }
        }
        public bool RestoreFilterDataGridView
        {
            get { return m_RestoreFilterDataGridView; }
            set { m_RestoreFilterDataGridView = value; }
        }
        public StatePersistenceData StateData
        {
            get { return stateData; }
            set { stateData = value; }
        }
        public bool IsPersisted
        {
            get
            {
                // The first read performs a provider load and caches the result. If LoadStateData
                // was called directly first, the flag is already set, so this getter returns the
                // stored field, which stays false unless assigned here earlier.
                if (!m_IsPersistenceChecked)
                    m_IsPesisted = LoadStateData();
                return m_IsPesisted;
            }
        }
        private bool m_IsForm;
        private Control m_Parent;
        private StatePersistenceData stateData;
        /// <summary>
        /// Gets and sets the parent control whose 
        /// position this object will save and restore.
        /// </summary>
        public Control PositionParent
        {
            get
            {
                return m_Parent;
            }
            set
            {
                m_Parent = value;
            }
        }

        public string ParentFormName
        {
            get { return m_ParentFormName; }
            set { m_ParentFormName = value; }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// Null is rejected by Guard, and anything that is not a Control throws on the cast. Forms
        /// are tested before DataGridView, so each control gets exactly one record type: a form
        /// record, a grid record or a plain control record.
        /// </summary>
        public StatePersistenceProperties(object o)
        {
            Guard.ArgumentNotNull(o, "o");
            m_Parent = (Control)o;
            m_IsForm = o is Form;
            m_ControlName = m_IsForm ? ((Form)o).Name : m_Parent.Name;
            if (m_IsForm)
                stateData = new FormPersistenceData(m_ControlName);
            else if (o is DataGridView)
                stateData = new FilterDataGridPersistenceData(m_ControlName);
            else
                stateData = new ControlPersistenceData(m_ControlName);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// stateData is passed by ref, so a provider may replace it with a freshly deserialized
        /// instance, as XmlPersistenceProvider does on a hit.
        /// </summary>
        public bool LoadStateData()
        {
            // ParentFormName defaults to an empty string and selects which group in the store the
            // record is read from.
            bool result = PersistanceRepository.Provider.LoadState(m_ParentFormName, ref stateData);
            m_IsPersistenceChecked = true;
            return result;
        }
        public void SaveStateData()
        {
            // The save uses the same ParentFormName grouping as the load, so both must be set the
            // same way for a saved record to be found again.
            PersistanceRepository.Provider.SaveState(m_ParentFormName, stateData);
        }
        #endregion
    }
}
