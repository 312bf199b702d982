/*
 * Runs each main job end to end through the real forms: startup and exit, a download from
 * LocalServer, choosing a save folder, editing a download, editing MIME settings, the About box,
 * saving and reloading settings, and fetching page text. Most tests begin with Ui.Reset for a
 * fresh folder and fresh state. Dialog answers are registered with Ui.OnDialog before the click
 * that opens the dialog, and tests wait on downloads with Ui.Pump.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Site_Video_Capture;
using Xunit;

// One test a job, each through the forms as the program joins them.
public class JobTests
{
    [Fact]
    public void Start_OpensTheMainWindowAndSavesSettingsOnExit()
    {
        Ui.Reset();
        string shownFolder = null;
        // This is registered before the entry point runs because Application.Run blocks until the
        // form closes, and closing the form lets Main go on to its save step.
        Ui.OnDialog<MainForm>(f =>
        {
            shownFolder = Ui.Field<Label>(f, "label2").Text;
            f.Close();
        });
        // Main takes no arguments, so Load, Run and the conditional Save all run as they would on
        // a real start.
        typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
        Assert.Equal(AppSettings.Current.SaveFolder, shownFolder);
        // Reset made the working folder new and empty, and Main saves only when AutoSave is set.
        // The test therefore expects that flag to be on after Load and the file to land in the
        // current directory.
        Assert.True(File.Exists("SettingsVCAP.bin"));
    }

    [Fact]
    public void Download_SavesTheVideoWithItsHeadersAndShowsProgress()
    {
        string folder = Ui.Reset();
        using (LocalServer server = new LocalServer())
        using (MainForm form = new MainForm())
        {
            form.Show();
            // The address, referer and user agent typed here are expected to reach the server as
            // the request path and the Referer and User-Agent headers.
            Ui.Field<TextBox>(form, "textBox1").Text = server.Root + "video1.mp4";
            Ui.Field<TextBox>(form, "textBox2").Text = "http://127.0.0.1/page";
            Ui.Field<TextBox>(form, "textBox4").Text = "TestAgent/1.0";
            Ui.Field<Button>(form, "button1").PerformClick();
            DownloadEntry entry = DownloadRegistry.GetDownloadList().Single();
            List<int> mismatches = new List<int>();
            // This handler is added after the click, and delegates run in the order they were
            // added. A Percent that already equals ProgressPercentage therefore shows that the
            // earlier handler updated the entry first.
            int progressEvents = 0;
            ((WebClient) entry.Tag).DownloadProgressChanged += (s, e) =>
            {
                progressEvents++;
                if (entry.Percent != e.ProgressPercentage)
                {
                    mismatches.Add(entry.Percent);
                }
            };
            // Pump runs the message loop so that queued progress and completion events can run on
            // this thread.
            Ui.Pump(() => entry.DownloadStatus == DownloadStatus.Completed);
            Assert.True(progressEvents > 0);
            Assert.Empty(mismatches);
            // Body rebuilds the served bytes; for example, /video1.mp4 repeated 20000 times is
            // 220000 bytes. The file is expected in the save folder under the URL's last segment.
            Assert.Equal(LocalServer.Body("/video1.mp4"), File.ReadAllBytes(Path.Combine(folder, "video1.mp4")));
            Assert.Equal("TestAgent/1.0", server.LastHeaders["User-Agent"]);
            Assert.Equal("http://127.0.0.1/page", server.LastHeaders["Referer"]);
            // No cookie was given, so no Cookie header may be sent.
            Assert.Null(server.LastHeaders["Cookie"]);
            DataGridViewRow row = Ui.Field<DataGridView>(form, "downloadGrid").Rows[0];
            // The grid row is expected to show file name, status and percent, in that column
            // order.
            Assert.Equal(new object[] { "video1.mp4", DownloadStatus.Completed, 100 }, row.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
        }
    }

    [Fact]
    public void Browse_SetsTheSaveFolder()
    {
        Ui.Reset();
        using (MainForm form = new MainForm())
        {
            form.Show();
            // This answers the folder browser by its title. The test takes the first child of the
            // tree's root to be the folder that SpecialFolder.Personal names.
            Ui.OnDialog(f => f.Text == "Browse For Folder", f =>
            {
                TreeView tree = f.Controls.OfType<TreeView>().First();
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
            // button2 opens the folder browser, so the answer registered above runs during this
            // click.
            Ui.Field<Button>(form, "button2").PerformClick();
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Assert.Equal(personal, AppSettings.Current.SaveFolder);
            Assert.Equal(personal, Ui.Field<Label>(form, "label2").Text);
        }
    }

    [Fact]
    public void EditingAStoppedDownload_CancelKeepsItAndOkWritesBackAndFinishesIt()
    {
        string folder = Ui.Reset();
        using (LocalServer server = new LocalServer())
        {
            // A new entry starts as Stopped, which is the state this test edits.
            DownloadEntry entry = new DownloadEntry();
            entry.Url = server.Root + "old.mp4";
            entry.FileName = Path.Combine(folder, "old.mp4");
            DownloadRegistry.Add(entry);
            using (MainForm form = new MainForm())
            {
                form.Show();
                DataGridView grid = Ui.Field<DataGridView>(form, "downloadGrid");
                // On the cancel path, the changed address must not be written back to the entry.
                Ui.OnDialog<EntryEditForm>(f =>
                {
                    Ui.Field<TextBox>(f, "TextBox5").Text = "changed";
                    Ui.Field<Button>(f, "Button2").PerformClick();
                });
                // Raise calls the protected OnCellDoubleClick for column 0, row 0, as a real
                // double-click on the first cell would.
                Ui.Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
                Assert.Equal(server.Root + "old.mp4", entry.Url);
                Assert.Equal(DownloadStatus.Stopped, entry.DownloadStatus);

                // On the OK path, the new address and file are written back, and the download is
                // expected to start and finish.
                Ui.OnDialog<EntryEditForm>(f =>
                {
                    Ui.Field<TextBox>(f, "TextBox5").Text = server.Root + "new.mp4";
                    Ui.Field<TextBox>(f, "TextBox6").Text = Path.Combine(folder, "new.mp4");
                    Ui.Field<Button>(f, "Button1").PerformClick();
                });
                Ui.Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
                Ui.Pump(() => entry.DownloadStatus == DownloadStatus.Completed);
                Assert.Equal(LocalServer.Body("/new.mp4"), File.ReadAllBytes(Path.Combine(folder, "new.mp4")));
                // The grid shows only the file name, not the full path typed into TextBox6.
                Assert.Equal("new.mp4", grid.Rows[0].Cells[0].Value);
            }
        }
    }

    [Fact]
    public void MimeSettings_AddRemoveAndOkStoreTheListLimitAndCheckBoxes()
    {
        Ui.Reset();
        using (MainForm form = new MainForm())
        {
            form.Show();
            // The outer answer fills in the MIME dialog, and each inner OptionsForm answer is
            // registered before addButton opens that form.
            Ui.OnDialog<MimeTypesForm>(m =>
            {
                foreach (string type in new[] { "video/ogg", "audio/ogg" })
                {
                    Ui.OnDialog<OptionsForm>(o =>
                    {
                        Ui.Field<TextBox>(o, "TextBox1").Text = type;
                        Ui.Field<TextBox>(o, "TextBox2").Text = ".ogg";
                        Ui.Field<TextBox>(o, "TextBox3").Text = "Ogg";
                        Ui.Field<ComboBox>(o, "ComboBox1").SelectedItem = MimeTypeType.Audio;
                        Ui.Field<Button>(o, "Button1").PerformClick();
                    });
                    Ui.Field<Button>(m, "addButton").PerformClick();
                }
                // Row 0 is the first default, video/mp4, which is why the expected list below uses
                // Skip(1).
                Ui.Field<DataGridView>(m, "mimeGrid").Rows[0].Selected = true;
                Ui.Field<Button>(m, "removeButton").PerformClick();
                Ui.Field<NumericUpDown>(m, "sizeLimitNumeric").Value = 500;
                Ui.Field<CheckBox>(m, "allowDuplicatesCheckBox").Checked = false;
                Ui.Field<CheckBox>(m, "keepHistoryCheckBox").Checked = false;
                Ui.Field<Button>(m, "okButton").PerformClick();
            });
            Ui.Field<Button>(form, "button3").PerformClick();
        }
        MimeTypes stored = AppSettings.Current.MimeSettings;
        MimeTypes defaults = new MimeTypes();
        defaults.ResetToDefault();
        // The expected order is the five remaining defaults followed by the two added types, in
        // the order they were added.
        Assert.Equal(defaults.Skip(1).Select(t => t.Type).Concat(new[] { "video/ogg", "audio/ogg" }), stored.Select(t => t.Type));
        Assert.Equal(MimeTypeType.Audio, stored.Last().FileType);
        Assert.Equal(500m, AppSettings.Current.SizeLimit);
        Assert.False(AppSettings.Current.AllowDuplicates);
        Assert.False(AppSettings.Current.KeepHistory);
    }

    [Fact]
    public void About_ShowsTheVersionAndMoreShowsAndHidesTheDetails()
    {
        Ui.Reset();
        string version = null;
        List<bool> shown = new List<bool>();
        using (MainForm form = new MainForm())
        {
            form.Show();
            Ui.OnDialog<AboutForm>(a =>
            {
                version = Ui.Field<Label>(a, "Label2").Text;
                GroupBox details = Ui.Field<GroupBox>(a, "GroupBox3");
                // The first click on cmdMore should show the details and grow the form past them,
                // and the second should hide them again, giving true, true, false, false.
                for (int i = 0; i < 2; i++)
                {
                    Ui.Field<Button>(a, "cmdMore").PerformClick();
                    shown.Add(details.Visible && Ui.Field<RichTextBox>(a, "RichTextBox1").Visible);
                    shown.Add(a.ClientSize.Height > details.Bottom);
                }
                a.Close();
            });
            // Raising the click on linkLabel1 opens the About box; a null link is enough because
            // only the event is raised.
            Ui.Raise(Ui.Field<LinkLabel>(form, "linkLabel1"), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));
        }
        Assert.Equal("Version " + typeof(AboutForm).Assembly.GetName().Version, version);
        Assert.Equal(new[] { true, true, false, false }, shown);
    }

    [Fact]
    public void SettingsAndDownloads_AreKeptBetweenRunsAndADamagedFileGivesDefaults()
    {
        string folder = Ui.Reset();
        AppSettings.Current.SizeLimit = 42;
        AppSettings.Current.AllowDuplicates = false;
        AppSettings.Current.KeepHistory = false;
        AppSettings.Current.MimeSettings.Add(new MimeType("video/ogg", ".ogv", "Ogg video", MimeTypeType.Video));
        DownloadEntry running = new DownloadEntry();
        running.Url = "http://127.0.0.1/a.mp4";
        // The header text uses Name: value lines separated by \n, the form that ReadAttribute
        // parses.
        running.Attributes = "Referer: http://127.0.0.1/page\nCookie: id=7";
        DownloadRegistry.Add(running);
        // Status and percent are set after Add, so the saved entry is mid-download at 40 percent.
        running.DownloadStatus = DownloadStatus.Downloading;
        running.Percent = 40;
        AppSettings.Save();
        // The list is emptied so that an entry present after Load can only have come from the
        // file.
        DownloadRegistry.GetDownloadList().Clear();

        AppSettings.Load();
        Assert.Equal(42m, AppSettings.Current.SizeLimit);
        Assert.False(AppSettings.Current.AllowDuplicates);
        Assert.False(AppSettings.Current.KeepHistory);
        Assert.Equal(folder, AppSettings.Current.SaveFolder);
        Assert.Equal("video/ogg", AppSettings.Current.MimeSettings.Last().Type);
        DownloadEntry entry = DownloadRegistry.GetDownloadList().Single();
        // A download saved while running is expected back as Stopped, with its percent kept.
        Assert.Equal(new object[] { "http://127.0.0.1/a.mp4", DownloadStatus.Stopped, 40 }, new object[] { entry.Url, entry.DownloadStatus, entry.Percent });
        // The client's headers are expected to come from the Attributes text. Referer and Cookie
        // are set, and with no User-Agent line, none is set.
        WebHeaderCollection headers = ((WebClient) entry.Tag).Headers;
        Assert.Equal("http://127.0.0.1/page", headers[HttpRequestHeader.Referer]);
        Assert.Equal("id=7", headers[HttpRequestHeader.Cookie]);
        Assert.Null(headers[HttpRequestHeader.UserAgent]);

        // The file is overwritten with text that cannot be read back, so Load should fall back to
        // defaults: SizeLimit 200 and an empty download list.
        File.WriteAllText("SettingsVCAP.bin", "damaged");
        DownloadRegistry.GetDownloadList().Clear();
        AppSettings.Load();
        Assert.Equal(200m, AppSettings.Current.SizeLimit);
        Assert.Empty(DownloadRegistry.GetDownloadList());
    }

    [Fact]
    public void WebHelper_ReturnsAPagesText()
    {
        using (LocalServer server = new LocalServer())
        {
            string expected = Encoding.ASCII.GetString(LocalServer.Body("/page.html"));
            // Both methods should return the same ASCII body that Body builds for /page.html.
            Assert.Equal(expected, WebHelper.GetResponseText(server.Root + "page.html"));
            Assert.Equal(expected, WebHelper.ReadRemoteText(server.Root + "page.html"));
        }
    }
}
