using System;
using System.ComponentModel;

namespace PELMEDEX.Windows.Forms.Progress
{
    /// <summary>
    /// A long job that a ProgressForm runs on a background thread, such as an export to a file.
    /// </summary>
    public interface IProgressWorker
    {
        /// <summary>
        /// Gets how the last Execute ended.
        /// </summary>
        ProgressWorkerResult ExecuteResult { get; }

        /// <summary>
        /// Raised from Execute with the percent done (0 to 100) and, optionally, a message string
        /// as the user state.
        /// </summary>
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Runs the job; called on a background thread.
        /// </summary>
        /// <param name="parameters">The parameters handed to the ProgressForm.</param>
        void Execute(object parameters);

        /// <summary>
        /// Opens the job's result, such as the exported file.
        /// </summary>
        void Open();
    }
}
