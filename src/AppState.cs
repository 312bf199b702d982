/*
 * Process-wide static download counters, each starting at zero, and a private static download
 * list; the class holds no instance state.
 */
using System.Collections.Generic;
using Site_Video_Capture;

public sealed class AppState
{
    public static int DownloadCount = 0;
    public static int CompletedCount = 0;
    public static int FailedCount = 0;
    public static int StoppedCount = 0;
    public static int QueuedCount = 0;
    public static int PendingCount = 0;
    public static int RetryCount = 0;
    private static string JSON_Request_QuestionA = "https://quiz.example/q/adult";

    private static List<DownloadEntry> TheDownloadList = new List<DownloadEntry>();
}
