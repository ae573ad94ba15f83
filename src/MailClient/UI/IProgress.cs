namespace MailClient.UI
{
    /// <summary>
    /// Callbacks a sender uses to report progress: start with a total, advance per message, and
    /// finish with a closing message.
    /// </summary>
    public interface IProgress
    {
        void StartProgress(int totalMessages, int batchSize);
        void EndProgress(string message);
        void StartBatch();
        void EndBatch();
        void UpdateProgress(string progressCaption);
        void UpdateBatch();
        void ShowWaitMessage();
    }
}
