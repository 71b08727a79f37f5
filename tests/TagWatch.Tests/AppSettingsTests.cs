/*
 * AppSettings kept in a temporary folder: saved and loaded again, and the defaults when no file
 * exists, where an empty PIN opens Configuration.
 */
using System.IO;
using TagWatch;
using Xunit;

public class AppSettingsTests : System.IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "tagwatch-" + System.Guid.NewGuid().ToString("N"));

    public AppSettingsTests() => AppSettings.FilePath = Path.Combine(_folder, "settings.json");

    public void Dispose()
    {
        if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
    }

    [Fact]
    public void SavedSettingsLoadAgain()
    {
        new AppSettings { HistoryMode = HistoryMode.SameDay, LicenseKey = "key", Pin = "2468" }.Save();

        var loaded = AppSettings.Load();

        Assert.Equal((HistoryMode.SameDay, "key"), (loaded.HistoryMode, loaded.LicenseKey));
        Assert.True(loaded.CheckPin("2468"));
        Assert.False(loaded.CheckPin(""));
    }

    [Fact]
    public void WithoutFileDefaultsApplyAndEmptyPinOpens()
    {
        var loaded = AppSettings.Load();

        Assert.Equal(HistoryMode.OneHour, loaded.HistoryMode);
        Assert.True(loaded.CheckPin(""));
    }
}
