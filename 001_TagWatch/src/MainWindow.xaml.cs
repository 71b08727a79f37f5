/*
 * The main window: starts ReaderService and lists the tags it reports with their IDD, presence,
 * AFI, DSFID and decoded fields, and beeps when a tag appears. The buttons queue an AFI write, a
 * full read or a payload write of the edited NISO fields for the selected tag. Configuration opens
 * only after PinDialog accepts the PIN; saving it stores AppSettings and rechecks the licence.
 */
using System.Collections.Generic;
using System.Linq;

namespace TagWatch;

public partial class MainWindow : System.Windows.Window
{
    /// <summary>
    /// One grid row per IDD that ReaderService reports; Row creates it on first mention, and the
    /// constructor's callbacks then change its properties in place.
    /// </summary>
    public class TagRow
    {
        public string IDD { get; init; } = "";
        public bool Active { get; set; } = true;
        public string AFI { get; set; } = "";
        public string DSFID { get; set; } = "";
        public string Fields { get; set; } = "";
        public string Error { get; set; } = "";
        /// <summary>
        /// Model from the latest decode of this tag, null when that decode produced none;
        /// ShowSelected and WriteFields_Click compare edits against it.
        /// </summary>
        internal TagDataModel? Model;
        /// <summary>
        /// Hex of the last full read; a later decode without RawData leaves it as it was.
        /// </summary>
        internal string Raw = "";
    }

    /// <summary>
    /// One editable line of the field grid per OID; Oid keys the raw element to replace and Name
    /// keys TagDataModel.Elements.
    /// </summary>
    public class FieldRow
    {
        public int Oid { get; init; }
        public string Name { get; init; } = "";
        public string Value { get; set; } = "";
    }

    private readonly ReaderService _service = new();
    private readonly System.Collections.ObjectModel.ObservableCollection<TagRow> _tags = new();
    private readonly List<FieldRow> _fields = new();

    /// <summary>
    /// Every ReaderService callback is assigned before _service.Start(), so the first reports
    /// already find them set.
    /// </summary>
    public MainWindow()
    {
        InitializeComponent();
        TagGrid.ItemsSource = _tags;
        SecurityBox.ItemsSource = System.Enum.GetValues<SecurityMode>();
        SecurityBox.SelectedItem = _service.SecurityMode;
        HistoryBox.ItemsSource = System.Enum.GetValues<HistoryMode>();
        _service.OnStatusChanged = (status, detail) => StatusText.Text = $"{status}: {detail}";
        // The no-op change only makes sure the row exists and refreshes the grid before the beep.
        _service.OnTagAppeared = idd => { Update(idd, _ => { }); ScanBeep.Play(); };
        _service.OnTagReactivated = idd => Update(idd, r => r.Active = true);
        _service.OnTagInactive = idd => Update(idd, r => r.Active = false);
        // Row(idd) appends a row for an unknown IDD, which Remove then takes out again, so
        // expiring an unlisted tag leaves the list unchanged.
        _service.OnTagExpired = idd => _tags.Remove(Row(idd));
        _service.OnAfiUpdated = (idd, afi) => Update(idd, r => r.AFI = afi.ToString("X2"));
        _service.OnTagDecoded = result => Update(result.Idd, r =>
        {
            r.AFI = result.Afi?.ToString("X2") ?? "";
            r.DSFID = result.Dsfid?.ToString("X2") ?? "";
            r.Error = result.Error ?? "";
            r.Model = result.Model;
            // Only elements with a value are listed, e.g. Title "X" with an empty Shelf location
            // gives "Title: X".
            r.Fields = result.Model == null ? "" : string.Join("; ", result.Model.Elements.Where(e => e.Value != null).Select(e => $"{e.Key}: {e.Value}"));
            if (result.RawData != null) r.Raw = System.Convert.ToHexString(result.RawData);
            // Rebuilds the detail grids when this row is selected, which also cancels any edit in
            // progress there.
            if (r == TagGrid.SelectedItem) ShowSelected();
        });
        Closed += (_, _) => _service.Dispose();
        _service.Start();
    }

    private TagRow Row(string idd)
    {
        // Linear search by IDD; an unknown IDD gets a new row appended, so every caller receives a
        // row.
        var row = _tags.FirstOrDefault(r => r.IDD == idd);
        if (row == null) _tags.Add(row = new TagRow { IDD = idd });
        return row;
    }

    private void Update(string idd, System.Action<TagRow> change)
    {
        change(Row(idd));
        // TagRow raises no change notifications, so the whole grid is refreshed after each change.
        TagGrid.Items.Refresh();
    }

    private void ShowSelected()
    {
        var row = TagGrid.SelectedItem as TagRow;
        // Cancelling first keeps a pending cell edit from being committed into the list that is
        // about to be cleared.
        FieldGrid.CancelEdit(System.Windows.Controls.DataGridEditingUnit.Row);
        _fields.Clear();
        // Starts at OID 1 because index 0 of ByOid is the unused empty name, giving 26 rows, empty
        // where the model lacks the element or no row is selected.
        for (int oid = 1; oid < NisoField.ByOid.Length; oid++)
            _fields.Add(new FieldRow { Oid = oid, Name = NisoField.ByOid[oid], Value = row?.Model?.Elements.GetValueOrDefault(NisoField.ByOid[oid]) ?? "" });
        // Setting null first makes the grid rebind, since the same List instance is assigned
        // again.
        FieldGrid.ItemsSource = null;
        FieldGrid.ItemsSource = _fields;
        RawText.Text = row?.Raw ?? "";
    }

    private void TagGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) => ShowSelected();

    private void SecurityBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) =>
        _service.SecurityMode = (SecurityMode)SecurityBox.SelectedItem;

    private void Sensitize_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        if (TagGrid.SelectedItem is TagRow r) _service.RequestAfiWrite(r.IDD, LibraryAfi.Sensitized);
    }

    private void Desensitize_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        if (TagGrid.SelectedItem is TagRow r) _service.RequestAfiWrite(r.IDD, LibraryAfi.Desensitized);
    }

    private void FullRead_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        if (TagGrid.SelectedItem is TagRow r) _service.RequestFullRead(r.IDD);
    }

    /// <summary>
    /// Unchanged fields keep their raw elements; a changed field is encoded again and an emptied
    /// one is dropped.
    /// </summary>
    private void WriteFields_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        if (TagGrid.SelectedItem is not TagRow r) return;
        // Commits an open cell first so its text reaches _fields before the comparison below.
        FieldGrid.CommitEdit(System.Windows.Controls.DataGridEditingUnit.Row, true);
        // A copy, so the row's model keeps its raw elements if encoding is rejected; without NISO
        // elements it starts empty.
        var elements = new Dictionary<int, NisoRawElement>(r.Model?.NisoElements ?? new());
        foreach (var f in _fields)
        {
            // Comparing against the decoded value skips untouched fields, although every OID has a
            // row.
            if (f.Value == (r.Model?.Elements.GetValueOrDefault(f.Name) ?? "")) continue;
            if (f.Value.Length == 0) elements.Remove(f.Oid);
            else elements[f.Oid] = NisoTagEncoder.EncodeElement(f.Oid, f.Value);
        }
        var model = new TagDataModel { Format = TagFormat.Niso, NisoElements = elements };
        // Encoded here only to reject invalid content with a message before anything is queued for
        // the tag.
        try { NisoTagEncoder.Encode(model); }
        catch (System.InvalidOperationException ex)
        {
            System.Windows.MessageBox.Show(this, ex.Message, Title);
            return;
        }
        _service.RequestPayloadWrite(r.IDD, model);
    }

    private void Configuration_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        var dialog = new PinDialog { Owner = this };
        dialog.ShowDialog();
        // Closing the PIN dialog without unlocking leaves the configuration panel hidden.
        if (!dialog.Unlocked) return;
        LicenseKeyBox.Text = AppSettings.Current.LicenseKey;
        HistoryBox.SelectedItem = AppSettings.Current.HistoryMode;
        NewPinBox.Password = AppSettings.Current.Pin;
        ConfigPanel.Visibility = System.Windows.Visibility.Visible;
    }

    private void SaveConfiguration_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        AppSettings.Current.LicenseKey = LicenseKeyBox.Text.Trim();
        AppSettings.Current.HistoryMode = (HistoryMode)HistoryBox.SelectedItem;
        AppSettings.Current.Pin = NewPinBox.Password;
        AppSettings.Current.Save();
        _service.RevalidateLicense();
        ConfigPanel.Visibility = System.Windows.Visibility.Collapsed;
    }

    private void CloseConfiguration_Click(object sender, System.Windows.RoutedEventArgs e) =>
        ConfigPanel.Visibility = System.Windows.Visibility.Collapsed;
}
