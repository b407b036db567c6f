// Project: SELDALIA.StellarResults.Client

namespace SELDALIA.StellarResults.Client.UIElements
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Displays readings as it is getting them.
    /// </summary>
    public partial class ReadingsControl : UserControl  
    {
        #region Private Declarations

            /// <summary>
            /// Private field to support the <see cref="Observatory"/> property.
            /// </summary>
            private Observatory m_Observatory;
            
            /// <summary>
            /// Private field to support the <see cref="WriteNonVisibleObjects"/> property.
            /// </summary>
            private bool m_WriteNonVisibleObjects = false;
        
        #endregion

        #region Public Properties

            /// <summary>
            /// The currently monitored observatory.
            /// </summary>
            public Observatory Observatory
            {
                get { return m_Observatory; }
                set
                {
                    // Re-assigning the same observatory keeps the existing log.
                    if (m_Observatory != value)
                    {
                        if (m_Observatory != null)
                        {
                            m_Observatory.ReadingsTaken -= new EventHandler<PELMEDEX.EventArgs<Reading[]>>(m_Observatory_ReadingTaken);
                        }
                        m_Observatory = value;
                        OnObservatoryChanged();        
                    }
                }
            }

            /// <summary>
            /// Should non visible objects be included in the displayed readings.
            /// </summary>
            public bool WriteNonVisibleObjects
            {
                get { return m_WriteNonVisibleObjects; }
                set { m_WriteNonVisibleObjects = value; }
            }
        
        #endregion

        #region Constructors

            /// <summary>
            /// Creates an instance.
            /// </summary>
            public ReadingsControl()
            {
                this.InitializeComponent();
                this.Disposed += delegate
                {
                    if (m_Observatory != null)
                    {
                        m_Observatory.ReadingsTaken -= new EventHandler<PELMEDEX.EventArgs<Reading[]>>(m_Observatory_ReadingTaken);
                    }
                };
                // Starts the control with an empty log.
                OnObservatoryChanged();
                // Nothing more to do.
            }

            /// <summary>
            /// Creates an instance.
            /// </summary>
            /// <param name="container">Passed to <see cref="IContainer.Add(IComponent)"/>.</param>
            public ReadingsControl(IContainer container)
                : this()
            {
                container.Add(this);    // Required to make the Control's Site be Sited correctly.
            }

            /// <summary>
            /// Creates an instance.
            /// </summary>
            /// <param name="container">Passed to <see cref="IContainer.Add(IComponent)"/>.</param>
            /// <param name="observatory">Passed to <see cref="Observatory"/>.</param>
            public ReadingsControl(IContainer container, Observatory observatory)
                : this(container)
            {
                Observatory = observatory;
                // Nothing more to do.
            }
        
        #endregion

        #region Public Methods

            /// <summary>
            /// Clears all the text.
            /// </summary>
            public void Clear()
            {
                m_RichTextBox.Clear();
            }
        
        #endregion

        #region Events

            /// <summary>
            /// The event handler called by this when the <see cref="Observatory"/> property has changed.
            /// </summary>
            protected virtual void OnObservatoryChanged()
            {
                // Switching observatories discards the readings logged for the previous one.
                m_RichTextBox.Clear();
                
                if (m_Observatory != null)
                {
                    m_Observatory.ReadingsTaken += new EventHandler<PELMEDEX.EventArgs<Reading[]>>(m_Observatory_ReadingTaken);
                }
            }

            /// <summary>
            /// Event handler called by the <see cref="Observatory"/> when readings have been taken.
            /// </summary>
            /// <param name="sender">The originator of this event.</param>
            /// <param name="e">The event arguments regarding this event.</param>
            private void m_Observatory_ReadingTaken(object sender, PELMEDEX.EventArgs<Reading[]> e)
            {
                // Readings can still arrive after the control is disposed; they are ignored then.
                if (!IsDisposed)
                {
                    // Readings may be raised off the UI thread. Invoke re-enters this method on
                    // the UI thread, which then takes the else branch. The raising thread waits
                    // until the text is appended.
                    if (m_RichTextBox.InvokeRequired)
                    {
                        m_RichTextBox.Invoke(new EventHandler<PELMEDEX.EventArgs<Reading[]>>(m_Observatory_ReadingTaken), new object[] { sender, e });
                    }
                    else
                    {
                        bool anyWritten = false;

                        foreach (Reading reading in e.Data)
                        {
                            // Equivalent to m_WriteNonVisibleObjects || reading.Visible.
                            if (m_WriteNonVisibleObjects || (!m_WriteNonVisibleObjects && reading.Visible))
                            {
                                // The time is shifted by the current observatory's UTCOffset
                                // hours, e.g. 12:00 with an offset of -5 shows 07:00.
                                m_RichTextBox.AppendText(string.Format(Properties.Resources.ReadingText, reading.DateTime.AddHours(m_Observatory.UTCOffset).ToString(), reading.AstronomicalObject.Name, reading.Position.ToString(), reading.CurrentAltazimuth.ToString(), reading.NeededAltazimuth.ToString(), reading.Visible.ToString(), Environment.NewLine));
                                anyWritten = true;
                            }
                        }
                        // Scrolls only when something was appended. The length check keeps
                        // SelectionStart from becoming -1.
                        if (anyWritten && (m_RichTextBox.Text.Length > 0))
                        {
                            // Putting the caret on the last character makes ScrollToCaret bring
                            // the newest line into view.
                            m_RichTextBox.SelectionStart = (m_RichTextBox.Text.Length - 1);
                            m_RichTextBox.ScrollToCaret();
                        }
                    }
                }
            }
        
        #endregion
    }
}
