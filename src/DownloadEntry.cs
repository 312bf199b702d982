/*
 * Holds one download's address, target file, header text, status and percent, and starts the
 * transfer through the WebClient kept in Tag.
 */
using System;
using System.Net;

namespace Site_Video_Capture
{
    public enum DownloadStatus
    {
        Stopped,
        Downloading,
        Completed,
        Failed
    }

    [Serializable]
    public sealed class DownloadEntry
    {
        public string Url;
        public string FileName;
        public string Attributes;
        public DownloadStatus DownloadStatus = DownloadStatus.Stopped;
        public int Percent;
        /// <summary>
        /// This must hold a WebClient before Start is called.
        /// </summary>
        public object Tag;

        public void Start()
        {
            // Percent and status are reset before the asynchronous call returns.
            this.Percent = 0;
            this.DownloadStatus = DownloadStatus.Downloading;
            ((WebClient) this.Tag).DownloadFileAsync(new Uri(this.Url), this.FileName);
        }
    }
}
