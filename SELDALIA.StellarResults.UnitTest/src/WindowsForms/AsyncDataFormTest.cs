using System;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class AsyncDataFormTest
	{
		/// <summary>
		/// A form over the library's AsyncDataForm that records each step of its cycle.
		/// </summary>
		private class RecordingForm : AsyncDataForm
		{
			public bool Loaded, Stored, Valid = true, FailLoad, FailStore;
			public bool ControlsShown { get { return _FormControlsPanel.Visible; } }
			public void MarkDirty() { IsDirty = true; }
			public void ClickOk() { _OkButton.PerformClick(); }

			protected override bool PerformDataRetrievalSequence()
			{
				if (FailLoad)
				{
					throw new InvalidOperationException("no data");
				}
				Loaded = true;
				return true;
			}

			protected override bool PerformSynchronousDataValidation()
			{
				return Valid;
			}

			protected override bool PerformDataStorageSequence()
			{
				if (FailStore)
				{
					throw new InvalidOperationException("disk full");
				}
				Stored = true;
				return true;
			}
		}


		/// <summary>
		/// Closes the first message box that opens while the timer runs and returns its caption.
		/// </summary>
		private static System.Windows.Forms.Timer CloseMessageBox(Action<string> caption)
		{
			System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
			closer.Interval = 100;
			closer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open.GetType().Name.Contains("MessageBox"))
					{
						closer.Stop();
						caption(open.Text);
						open.Invoke(new MethodInvoker(open.Close));
						break;
					}
				}
			};
			closer.Start();
			return closer;
		}

		[Test()]
		public void LoadThenOkStoresTheChangesAndCloses()
		{
			RecordingForm form = new RecordingForm();
			form.Show();
			ClientDriver.PumpUntil(() => form.ControlsShown);
			Assert.IsTrue(form.Loaded);

			form.MarkDirty();
			form.ClickOk();
			ClientDriver.PumpUntil(() => form.IsDisposed);
			Assert.IsTrue(form.Stored);
			Assert.AreEqual(DialogResult.OK, form.DialogResult);
			Assert.IsTrue(form.IsDisposed);
		}

		[Test()]
		public void OkOnAnUnchangedFormClosesWithoutStoring()
		{
			RecordingForm form = new RecordingForm();
			form.Show();
			ClientDriver.PumpUntil(() => form.ControlsShown);

			form.ClickOk();
			ClientDriver.PumpUntil(() => form.IsDisposed);
			Assert.IsFalse(form.Stored);
			Assert.AreEqual(DialogResult.OK, form.DialogResult);
		}

		/// <summary>
		/// OK on invalid data, from a timer inside the dialog's modal loop: the error is shown and
		/// the dialog stays open until the user closes it, and then gives no OK.
		/// </summary>
		[Test()]
		public void InvalidDataShowsTheErrorAndStoresNothing()
		{
			using (RecordingForm form = new RecordingForm())
			using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer())
			{
				form.Valid = false;
				string caption = null;
				bool clicked = false;
				user.Interval = 100;
				user.Tick += delegate
				{
					if (!form.ControlsShown)
						return;
					user.Stop();
					if (clicked)
					{
						form.Close();
						return;
					}
					clicked = true;
					form.MarkDirty();
					using (CloseMessageBox(text => caption = text))
					{
						form.ClickOk();
					}
					user.Start();
				};
				user.Start();

				Assert.AreEqual(DialogResult.Cancel, form.ShowDialog());
				Assert.AreEqual("Error", caption);
				Assert.IsFalse(form.Stored);
			}
		}

		/// <summary>
		/// OK on changes whose storage fails: the error is shown once the storage has ended, and the
		/// dialog stays open with the changes until the user closes it, and then gives no OK.
		/// </summary>
		[Test()]
		public void AFailedStoreShowsTheErrorAndKeepsTheDialogOpen()
		{
			using (RecordingForm form = new RecordingForm())
			using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer())
			{
				form.FailStore = true;
				string caption = null;
				System.Windows.Forms.Timer closer = null;
				user.Interval = 100;
				user.Tick += delegate
				{
					if (!form.ControlsShown)
						return;
					if (caption != null)
					{
						user.Stop();
						form.Close();
					}
					else if (closer == null)
					{
						closer = CloseMessageBox(text => caption = text);
						form.MarkDirty();
						form.ClickOk();
					}
				};
				user.Start();

				Assert.AreEqual(DialogResult.Cancel, form.ShowDialog());
				closer.Dispose();
				Assert.AreEqual("Error", caption);
			}
		}

		[Test()]
		public void AFailedLoadShowsTheErrorAndThenTheForm()
		{
			RecordingForm form = new RecordingForm();
			form.FailLoad = true;
			string caption = null;
			using (CloseMessageBox(text => caption = text))
			{
				form.Show();
				ClientDriver.PumpUntil(() => form.ControlsShown);
			}

			Assert.AreEqual("Error", caption);
			Assert.IsFalse(form.Loaded);
			Assert.IsTrue(form.ControlsShown);
			form.Close();
		}
	}
}
