using EmailScraper.Properties;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void LinkDialogUrlsComeBackAfterSaveAndReload()
    {
        Settings settings = Settings.GetInstance();
        settings.LinkDialogURLs = "http://a.example/ http://b.example/";
        settings.Save();
        settings.LinkDialogURLs = "";
        settings.Reload();
        Assert.Equal("http://a.example/ http://b.example/", settings.LinkDialogURLs);
    }
}
