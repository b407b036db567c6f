/*
 * Exercises the simulation view's parts one at a time: the clock running readings into the
 * readings tab, the clock's speed slider and date picker, the legend's track command, the
 * observatories tab with its position dialog, and the data report. Most tests build a simulation
 * with ClientDriver.CreateSimulation and host the control in a shown form, so that clicks and
 * modal dialogs go through the message loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX;
using PELMEDEX.ThirdParty.HtmlWriter;
using PELMEDEX.Windows.Forms.ButtonPanel;
using SELDALIA.StellarResults.Client;
using SELDALIA.StellarResults.Client.UIElements;
using Settings = SELDALIA.StellarResults.Client.Properties.Settings;
using Texts = SELDALIA.StellarResults.Client.Properties.Resources;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// The simulation view's parts: the clock, the readings, the legend, the observatories and
	/// the data report.
	/// </summary>
	[TestFixture()]
	public class SimulationViewTest
	{
		[Test()]
		public void ReadingsAppearOnTheWindowsThreadAsTheClockRuns()
		{
			string file = ClientDriver.TempFile();
			ClientDriver.CreateSimulation("Test Sky").Save(file);
			// An empty remembered name keeps the window from loading anything before the
			// non-visible readings switch is set.
			Settings.Default.SimulationFileName = string.Empty;
			using (MainForm form = new MainForm())
			{
				form.Show();
				SimulationView view = form.SimulationView;
				ReadingsView readings = ClientDriver.Get<ReadingsView>(view, "m_ReadingsView");
				ClientDriver.Get<TabControl>(view, "m_MainTabControl").SelectedTab = ClientDriver.Get<TabPage>(view, "m_ReadingsTabPage");
				// Sigma Octantis never rises at Kitt Peak: only non-visible readings show it.
				ClientDriver.Get<ToolStripButton>(readings, "m_WriteNonVisibleToolStripButton").PerformClick();
				ClientDriver.Call(form, "LoadSimulation", file);
				File.Delete(file);

				List<int> threads = new List<int>();
				// Each ReadingsTaken call records its thread; every recorded ID must be the test
				// thread, which is the thread pumping the message loop.
				view.Simulation.Observatories[0].ReadingsTaken += delegate { threads.Add(Thread.CurrentThread.ManagedThreadId); };
				RichTextBox text = ClientDriver.Get<RichTextBox>(ClientDriver.Get<List<ReadingsControl>>(readings, "m_ReadingControls")[0], "m_RichTextBox");
				AstronomicalTimerControl clock = ClientDriver.Get<AstronomicalTimerControl>(view, "m_AstronomicalTimerControl");
				ClientDriver.Get<Button>(clock, "m_StartButton").PerformClick();
				// At the first observatory's latitude of about 32.2° north, an object south of
				// declination -(90 - 32.2) = -57.8° never rises. Sigma Octantis at -88.9 lies far
				// below that, so it shows only in non-visible readings; PumpUntil waits at most 15
				// seconds for it.
				ClientDriver.PumpUntil(() => text.Text.Contains("Sigma Octantis"));
				ClientDriver.Get<Button>(clock, "m_StopButton").PerformClick();

				Assert.IsFalse(view.AstronomicalTimer.Enabled);
				StringAssert.Contains("Sigma Octantis: position 317, -88.9, telescope at 90, 0, object at ", text.Text);
				StringAssert.Contains("visible: False", text.Text);
				CollectionAssert.IsNotEmpty(threads);
				foreach (int thread in threads)
					Assert.AreEqual(Thread.CurrentThread.ManagedThreadId, thread);

				ClientDriver.Get<ToolStripButton>(readings, "m_ClearToolStripButton").PerformClick();
				Assert.AreEqual(string.Empty, text.Text);
			}
		}

		[Test()]
		public void ClockTakesEverySpeedOfItsSliderAndFollowsItsDate()
		{
			using (AstronomicalTimerControl control = new AstronomicalTimerControl())
			{
				TrackBar speed = ClientDriver.Get<TrackBar>(control, "m_SpeedTrackBar");
				speed.Value = speed.Maximum;
				// Setting Value in code does not raise TrackBar.Scroll, so the handler is called
				// directly after each change.
				ClientDriver.Execute(control, "m_SpeedTrackBar_Scroll");
				// The slider's two ends map to speeds of 90 minutes and 1 second.
				Assert.AreEqual(90, control.AstronomicalTimer.Speed.Value);
				Assert.AreEqual(DateTimeUnit.Minute, control.AstronomicalTimer.Speed.Unit);
				speed.Value = 0;
				ClientDriver.Execute(control, "m_SpeedTrackBar_Scroll");
				Assert.AreEqual(1, control.AstronomicalTimer.Speed.Value);
				Assert.AreEqual(DateTimeUnit.Second, control.AstronomicalTimer.Speed.Unit);

				DateTimePicker date = ClientDriver.Get<DateTimePicker>(control, "m_CurrentDateTimePicker");
				DateTime utc = new DateTime(2008, 3, 1, 12, 0, 0, DateTimeKind.Utc);
				control.AstronomicalTimer.CurrentDateTimeUTC = utc;
				// The timer holds UTC and the picker shows local time, and the conversion must
				// work in both directions.
				Assert.AreEqual(utc.ToLocalTime(), date.Value);
				date.Value = new DateTime(2009, 6, 2, 8, 30, 0, DateTimeKind.Local);
				Assert.AreEqual(date.Value.ToUniversalTime(), control.AstronomicalTimer.CurrentDateTimeUTC);
			}
		}

		[Test()]
		public void LegendTracksAnObjectAtEveryPositionableObservatory()
		{
			Simulation simulation = ClientDriver.CreateSimulation("Test Sky");
			using (AstronomicalObjectsLegendControl legend = new AstronomicalObjectsLegendControl())
			{
				legend.Simulation = simulation;
				// There is one legend entry per astronomical object, and the first belongs to the
				// Crab Nebula.
				Assert.AreEqual(2, legend.Controls.Count);
				ToolStripMenuItem track = ClientDriver.Get<ToolStripMenuItem>(legend.Controls[0], "m_TrackAtAllToolStripMenuItem");
				Assert.AreEqual("This observatory tracked the following object throughout the simulation: Crab Nebula", track.Text);
				track.PerformClick();
			}
			// Tracking at every observatory reaches only the positionable one; the second
			// observatory keeps an empty tracked object. Both values stay on the simulation after
			// the legend is disposed.
			Assert.AreEqual("M1", simulation.Observatories[0].AstronomicalObjectBeingTracked);
			Assert.AreEqual(string.Empty, simulation.Observatories[1].AstronomicalObjectBeingTracked);
		}

		/// <summary>
		/// Sets the simulation before the time, hosts the viewer in a shown form and returns that
		/// form for the caller to dispose, which disposes the viewer with it.
		/// </summary>
		internal static Form ShowObservatories(Simulation simulation, DateTime utc, out List<TelescopeControl> telescopes)
		{
			Form form = new Form();
			ObservatoriesViewerControl viewer = new ObservatoriesViewerControl();
			viewer.Simulation = simulation;
			viewer.CurrentDateTimeUTC = utc;
			form.Controls.Add(viewer);
			form.Show();
			telescopes = ClientDriver.Get<List<TelescopeControl>>(viewer, "m_TelescopeControls");
			return form;
		}

		[Test()]
		public void ObservatoriesTabPointsATelescopeWhereAsked()
		{
			Simulation simulation = ClientDriver.CreateSimulation("Test Sky");
			Observatory kittPeak = simulation.Observatories[0];
			kittPeak.ChangePositionInterval = new DateTimeInterval(5, DateTimeUnit.Minute);
			List<TelescopeControl> telescopes;
			DateTime utc = new DateTime(2007, 11, 7, 6, 0, 0);
			using (Form form = ShowObservatories(simulation, utc, out telescopes))
			{
				Assert.AreEqual(2, telescopes.Count);
				Assert.AreSame(kittPeak, telescopes[0].Observatory);
				Assert.AreEqual(utc, telescopes[1].CurrentDateTimeUTC);

				using (ClientDriver.WhenOpen(open =>
				{
					ChangePositionForm change = open as ChangePositionForm;
					if (change == null)
						return false;
					// A telescope starts out pointing at altitude 90.
					Assert.AreEqual(90, change.Altitude);
					change.Azimuth = 120;
					change.Altitude = 30;
					ClientDriver.Get<PropertyButtonPanel>(change, "m_PropertyButtonPanel").btnOK.PerformClick();
					return true;
				}))
				{
					// The double-click is raised by reflection, and the modal position dialog it
					// opens is answered by the WhenOpen timer with azimuth 120 and altitude 30.
					ClientDriver.Call(telescopes[0], "OnDoubleClick", EventArgs.Empty);
				}
				// The new position is awaited by pumping messages, for at most 15 seconds, rather
				// than read at once.
				ClientDriver.PumpUntil(() => kittPeak.Altazimuth.Altitude == 30);
				Assert.AreEqual(30, kittPeak.Altazimuth.Altitude);
				Assert.AreEqual(120, kittPeak.Altazimuth.Azimuth);
			}
		}

		[Test()]
		public void TelescopeThatCannotBePositionedWarnsAndStays()
		{
			Simulation simulation = ClientDriver.CreateSimulation("Test Sky");
			List<TelescopeControl> telescopes;
			using (Form form = ShowObservatories(simulation, DateTime.MinValue, out telescopes))
			{
				string text = null;
				using (ClientDriver.WhenMessageBox(t => text = t))
				{
					// The second observatory cannot be positioned, so the double-click shows a
					// warning instead of the dialog, and its altitude stays at 90.
					ClientDriver.Call(telescopes[1], "OnDoubleClick", EventArgs.Empty);
				}
				Assert.AreEqual(Texts.ChangePositionWarning, text);
				Assert.AreEqual(90, simulation.Observatories[1].Altazimuth.Altitude);
			}
		}

		[Test()]
		public void DataTabReportsTheObjectsAndObservatories()
		{
			// The report is rendered with this stylesheet from the test directory, so the setting
			// has to be in place before DataView is built.
			Settings.Default.SimulationXsltFileName = Path.Combine(TestContext.CurrentContext.TestDirectory, "Simulation.xslt");
			Simulation simulation = ClientDriver.CreateSimulation("Test Sky");
			using (Container components = new Container())
			{
				// The container owns the view's components and, once the host form is added, the
				// form too, so leaving the using block disposes all of them.
				DataView view = new DataView(components, simulation);
				HtmlControl report = ClientDriver.Get<HtmlControl>(view, "m_DataHtmlControl");
				StringAssert.Contains("Astronomical Objects (2)", report.Text);
				StringAssert.Contains("Sigma Octantis", report.Text);
				StringAssert.Contains("Arecibo Observatory", report.Text);
				// The constellation's cell is empty and keeps its column.
				StringAssert.Contains("M1\tCrab Nebula\tUnknown\t\tRightAscensionDeclination\t", report.Text);

				// Refresh loads the new report over a selection of the old one.
				Form host = new Form();
				components.Add(host);
				host.Controls.Add(view);
				host.Show();
				report.SelectAll();
				simulation.Name = "Renamed Sky";
				ClientDriver.Get<ToolStripButton>(view, "m_RefreshToolStripButton").PerformClick();
				// The report text opens with the simulation's name, so the new name at its start
				// shows that Refresh read the simulation again.
				StringAssert.StartsWith("Renamed Sky", report.Text);
			}
		}
	}
}
