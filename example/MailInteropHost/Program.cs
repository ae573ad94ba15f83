/*
 * Reads a job name and an optional run ID from the command line, creates PublicInterface on the
 * Mock data layer, and runs the one job named. SendComplete is subscribed before the job runs, so
 * a send that finishes prints "SendComplete". The process exits with 0 after a known job, or
 * prints usage and exits with 1 when the job is missing or unknown.
 */
using System;
using CREAMMailInterop;

namespace MailInteropHost
{
    /// <summary>
    /// Stands in for the Microsoft Access front end: creates PublicInterface on the Mock data layer,
    /// as Access does through COM, and calls one of its jobs.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // With no arguments the job is the empty string, which falls through to the usage
            // branch.
            string job = args.Length > 0 ? args[0] : string.Empty;
            // An absent run ID becomes 0, while a run ID that is not a number makes int.Parse
            // throw FormatException before any job starts.
            int runId = args.Length > 1 ? int.Parse(args[1]) : 0;

            // The using block disposes the interface on every way out, including the early return
            // 1 from the usage branch.
            using (PublicInterface mailInterop = new PublicInterface(string.Empty, DataAccessLayers.Mock))
            {
                mailInterop.SendComplete += () => Console.WriteLine("SendComplete");
                switch (job)
                {
                    case "settings":
                        mailInterop.ShowSettings();
                        break;
                    case "ready":
                        Console.WriteLine(mailInterop.ClientReady);
                        break;
                    case "test":
                        mailInterop.SendTestMessage();
                        break;
                    case "bulk":
                        mailInterop.StartBulkMessaging(runId, "Mail run complete", "Mail Run");
                        break;
                    case "clear":
                        mailInterop.ClearRunData(runId);
                        break;
                    default:
                        Console.WriteLine("usage: MailInteropHost <settings|ready|test|bulk|clear> [runId]");
                        return 1;
                }
            }
            return 0;
        }
    }
}
