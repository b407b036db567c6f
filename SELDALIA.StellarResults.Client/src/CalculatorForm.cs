/*
 * Converts angles between degree-minute-second and decimal form, and times between
 * hour-minute-second and decimal form. Each handler reads the input controls, passes the values to
 * GISUtilities and writes the result as text into read-only boxes.
 */
using System;
using System.Windows.Forms;
using PELMEDEX.GIS;

namespace SELDALIA.StellarResults.Client {
	/// <summary>
	/// A calculator for converting sexagecimal and decimal values 
	/// </summary>
	public partial class CalculatorForm:Form {
		/// <summary>
		/// Calculator form constructor
		/// </summary>
		public CalculatorForm() {
			// This must run before any handler fires, because it hooks each action's Execute
			// event.
			InitializeComponent();
		}

		#region Event Handlers

		private void m_CalculateDecimalFromDMSAction_Execute(object sender, EventArgs e) {
			// The designer limits degrees to -359..359 and minutes and seconds to 0..59.
			m_DecimalTextBox1.Text=GISUtilities.ConvertSexagecimalToDouble((int)m_DegsTextBox1.Value,(int)m_MinsTextBox1.Value,
				(int)m_SecsTextBox1.Value).ToString();
		}

		private void m_CalculateDMSFromDecimalAction_Execute(object sender, EventArgs e) {
			int degs, mins, secs;
			// The decimal input holds up to six decimal places.
			GISUtilities.ConvertDoubleToSexagecimal((double)m_DecimalTextBox2.Value, out degs, out mins, out secs);
			m_DegsTextBox2.Text=degs.ToString();
			m_MinsTextBox2.Text=mins.ToString();
			m_SecsTextBox2.Text=secs.ToString();
		}

		private void m_CalculateDecimalFromHMSAction_Execute(object sender, EventArgs e) {
			// Hours are limited to -23..23 by the designer.
			m_DecimalTextBox3.Text=GISUtilities.ConvertHMSToDouble((int)m_HrsTextBox1.Value,(int)m_MinsTextBox3.Value,
				(int)m_SecsTextBox3.Value).ToString();
		}

		private void m_CalculateHMSFromDecimalAction_Execute(object sender, EventArgs e) {
			int hrs, mins, secs;
			GISUtilities.ConvertDoubleToHMS((double)m_DecimalTextBox4.Value, out hrs, out mins, out secs);
			m_HrsTextBox2.Text=hrs.ToString();
			m_MinsTextBox4.Text=mins.ToString();
			m_SecsTextBox4.Text=secs.ToString();
		}

		#endregion
	}
}
