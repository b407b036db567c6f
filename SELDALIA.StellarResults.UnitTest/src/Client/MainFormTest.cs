/*
 * Opens the main window and drives its commands through their private handlers and designer
 * fields: loading, reopening from the recent list, closing, exiting, creating, editing and
 * validating a simulation, and reporting a missing or wrong file; the calculator and about windows
 * are checked as well. SetUp writes a fresh simulation file for each test, and TearDown disposes
 * whatever window Show created and deletes that file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.ComponentModel.RecentItems;
using PELMEDEX.ThirdParty.ActionList;
using PELMEDEX.Xml.Serialization;
using SELDALIA.StellarResults.Client;
using Settings = SELDALIA.StellarResults.Client.Properties.Settings;
using Texts = SELDALIA.StellarResults.Client.Properties.Resources;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// The main window's commands, driven through their handlers; File > Open is the load that
	/// its handler runs with the chosen file.
	/// </summary>
	[TestFixture()]
	public class MainFormTest
	{
		private MainForm m_Form;
		private string m_File;

		[SetUp()]
		public void WriteSimulation()
		{
			m_File = ClientDriver.TempFile();
			ClientDriver.CreateSimulation("Test Sky").Save(m_File);
		}

		[TearDown()]
		public void CloseForm()
		{
			if (m_Form != null)
				m_Form.Dispose();
			m_Form = null;
			File.Delete(m_File);
		}

		private void Show(string simulationFileName)
		{
			// The window loads this remembered file while it is created and shown; an empty name
			// opens it with no simulation.
			Settings.Default.SimulationFileName = simulationFileName;
			m_Form = new MainForm();
			m_Form.Show();
		}

		private bool Enabled(string action)
		{
			return ClientDriver.Get<PELMEDEX.ThirdParty.ActionList.Action>(m_Form, action).Enabled;
		}

		private void AssertSimulationActions(bool enabled)
		{
			// These four commands need an open simulation; the action's name doubles as the
			// assertion message, so a failure names the command.
			foreach (string action in new string[] { "m_CloseSimulationAction", "m_EditSimulationAction", "m_PrintAction", "m_PrintPreviewAction" })
				Assert.AreEqual(enabled, Enabled(action), action);
		}

		[Test()]
		public void OpenShowsTheSimulationAndRemembersIt()
		{
			Show(string.Empty);
			AssertSimulationActions(false);

			ClientDriver.Call(m_Form, "LoadSimulation", m_File);

			Assert.AreEqual("Test Sky", m_Form.SimulationView.Simulation.Name);
			Assert.IsTrue(m_Form.SimulationView.Visible);
			Assert.AreEqual("Stellar Results : Stellar Results : Test Sky", m_Form.Text);
			Assert.AreEqual("Time: " + new DateTime(2007, 11, 7, 4, 0, 0).ToLocalTime(),
				ClientDriver.Get<ToolStripStatusLabel>(m_Form, "m_StartDateTimeToolStripStatusLabel").Text);
			AssertSimulationActions(true);
			// The loaded file goes to the head of the recent list and becomes the remembered file
			// for the next start.
			Assert.AreEqual(m_File, ClientDriver.Get<RecentItemManager>(m_Form, "m_RecentItemManager").Items[0].ID);
			Assert.AreEqual(m_File, Settings.Default.SimulationFileName);
		}

		[Test()]
		public void RecentSimulationOpensAgain()
		{
			string other = ClientDriver.TempFile();
			ClientDriver.CreateSimulation("Other Sky").Save(other);
			Show(m_File);
			ClientDriver.Call(m_Form, "LoadSimulation", other);
			// Deleting the file at once shows that the window keeps the loaded simulation in
			// memory; it also leaves only the entry at index 1, the file opened by Show, still
			// openable from the recent submenu.
			File.Delete(other);
			Assert.AreEqual("Other Sky", m_Form.SimulationView.Simulation.Name);

			ToolStripItem first = null;
			foreach (ToolStripItem item in ClientDriver.Get<ToolStripMenuItem>(m_Form, "m_FileToolStripMenuItem").DropDownItems)
			{
				if (item is RecentItemsToolStripMenuItem)
					first = ((RecentItemsToolStripMenuItem)item).DropDownItems[1];
			}
			Assert.AreEqual(m_File, first.Text);
			first.PerformClick();
			Assert.AreEqual("Test Sky", m_Form.SimulationView.Simulation.Name);
		}

		[Test()]
		public void CloseEmptiesTheWindowAndExitClosesIt()
		{
			Show(m_File);
			Assert.AreEqual("Test Sky", m_Form.SimulationView.Simulation.Name);

			ClientDriver.Execute(m_Form, "m_CloseSimulationAction_Execute");
			Assert.IsNull(m_Form.SimulationView.Simulation);
			Assert.IsFalse(m_Form.SimulationView.Visible);
			Assert.AreEqual("Stellar Results", m_Form.Text);
			AssertSimulationActions(false);

			ClientDriver.Execute(m_Form, "m_ExitAction_Execute");
			Assert.IsTrue(m_Form.IsDisposed);
		}

		[Test()]
		public void NewSimulationSavedInTheEditorIsShown()
		{
			Show(string.Empty);
			string file = ClientDriver.TempFile();
			// The WhenOpen timer ticks inside the editor's modal loop, so the lambda fills in the
			// name and file and presses Save while the New handler is still waiting on the editor;
			// disposing the timer stops it once the handler returns.
			using (ClientDriver.WhenOpen(form =>
			{
				SimulationEditorForm editor = form as SimulationEditorForm;
				if (editor == null)
					return false;
				editor.Simulation.Name = "New Sky";
				editor.FileName = file;
				ClientDriver.Get<Button>(editor, "m_SaveButton").PerformClick();
				return true;
			}))
			{
				ClientDriver.Execute(m_Form, "m_NewSimulationAction_Execute");
			}

			// Reading the file back proves the editor wrote it; the window must then show the same
			// simulation and list the file first among the recent items.
			Simulation saved = XmlSerializationBase.Load<Simulation>(file);
			File.Delete(file);
			Assert.AreEqual("New Sky", saved.Name);
			Assert.AreEqual(2, saved.Version);
			Assert.AreEqual("New Sky", m_Form.SimulationView.Simulation.Name);
			Assert.AreEqual(file, ClientDriver.Get<RecentItemManager>(m_Form, "m_RecentItemManager").Items[0].ID);
			AssertSimulationActions(true);
		}

		[Test()]
		public void EditCancelledLeavesTheSimulationShown()
		{
			Show(m_File);
			using (ClientDriver.WhenOpen(form =>
			{
				SimulationEditorForm editor = form as SimulationEditorForm;
				if (editor == null)
					return false;
				editor.Simulation.Name = "Changed";
				// Cancel must not carry the editor's changed name back to the shown simulation.
				ClientDriver.Get<Button>(editor, "m_CancelButton").PerformClick();
				return true;
			}))
			{
				ClientDriver.Execute(m_Form, "m_EditSimulationAction_Execute");
			}
			Assert.AreEqual("Test Sky", m_Form.SimulationView.Simulation.Name);
		}

		[Test()]
		public void EditorListsTheValidationIssuesAndSavesNothing()
		{
			Simulation simulation = ClientDriver.CreateSimulation("Bad Sky");
			// Three faults are set up: the first observatory's altazimuth of 95 and 400 breaks
			// both range rules, the second observatory takes the first one's ID, and the second
			// object loses its name.
			simulation.Observatories[0].Altazimuth = new Altazimuth(95, 400);
			simulation.Observatories[1].ID = "Tucson";
			simulation.AstronomicalObjects[1].Name = string.Empty;
			string file = ClientDriver.TempFile();
			string text = null;
			using (SimulationEditorForm editor = new SimulationEditorForm(simulation, file))
			{
				// The editor is shown modelessly, so Save is pressed from the test itself and only
				// the validation message box needs the timer.
				editor.Show();
				using (ClientDriver.WhenMessageBox(t => text = t))
				{
					ClientDriver.Get<Button>(editor, "m_SaveButton").PerformClick();
				}
				Assert.AreEqual(DialogResult.None, editor.DialogResult);
			}

			string nl = Environment.NewLine;
			// The duplicate ID is reported once for each observatory that carries it (items 1 and
			// 4), with the first observatory's range issues between them.
			Assert.AreEqual("The following validation issues were detected."
				+ nl + "1. ID must be unique"
				+ nl + "2. Altazimuth must be in range 0 to 90"
				+ nl + "3. Altazimuth must be in range 0 to 360"
				+ nl + "4. ID must be unique"
				+ nl + "5. Name cannot be empty", text);
			Assert.IsFalse(File.Exists(file));
		}

		[Test()]
		public void MissingRememberedFileIsReportedAndForgotten()
		{
			string missing = ClientDriver.TempFile();
			string text = null;
			// The remembered file is loaded while the window is created and shown, so the message
			// box has to be awaited around Show.
			using (ClientDriver.WhenMessageBox(t => text = t))
			{
				Show(missing);
			}
			Assert.AreEqual(string.Format(Texts.FileNotFound, missing), text);
			// After the report the remembered name is cleared, so the next start does not try that
			// file again.
			Assert.AreEqual(string.Empty, Settings.Default.SimulationFileName);
			Assert.IsNull(m_Form.SimulationView.Simulation);

			// TempFile names a folder that is never created, so this path fails on its folder
			// rather than its file, and it is reported with the same text.
			string inRemovedFolder = Path.Combine(ClientDriver.TempFile(), "Removed.sim");
			using (ClientDriver.WhenMessageBox(t => text = t))
			{
				ClientDriver.Call(m_Form, "LoadSimulation", inRemovedFolder);
			}
			Assert.AreEqual(string.Format(Texts.FileNotFound, inRemovedFolder), text);
		}

		[Test()]
		public void FileThatIsNoSimulationIsReported()
		{
			// This is valid XML that is not a saved simulation, written over the SetUp file so
			// that TearDown still deletes it.
			File.WriteAllText(m_File, "<Readings />");
			Show(string.Empty);
			string text = null;
			using (ClientDriver.WhenMessageBox(t => text = t))
			{
				ClientDriver.Call(m_Form, "LoadSimulation", m_File);
			}
			Assert.AreEqual(string.Format(Texts.FileIsNotSimulationFile, m_File), text);
			Assert.IsNull(m_Form.SimulationView.Simulation);
			AssertSimulationActions(false);
		}

		[Test()]
		public void CalculatorConvertsBothWays()
		{
			using (CalculatorForm form = new CalculatorForm())
			{
				form.Show();
				// Here -45° 30' 36" is -(45 + 30/60 + 36/3600) = -45.51. The other way, 83.625°
				// gives 83°, then 0.625 × 60 = 37.5 gives 37', and 0.5 × 60 gives 30".
				Calculate(form, "m_CalculateDecimalFromDMSButton", "m_DegsTextBox1", -45, "m_MinsTextBox1", 30, "m_SecsTextBox1", 36);
				Assert.AreEqual((-45.51).ToString(), ClientDriver.Get<TextBox>(form, "m_DecimalTextBox1").Text);
				Calculate(form, "m_CalculateDMSFromDecimalButton", "m_DecimalTextBox2", 83.625m);
				AssertTexts(form, "83", "m_DegsTextBox2", "37", "m_MinsTextBox2", "30", "m_SecsTextBox2");

				ClientDriver.Get<TabControl>(form, "m_TabControl").SelectedIndex = 1;
				// 5h 34m 30s is 5.575 hours, and at 15° an hour that is 83.625°; the reverse
				// conversion yields 5, 34 and 30.
				Calculate(form, "m_CalculateDecimalFromHMSButton", "m_HrsTextBox1", 5, "m_MinsTextBox3", 34, "m_SecsTextBox3", 30);
				Assert.AreEqual((83.625).ToString(), ClientDriver.Get<TextBox>(form, "m_DecimalTextBox3").Text);
				Calculate(form, "m_CalculateHMSFromDecimalButton", "m_DecimalTextBox4", 83.625m);
				AssertTexts(form, "5", "m_HrsTextBox2", "34", "m_MinsTextBox4", "30", "m_SecsTextBox4");
			}
		}

		private static void Calculate(Form form, string button, params object[] boxesAndValues)
		{
			// The arguments come in pairs of box name and value; Convert.ToDecimal accepts both
			// the int and the decimal values passed in.
			for (int i = 0; i < boxesAndValues.Length; i += 2)
				ClientDriver.Get<NumericUpDown>(form, (string)boxesAndValues[i]).Value = Convert.ToDecimal(boxesAndValues[i + 1]);
			ClientDriver.Get<Button>(form, button).PerformClick();
		}

		private static void AssertTexts(Form form, params string[] valuesAndBoxes)
		{
			// Here each pair is the value first and then the box name, which also labels a failed
			// assertion.
			for (int i = 0; i < valuesAndBoxes.Length; i += 2)
				Assert.AreEqual(valuesAndBoxes[i], ClientDriver.Get<TextBox>(form, valuesAndBoxes[i + 1]).Text, valuesAndBoxes[i + 1]);
		}

		[Test()]
		public void AboutShowsProductVersionAndCopyright()
		{
			using (AboutForm form = new AboutForm())
			{
				form.Show();
				Assert.AreEqual("SELDALIA Stellar Results", ClientDriver.Get<Label>(form, "m_ProductNameLabel").Text);
				Assert.AreEqual("SELDALIA Stellar Results Client, version " + typeof(MainForm).Assembly.GetName().Version,
					ClientDriver.Get<Label>(form, "m_VersionLabel").Text);
				StringAssert.StartsWith("Copyright", ClientDriver.Get<Label>(form, "m_CopyrightLabel").Text);
			}
		}
	}
}
