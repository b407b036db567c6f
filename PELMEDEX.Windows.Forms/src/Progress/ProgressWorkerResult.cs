namespace PELMEDEX.Windows.Forms.Progress
{
    /// <summary>
    /// How an IProgressWorker's job ended.
    /// </summary>
    public enum ProgressWorkerResult
    {
        Failure,
        Success
    }
}
