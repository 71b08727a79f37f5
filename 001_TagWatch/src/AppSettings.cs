/*
 * The user's settings: how long inactive tags stay listed, the licence key and the PIN that guards
 * Configuration. They are kept as JSON in TagWatch/settings.json under the user's application
 * data folder; a missing or unreadable file gives the defaults. An empty PIN accepts an empty entry.
 */
namespace TagWatch;

public enum HistoryMode { OneHour, SameDay, None }

public class AppSettings
{
    internal static string FilePath = System.IO.Path.Combine(
        System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TagWatch", "settings.json");

    private static AppSettings? _current;
    public static AppSettings Current => _current ??= Load();

    public HistoryMode HistoryMode { get; set; } = HistoryMode.OneHour;
    public string LicenseKey { get; set; } = "";
    public string Pin { get; set; } = "";

    public bool CheckPin(string pin) => pin == Pin;

    internal static AppSettings Load()
    {
        try
        {
            return System.Text.Json.JsonSerializer.Deserialize<AppSettings>(System.IO.File.ReadAllText(FilePath)) ?? new();
        }
        catch (System.Exception e) when (e is System.IO.IOException or System.Text.Json.JsonException) { return new(); }
    }

    public void Save()
    {
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FilePath)!);
        System.IO.File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(this));
    }
}
