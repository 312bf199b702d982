/*
 * Checks the rules the jobs depend on. The download button refuses an empty address, and also a
 * repeated one while duplicates are off. Completion sets the status by cancel, error or success
 * and drops finished downloads when history is off. Resetting MIME types refills the grid without
 * changing the stored list unless OK is pressed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Site_Video_Capture;
using Xunit;

// The rules and error paths that the jobs rest on.
public class RuleTests
{
    [Fact]
    public void Download_RefusesAnEmptyAddressAndADuplicateWhileDuplicatesAreOff()
    {
        Ui.Reset();
        using (LocalServer server = new LocalServer())
        using (MainForm form = new MainForm())
        {
            form.Show();
            TextBox address = Ui.Field<TextBox>(form, "textBox1");
            Button download = Ui.Field<Button>(form, "button1");
            int messages = 0;
            // Of the three clicks, the empty text and the repeated a.mp4 each raise a message box,
            // and the middle one is accepted, giving two messages and one download.
            foreach (string text in new[] { "", server.Root + "a.mp4", server.Root + "a.mp4" })
            {
                // A new answer is registered for each click because each answer disposes its timer
                // after its first match.
                Ui.OnDialog(f => f.GetType().Name == "MessageBoxForm", f =>
                {
                    messages++;
                    f.Close();
                });
                AppSettings.Current.AllowDuplicates = false;
                address.Text = text;
                download.PerformClick();
            }
            Assert.Equal(2, messages);
            Assert.Single(DownloadRegistry.GetDownloadList());

            AppSettings.Current.AllowDuplicates = true;
            // The same address is sent again and accepted, because duplicates are now on.
            download.PerformClick();
            Assert.Equal(2, DownloadRegistry.GetDownloadList().Count);
            // Waits for both downloads to stop before the server and form are disposed.
            Ui.Pump(() => DownloadRegistry.GetDownloadList().All(d => d.DownloadStatus != DownloadStatus.Downloading));
        }
    }

    [Fact]
    public void Completion_SetsTheStatusByOutcomeAndDropsCompletedDownloadsWithoutHistory()
    {
        Ui.Reset();
        DownloadEntry[] entries = Enumerable.Range(0, 4).Select(i => new DownloadEntry()).ToArray();
        foreach (DownloadEntry entry in entries)
        {
            DownloadRegistry.Add(entry);
            entry.DownloadStatus = DownloadStatus.Downloading;
        }
        // The sender is the entry's Tag. A cancel gives Stopped, an error gives Failed, and a
        // plain success gives Completed at 100 percent.
        DownloadRegistry.CompletedHandler(entries[0].Tag, new AsyncCompletedEventArgs(null, true, null));
        DownloadRegistry.CompletedHandler(entries[1].Tag, new AsyncCompletedEventArgs(new WebException("refused"), false, null));
        DownloadRegistry.CompletedHandler(entries[2].Tag, new AsyncCompletedEventArgs(null, false, null));
        AppSettings.Current.KeepHistory = false;
        // With KeepHistory off, a completed download is also removed from the list, so only the
        // first three remain.
        DownloadRegistry.CompletedHandler(entries[3].Tag, new AsyncCompletedEventArgs(null, false, null));

        Assert.Equal(new[] { DownloadStatus.Stopped, DownloadStatus.Failed, DownloadStatus.Completed, DownloadStatus.Completed }, entries.Select(e => e.DownloadStatus).ToArray());
        Assert.Equal(100, entries[2].Percent);
        Assert.Equal(entries.Take(3), DownloadRegistry.GetDownloadList());
    }

    [Fact]
    public void MimeReset_ShowsTheDefaultsReenablesRemoveAndCancelKeepsTheStoredList()
    {
        Ui.Reset();
        // The stored list goes from six defaults to five, the count checked after Cancel.
        AppSettings.Current.MimeSettings.RemoveAt(0);
        using (MimeTypesForm form = new MimeTypesForm())
        {
            form.Show();
            DataGridView grid = Ui.Field<DataGridView>(form, "mimeGrid");
            Button remove = Ui.Field<Button>(form, "removeButton");
            // Removing every row should leave Remove disabled until Reset brings the defaults
            // back.
            while (grid.Rows.Count > 0)
            {
                grid.Rows[0].Selected = true;
                remove.PerformClick();
            }
            Assert.False(remove.Enabled);
            Ui.Field<Button>(form, "resetButton").PerformClick();
            MimeTypes defaults = new MimeTypes();
            defaults.ResetToDefault();
            Assert.Equal(defaults.Count, grid.Rows.Count);
            Assert.True(remove.Enabled);
            Ui.Field<Button>(form, "cancelButton").PerformClick();
        }
        Assert.Equal(5, AppSettings.Current.MimeSettings.Count);
    }
}
