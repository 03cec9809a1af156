using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

public class ScraperConfigTests : IDisposable
{
    private readonly string path = Path.Combine(Application.StartupPath, "app.config");
    private readonly string saved;
    private readonly List<ScraperConfig.SettingsErrorEventArgs> errors = new List<ScraperConfig.SettingsErrorEventArgs>();

    public ScraperConfigTests()
    {
        saved = File.Exists(path) ? File.ReadAllText(path) : null;
        File.Delete(path);
    }

    public void Dispose()
    {
        if (Directory.Exists(path))
        {
            Directory.Delete(path);
        }
        File.Delete(path);
        if (saved != null)
        {
            File.WriteAllText(path, saved);
        }
    }

    private ScraperConfig Started()
    {
        ScraperConfig config = new ScraperConfig();
        config.ErrorRaised = (sender, e) => errors.Add((ScraperConfig.SettingsErrorEventArgs)e);
        config.Start();
        return config;
    }

    [Fact]
    public void StopSavesChangesThatTheNextStartLoads()
    {
        ScraperConfig config = Started();
        config.username = "alice";
        config.intervalMs = 250;
        config.Stop();

        string json = File.ReadAllText(path);
        foreach (string ignored in new[] { "ErrorRaised", "Proxies", "IsRunning", "Status", "RandomProxy" })
        {
            Assert.DoesNotContain(ignored, json);
        }
        ScraperConfig loaded = Started();
        loaded.Stop();
        Assert.Equal("alice", loaded.username);
        Assert.Equal(250, loaded.intervalMs);
        Assert.Empty(errors);
    }

    [Fact]
    public void StopWithNothingChangedWritesNoFile()
    {
        Started().Stop();
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void BrokenFileRaisesErrorAndKeepsDefaults()
    {
        File.WriteAllText(path, "not json");
        ScraperConfig config = Started();
        config.Stop();

        ScraperConfig.SettingsErrorEventArgs error = Assert.Single(errors);
        Assert.Equal("读取APP配置失败!", error.Message);
        Assert.IsAssignableFrom<JsonException>(error.Error);
        Assert.Equal(string.Empty, config.username);
        Assert.Equal(1000, config.intervalMs);
    }

    [Fact]
    public void SaveThatCannotWriteRaisesError()
    {
        Directory.CreateDirectory(path);
        ScraperConfig config = Started();
        config.username = "alice";
        config.Stop();

        Assert.Equal("保存APP配置失败!", Assert.Single(errors).Message);
    }

    [Fact]
    public void RandomProxyPicksOneOfTheProxies()
    {
        ScraperConfig config = new ScraperConfig();
        Assert.Null(config.RandomProxy);
        WebProxy first = new WebProxy("first.example", 8080);
        WebProxy second = new WebProxy("second.example", 8080);
        config.Proxies.Add(first);
        config.Proxies.Add(second);
        Assert.Contains(config.RandomProxy, new[] { first, second });
    }
}
