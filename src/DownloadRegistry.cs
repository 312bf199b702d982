/*
 * Keeps the static list of downloads and wires each entry to its own WebClient. Add builds the
 * client from request headers saved in the entry's attributes, subscribes the two shared handlers
 * and stores the client in the entry's Tag. When a client raises progress or completion, the
 * handlers find the owning entry by comparing Tag with the sender, then update its percent and
 * status.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using Site_Video_Capture;

internal sealed partial class DownloadRegistry
{
    private static List<DownloadEntry> TheDownloadList = new List<DownloadEntry>();
    public static DownloadProgressChangedEventHandler ProgressChangedHandler = new DownloadProgressChangedEventHandler(DownloadRegistry.OnDownloadProgressChanged);
    public static AsyncCompletedEventHandler CompletedHandler = new AsyncCompletedEventHandler(DownloadRegistry.OnDownloadCompleted);

    public static List<DownloadEntry> GetDownloadList()
    {
        return TheDownloadList;
    }

    /// <summary>
    /// Gives the entry a WebClient that sends its saved request headers and reports to this
    /// registry, and adds it to the list.
    /// </summary>
    public static void Add(DownloadEntry entry)
    {
        WebClient client = new WebClient();
        string referer = AttributeReader.ReadAttribute("Referer", entry.Attributes);
        string accept = AttributeReader.ReadAttribute("Accept", entry.Attributes);
        string userAgent = AttributeReader.ReadAttribute("User-Agent", entry.Attributes);
        string acceptEncoding = AttributeReader.ReadAttribute("Accept-Encoding", entry.Attributes);
        string acceptLanguage = AttributeReader.ReadAttribute("Accept-Language", entry.Attributes);
        string acceptCharset = AttributeReader.ReadAttribute("Accept-Charset", entry.Attributes);
        string cookie = AttributeReader.ReadAttribute("Cookie", entry.Attributes);
        // A header that reads back as an empty string counts as absent and is not sent.
        if (referer != string.Empty)
        {
            client.Headers.Add(HttpRequestHeader.Referer, referer);
        }
        if (accept != string.Empty)
        {
            client.Headers.Add(HttpRequestHeader.Accept, accept);
        }
        if (userAgent != string.Empty)
        {
            client.Headers.Add(HttpRequestHeader.UserAgent, userAgent);
        }
        if (acceptEncoding != string.Empty)
        {
            client.Headers.Add(HttpRequestHeader.AcceptEncoding, acceptEncoding);
        }
        if (acceptLanguage != string.Empty)
        {
            client.Headers.Add(HttpRequestHeader.AcceptLanguage, acceptLanguage);
        }
        if (acceptCharset != string.Empty)
        {
            client.Headers.Add(HttpRequestHeader.AcceptCharset, acceptCharset);
        }
        if (cookie != string.Empty)
        {
            client.Headers.Add(HttpRequestHeader.Cookie, cookie);
        }
        // This is added after the saved headers. If an Accept-Encoding value was already added,
        // WebHeaderCollection.Add appends identity to it as a comma-separated value instead of
        // replacing it.
        client.Headers.Add("Accept-Encoding: identity");
        client.DownloadProgressChanged += DownloadRegistry.ProgressChangedHandler;
        client.DownloadFileCompleted += DownloadRegistry.CompletedHandler;
        entry.Tag = client;
        DownloadRegistry.GetDownloadList().Add(entry);
    }

    private static DownloadEntry Find(object client)
    {
        // Matches Tag by reference and returns null when no entry holds this client, for example
        // after its Tag was cleared or the entry was removed.
        return TheDownloadList.Find(entry => entry.Tag == client);
    }

    private static void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        DownloadEntry entry = Find(sender);
        if (entry != null)
        {
            // Events from a client with no matching entry are ignored.
            entry.Percent = e.ProgressPercentage;
        }
    }

    /// <summary>
    /// When KeepHistory is off, a completed download leaves the list.
    /// </summary>
    private static void OnDownloadCompleted(object sender, AsyncCompletedEventArgs e)
    {
        DownloadEntry entry = Find(sender);
        if (entry == null)
        {
            return;
        }
        // Cancellation is checked before Error, so a cancelled download becomes Stopped. Only an
        // uncancelled download with an error becomes Failed, and only a clean finish sets
        // Completed and 100 percent.
        if (e.Cancelled)
        {
            entry.DownloadStatus = DownloadStatus.Stopped;
        }
        else if (e.Error != null)
        {
            entry.DownloadStatus = DownloadStatus.Failed;
        }
        else
        {
            entry.DownloadStatus = DownloadStatus.Completed;
            entry.Percent = 100;
            if (!AppSettings.Current.KeepHistory)
            {
                TheDownloadList.Remove(entry);
            }
        }
    }
}
