using System;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        ScraperConfig config = new ScraperConfig();
        config.ErrorRaised = (sender, e) => MessageBox.Show(((ScraperConfig.SettingsErrorEventArgs)e).Message);
        config.Start();
        Form form = new Form { Text = "EmailScraper" };
        form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = config });
        Application.Run(form);
        config.Stop();
    }
}
