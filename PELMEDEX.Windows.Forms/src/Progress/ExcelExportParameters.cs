/*
 * Holds a file name, a DataSet and a DataGridView in plain settable properties, with no validation
 * or behaviour of its own.
 */
using System.Data;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.Progress
{
    public class ExcelExportParameters
    {
        #region Private Fields

        private string m_FileName;
        private DataGridView m_DataGridView;
        private DataSet m_DataSet;

        #endregion

        #region Public Properties

        public DataGridView DataGridView
        {
            get { return m_DataGridView; }
            set { m_DataGridView = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
            set { m_DataSet = value; }
        }

        #endregion

        #region Constructors

        public ExcelExportParameters()
        {
        }

        /// <summary>
        /// Sets only the file name and DataSet; DataGridView stays null until it is assigned
        /// through its property.
        /// </summary>
        public ExcelExportParameters(string fileName, DataSet dataSet)
        {
            m_FileName = fileName;
            m_DataSet = dataSet;
        }

        #endregion
    }

}
