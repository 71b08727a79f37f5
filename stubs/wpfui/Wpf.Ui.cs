/*
 * Build stand-in for the WPF-UI library: the controls and dictionaries that TagWatch's XAML names,
 * under the library's XAML namespace, with no look of their own. Windows builds use the real package.
 */
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.lepo.co/wpfui/2022/xaml", "Wpf.Ui.Controls")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.lepo.co/wpfui/2022/xaml", "Wpf.Ui.Markup")]

namespace Wpf.Ui.Appearance
{
    public enum ApplicationTheme { Light }
}

namespace Wpf.Ui.Markup
{
    public class ThemesDictionary : System.Windows.ResourceDictionary
    {
        public Wpf.Ui.Appearance.ApplicationTheme Theme { get; set; }
    }

    public class ControlsDictionary : System.Windows.ResourceDictionary { }
}

namespace Wpf.Ui.Controls
{
    public enum ControlAppearance { Primary }

    public class Button : System.Windows.Controls.Button
    {
        public ControlAppearance Appearance { get; set; }
    }

    public class PasswordBox : System.Windows.Controls.Control
    {
        public string Password { get; set; } = "";
    }
}
