/*
 * Asks for the settings PIN and records in Unlocked whether AppSettings accepted it. The caller
 * reads Unlocked once the window closes; Cancel or Escape close it with Unlocked left false.
 */
namespace TagWatch;

public partial class PinDialog : System.Windows.Window
{
    public bool Unlocked { get; private set; }
    public PinDialog()
    {
        InitializeComponent();
        Loaded += async (s, e) =>
        {
            PinBox.Focus();
            await System.Threading.Tasks.Task.Delay(250);
            InvalidateVisual();
            UpdateLayout();
        };
    }

    private void Unlock_Click(object sender, System.Windows.RoutedEventArgs e) => TryUnlock();
    private void Cancel_Click(object sender, System.Windows.RoutedEventArgs e) => Close();
    private void PinBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if (e.Key == System.Windows.Input.Key.Escape) Close();
    }
    private void TryUnlock()
    {
        // A wrong PIN keeps the dialog open, shows the error text and clears the box for another
        // try.
        if (AppSettings.Current.CheckPin(PinBox.Password))
        {
            Unlocked = true;
            Close();
        }
        else
        {
            ErrorText.Visibility = System.Windows.Visibility.Visible;
            PinBox.Password = string.Empty;
            PinBox.Focus();
        }
    }
}
