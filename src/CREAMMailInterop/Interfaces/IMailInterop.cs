/*
 * Declares the mail interop contract offered to callers and its event interface.
 * IMailInteropEvents is marked IDispatch so that COM clients can receive SendComplete through
 * late-bound dispatch.
 */
using CREAMMailInterop.DAO;

namespace CREAMMailInterop.Interfaces
{
    public interface IMailInterop
    {
        void ShowSettings();

        bool ClientReady { get; }

        void SendTestMessage();

        void StartBulkMessaging(int mainRecordId, string completionMessage, string completionCaption);

        void SetConnection(string connectionString, DataAccessLayers method);

        void Dispose();
    }

    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMailInteropEvents
    {
        void SendComplete();
    }
}
