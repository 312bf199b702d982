using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using Site_Video_Capture;

internal sealed partial class DownloadRegistry
{
    private static List<DownloadEntry> TheDownloadList = new List<DownloadEntry>();
    public static DownloadProgressChangedEventHandler ProgressChangedHandler = new DownloadProgressChangedEventHandler(DownloadRegistry.OnDownloadProgressChanged);
    public static AsyncCompletedEventHandler CompletedHandler = new AsyncCompletedEventHandler(DownloadRegistry.OnDownloadCompleted);
}
