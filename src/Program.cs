/*
 * Loads settings, runs the main window until it closes, and saves settings only if AutoSave is
 * set.
 */
using System;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        AppSettings.Load();
        Application.Run(new MainForm());
        if (AppSettings.Current.AutoSave)
        {
            AppSettings.Save();
        }
    }
}
