using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PELMEDEX.Interop.Windows;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// Reaches the client's designer fields and handlers, pumps messages, answers the modal
	/// dialogs a handler opens, and writes the simulation files the tests open.
	/// </summary>
	internal static class ClientDriver
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, Members).GetValue(owner);
		}

		public static object Call(object owner, string method, params object[] args)
		{
			Type[] types = Array.ConvertAll(args, a => a.GetType());
			return owner.GetType().GetMethod(method, Members, null, types, null).Invoke(owner, args);
		}

		/// <summary>
		/// Runs an action handler (sender, EventArgs) of the form or control.
		/// </summary>
		public static void Execute(object owner, string handler)
		{
			owner.GetType().GetMethod(handler, Members).Invoke(owner, new object[] { owner, EventArgs.Empty });
		}

		/// <summary>
		/// Presses a key as the keyboard does: its key-down and key-up are posted to the window
		/// that has the focus, and the message loop makes the character message from the key-down.
		/// </summary>
		private static void Post(Keys key)
		{
			Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
			Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
			IntPtr focus = (IntPtr)xplatUI.GetMethod("GetFocus", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
			MethodInfo post = xplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
			post.Invoke(null, new object[] { focus, Enum.ToObject(msg, (int)WINDOWS_MESSAGE.WM_KEYDOWN), (IntPtr)(int)key, IntPtr.Zero });
			post.Invoke(null, new object[] { focus, Enum.ToObject(msg, (int)WINDOWS_MESSAGE.WM_KEYUP), (IntPtr)(int)key, IntPtr.Zero });
		}

		/// <summary>
		/// Presses a key (see <see cref="Post"/>) and lets the pending messages through.
		/// </summary>
		public static void Press(Keys key)
		{
			Post(key);
			Application.DoEvents();
		}

		/// <summary>
		/// Shows the form as a dialog, as users get it, presses the keys in its message loop one a
		/// tick (see <see cref="Post"/>), then closes it.
		/// </summary>
		public static void PressInDialog(Form form, params Keys[] keys)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			int pressed = 0;
			timer.Interval = 200;
			timer.Tick += delegate
			{
				if (pressed < keys.Length)
				{
					Post(keys[pressed++]);
				}
				else
				{
					timer.Stop();
					form.Close();
				}
			};
			timer.Start();
			form.ShowDialog();
			timer.Dispose();
		}

		public static void PumpUntil(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(15);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Hands the first dialog that <paramref name="answer"/> takes (returns true for) to it,
		/// from a timer that ticks inside the modal loop of the dialog that is shown next. Any
		/// other dialog, or one left unanswered for ten seconds, is closed, so that a test fails
		/// instead of hanging.
		/// </summary>
		public static System.Windows.Forms.Timer WhenOpen(Func<Form, bool> answer)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			Form answered = null;
			int ticks = 0;
			timer.Interval = 100;
			timer.Tick += delegate
			{
				ticks++;
				Form[] open = new Form[Application.OpenForms.Count];
				((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
				foreach (Form form in open)
				{
					if (!form.Visible || !form.Modal || form == answered)
						continue;
					if (answered == null && answer(form))
						answered = form;
					else if (answered != null || ticks > 100)
						form.Close();
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// Closes the next message box and hands on its text.
		/// </summary>
		public static System.Windows.Forms.Timer WhenMessageBox(Action<string> text)
		{
			return WhenOpen(form =>
			{
				if (!form.GetType().Name.Contains("MessageBox"))
					return false;
				text((string)form.GetType().GetField("msgbox_text", Members).GetValue(form));
				form.Close();
				return true;
			});
		}

		/// <summary>
		/// A simulation of two observatories (Kitt Peak, positionable; Arecibo, not) and two
		/// objects, one of which (Octans) is never above the northern observatories' horizon.
		/// </summary>
		public static Simulation CreateSimulation(string name)
		{
			Simulation simulation = new Simulation(name, ObservationType.RotatingEarth, new DateTime(2007, 11, 7, 4, 0, 0));
			AstronomicalObject crab = new AstronomicalObject("M1", "Crab Nebula", "Red");
			crab.Position = new Position(83.5, 22);
			simulation.AstronomicalObjects.Add(crab);
			AstronomicalObject octans = new AstronomicalObject("SigmaOct", "Sigma Octantis", "Blue");
			octans.Position = new Position(317, -88.9);
			simulation.AstronomicalObjects.Add(octans);

			Observatory kittPeak = new Observatory("Tucson", "Kitt Peak National Observatory");
			kittPeak.Coordinates.Latitude = 32.23331;
			kittPeak.Coordinates.Longitude = -110.948093;
			kittPeak.ViewAngle = 5;
			simulation.Observatories.Add(kittPeak);
			Observatory arecibo = new Observatory("Arecibo", "Arecibo Observatory");
			arecibo.Coordinates.Latitude = 18.37834;
			arecibo.Coordinates.Longitude = -66.7506;
			arecibo.ViewAngle = 5;
			arecibo.IsPositionable = false;
			simulation.Observatories.Add(arecibo);
			return simulation;
		}

		public static string TempFile()
		{
			return Path.Combine(Path.GetTempPath(), "StellarResults-" + Guid.NewGuid().ToString("N") + ".sim");
		}
	}
}
