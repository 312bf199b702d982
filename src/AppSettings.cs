/*
 * Holds the program's options and download list in one static Current instance, persisted with
 * BinaryFormatter to a settings file in the working directory. Load starts from defaults, replaces
 * them with the file's contents when the file exists, then hands each saved entry to
 * DownloadRegistry and empties the local list. Save does the reverse: it takes the registry's
 * list, resets per-entry download state and serializes Current. Custom serialization writes each
 * field under a fixed key name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Site_Video_Capture;

[Serializable]
public sealed class AppSettings : ISerializable
{
    public MimeTypes MimeSettings = new MimeTypes();
    public decimal SizeLimit = 200m;
    public bool KeepHistory = true;
    public bool AllowDuplicates = true;
    public List<DownloadEntry> Entries = new List<DownloadEntry>();
    public string SaveFolder;
    public bool AutoSave = true;
    public static AppSettings Current = new AppSettings();

    /// <summary>
    /// The defaults point the save folder at a subfolder of the user's Personal folder and create
    /// it if needed. The deserializing constructor skips this, so a loaded folder is not created
    /// here.
    /// </summary>
    public AppSettings()
    {
        this.MimeSettings.ResetToDefault();
        this.SaveFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Youtube Downloads");
        if (!Directory.Exists(this.SaveFolder))
        {
            Directory.CreateDirectory(this.SaveFolder);
        }
    }

    public AppSettings(SerializationInfo info, StreamingContext context)
    {
        // Keys do not follow the field names. Each one must match its GetObjectData counterpart
        // exactly, or existing settings files stop loading.
        this.MimeSettings = (MimeTypes) info.GetValue("Mimes", typeof(MimeTypes));
        this.SaveFolder = info.GetString("SaveToPath");
        this.SizeLimit = info.GetDecimal("NumberOfVideosToDownload");
        this.AutoSave = info.GetBoolean("ShowMinimalInfo");
        this.AllowDuplicates = info.GetBoolean("SaveToPersonalFolder");
        this.Entries = (List<DownloadEntry>) info.GetValue("SavedDownloadList", typeof(List<DownloadEntry>));
        this.KeepHistory = info.GetBoolean("RemoveDownloadsWithFileSizesUnder1MB");
    }

    public static void Load()
    {
        Current = new AppSettings();
        if (File.Exists(ApplicationSettingsFilename))
        {
            try
            {
                using (FileStream stream = File.Open(ApplicationSettingsFilename, FileMode.Open))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    // If opening or deserializing throws, the exception is swallowed and Current
                    // stays the fresh default.
                    Current = (AppSettings) formatter.Deserialize(stream);
                    foreach (DownloadEntry entry in Current.Entries)
                    {
                        DownloadRegistry.Add(entry);
                    }
                    Current.Entries.Clear();
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void Save()
    {
        // GetDownloadList returns the registry's own list, so the status and Tag changes below
        // also apply to the live entries.
        Current.Entries = DownloadRegistry.GetDownloadList();
        foreach (DownloadEntry entry in Current.Entries)
        {
            if (entry.DownloadStatus == DownloadStatus.Downloading)
            {
                entry.DownloadStatus = DownloadStatus.Stopped;
            }
            // Tag holds the WebClient attached by DownloadRegistry.Add, and clearing it keeps the
            // client out of the serialized data.
            entry.Tag = null;
        }
        try
        {
            using (FileStream stream = File.Open(ApplicationSettingsFilename, FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, Current);
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show("The settings and the download list could not be saved to " + ApplicationSettingsFilename + ": " + ex.Message);
        }
    }

    private static string ApplicationSettingsFilename = @"SettingsVCAP.bin";
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("Mimes", this.MimeSettings, typeof(MimeTypes));
        info.AddValue("SaveToPath", this.SaveFolder, typeof(string));
        info.AddValue("NumberOfVideosToDownload", this.SizeLimit, typeof(decimal));
        info.AddValue("ShowMinimalInfo", this.AutoSave, typeof(bool));
        info.AddValue("SaveToPersonalFolder", this.AllowDuplicates, typeof(bool));
        info.AddValue("SavedDownloadList", this.Entries, typeof(List<DownloadEntry>));
        info.AddValue("RemoveDownloadsWithFileSizesUnder1MB", this.KeepHistory, typeof(bool));
    }
}
