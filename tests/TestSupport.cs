/*
 * Provides a local HTTP server whose response bodies can be rebuilt from the path and which
 * records request headers, plus Ui helpers. The helpers reset shared state, reach private fields
 * and protected methods by reflection, pump messages until a condition holds, and answer modal
 * dialogs from timer ticks. Tests run one at a time because they share AppSettings.Current, the
 * download list and the current directory.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Serves every path on 127.0.0.1 with bytes made from the path, or 404 for paths under /missing.
public sealed class LocalServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    public readonly string Root;
    public NameValueCollection LastHeaders;

    public LocalServer()
    {
        // Random.Next excludes its upper bound, so the port falls between 20000 and 39999.
        int port = new Random().Next(20000, 40000);
        Root = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Root);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static byte[] Body(string path)
    {
        // The body is the path repeated 20000 times; for example, /page.html gives 200000 ASCII
        // bytes.
        return Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat(path, 20000)));
    }

    private void Serve()
    {
        // GetContext throws once Dispose closes the listener, which ends the loop and lets the
        // thread finish.
        try
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // Only the latest request's headers are kept, so tests read them after the request
                // they are checking.
                LastHeaders = context.Request.Headers;
                string path = context.Request.Url.AbsolutePath;
                byte[] body = path.StartsWith("/missing") ? new byte[0] : Body(path);
                context.Response.StatusCode = body.Length == 0 ? 404 : 200;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
        catch (Exception)
        {
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}

public static class Ui
{
    /// <summary>A fresh working folder (where SettingsVCAP.bin goes), settings and download list.</summary>
    public static string Reset()
    {
        // WebClient raises its asynchronous events on the current synchronization context, so this
        // posts them to the test thread, where Pump's DoEvents runs them.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        string folder = Path.Combine(Path.GetTempPath(), "svc-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.CurrentDirectory = folder;
        AppSettings.Current = new AppSettings();
        AppSettings.Current.SaveFolder = folder;
        DownloadRegistry.GetDownloadList().Clear();
        return folder;
    }

    public static T Field<T>(object owner, string name)
    {
        return (T) owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
    }

    public static void Raise(object control, string method, EventArgs e)
    {
        control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
    }

    public static void Pump(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(20);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        Assert.True(done(), "timed out");
    }

    /// <summary>Once a visible open form matches, runs act on it: the way a user answers a modal dialog.</summary>
    public static void OnDialog(Func<Form, bool> match, Action<Form> act)
    {
        // A WinForms timer ticks on the UI thread, even inside a modal dialog's message loop, so
        // it must be started before the click that opens the dialog and blocks.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            Form found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
            if (found != null)
            {
                // The timer is disposed before act runs, so it fires only once, even when act
                // opens a nested dialog.
                timer.Dispose();
                act(found);
            }
        };
        timer.Start();
    }

    public static void OnDialog<T>(Action<T> act) where T : Form
    {
        OnDialog(f => f is T, f => act((T) f));
    }
}
