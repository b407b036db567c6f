/*
 * These tests run a ProgressForm over a scripted Worker and check what the form shows as the job
 * moves on. Execute reports 50% with "Writing rows" and then blocks on Go, while the test keeps
 * pumping messages with ClientDriver.PumpUntil; Execute therefore runs off the test's thread. The
 * test reads the form's bar, labels, buttons and panel by control name, then sets Go to let the
 * job end with Result. It then checks the final message, the Open button and the Cancel text.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms.ButtonPanel;
using PELMEDEX.Windows.Forms.Progress;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class ProgressFormTest
	{
		/// <summary>
		/// A job that reports half way, waits to be let go, and ends with the given result.
		/// </summary>
		private class Worker : IProgressWorker
		{
			public ProgressWorkerResult Result = ProgressWorkerResult.Success;
			/// <summary>
			/// Go starts unsignalled, and Set lets Execute finish. With the 10000 ms timeout, a
			/// test that never sets it still ends after ten seconds.
			/// </summary>
			public ManualResetEvent Go = new ManualResetEvent(false);
			public object Parameters;
			public bool Opened;

			public ProgressWorkerResult ExecuteResult { get; private set; }
			public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

			public void Execute(object parameters)
			{
				Parameters = parameters;
				// The event is raised with no null check, so the form must subscribe before it
				// starts Execute.
				ProgressChanged(this, new ProgressChangedEventArgs(50, "Writing rows"));
				Go.WaitOne(10000);
				// ExecuteResult is set only once the wait ends, so the form can read the result
				// only after Go.
				ExecuteResult = Result;
			}

			public void Open()
			{
				Opened = true;
			}
		}


		private static T Find<T>(Form form, string name) where T : Control
		{
			// The search goes through nested controls, and indexing [0] throws if no control has
			// that name.
			return (T)form.Controls.Find(name, true)[0];
		}

		[Test()]
		public void TheWorkersProgressAndResultReachTheForm()
		{
			Worker worker = new Worker();
			ExcelExportParameters parameters = new ExcelExportParameters("stars.xls", null);
			ProgressForm form = new ProgressForm(worker, parameters);
			form.Show();
			ProgressBar bar = Find<ProgressBar>(form, "m_ProgressBar");
			PropertyButtonPanel buttons = Find<PropertyButtonPanel>(form, "m_PropertyButtonPanel");
			Button open = Find<Button>(form, "btnOpen");

			// The bar reaches 50 only when the form handles the worker's ProgressChanged event.
			ClientDriver.PumpUntil(() => bar.Value == 50);
			Assert.AreSame(parameters, worker.Parameters);
			// The elapsed time counts the seconds while the job runs.
			Label elapsed = Find<Label>(form, "m_TimeElapsedLabel");
			string started = elapsed.Text;
			// The elapsed label must change while the job is still blocked, so the form's clock
			// runs on its own during the work.
			ClientDriver.PumpUntil(() => elapsed.Text != started);
			Assert.AreNotEqual(started, elapsed.Text);
			Assert.AreEqual("Writing rows", buttons.Message);
			StringAssert.Contains("50", Find<Label>(form, "m_PercentLoadedLabel").Text);
			Assert.IsFalse(open.Enabled);
			Assert.AreEqual("Stop", buttons.btnCancel.Text);

			// Releasing the job lets Execute return Success, after which the form enables Open and
			// fills the bar.
			worker.Go.Set();
			ClientDriver.PumpUntil(() => open.Enabled);
			Assert.AreEqual(bar.Maximum, bar.Value);
			Assert.AreEqual(" File export was successful.", buttons.Message);
			Assert.AreEqual("Cancel", buttons.btnCancel.Text);

			// Open calls the worker's Open and disposes the form.
			open.PerformClick();
			Assert.IsTrue(worker.Opened);
			Assert.IsTrue(form.IsDisposed);
		}

		[Test()]
		public void AJobCancelledWhileRunningDoesNotReportSuccess()
		{
			Worker worker = new Worker();
			ProgressForm form = new ProgressForm(worker, null);
			form.Show();
			ProgressBar bar = Find<ProgressBar>(form, "m_ProgressBar");
			PropertyButtonPanel buttons = Find<PropertyButtonPanel>(form, "m_PropertyButtonPanel");
			Button open = Find<Button>(form, "btnOpen");
			ClientDriver.PumpUntil(() => bar.Value == 50);

			// Stop is clicked while Execute is still blocked. Go is set only afterwards, so the
			// worker returns Success, yet the form reports failure.
			buttons.btnCancel.PerformClick();
			worker.Go.Set();
			ClientDriver.PumpUntil(() => buttons.btnCancel.Text == "Cancel");
			Assert.AreEqual(" File export failed", buttons.Message);
			Assert.IsFalse(open.Enabled);
		}

		[Test()]
		public void AFailedJobCannotBeOpened()
		{
			Worker worker = new Worker();
			worker.Result = ProgressWorkerResult.Failure;
			// With Go already set, Execute returns Failure as soon as it has reported progress.
			worker.Go.Set();
			using (ProgressForm form = new ProgressForm(worker, null))
			{
				form.Show();
				PropertyButtonPanel buttons = Find<PropertyButtonPanel>(form, "m_PropertyButtonPanel");
				ClientDriver.PumpUntil(() => buttons.btnCancel.Text == "Cancel");
				Assert.AreEqual(" File export failed", buttons.Message);
				Assert.IsFalse(Find<Button>(form, "btnOpen").Enabled);
				form.Close();
			}
		}
	}
}
