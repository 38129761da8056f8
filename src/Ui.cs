/*
 * Builds the WPF look and a set of small control factories. Theme writes nine named brushes into
 * the application resources, and Styles merges implicit styles that read those brushes through
 * DynamicResource, so both need Application.Current to exist. The factory helpers take a resource
 * key rather than a color, so calling Theme again recolors controls already on screen. Prompt
 * assembles a modal dialog from the same helpers and returns the trimmed text or null.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Solmevio.Focus
{
    public static class Ui
    {
        public static SolidColorBrush Brush(string hex)
        {
            // BrushConverter parses color strings such as "#111C19". An unparsable string throws,
            // and the cast expects a solid brush back for such strings.
            return (SolidColorBrush)new BrushConverter().ConvertFromString(hex);
        }

        public static void Theme(bool dark)
        {
            var resources = Application.Current.Resources;
            // keys and both value arrays are matched by index, so all three must keep the same
            // length and order. A value array shorter than keys throws inside the loop.
            string[] keys = { "Bg", "Panel", "Card", "Text", "Muted", "Line", "Hover", "Accent", "AccentText" };
            string[] values = dark
                ? new[] { "#111C19", "#172620", "#20372E", "#F0F5F1", "#A5B9AD", "#34483D", "#2D483B", "#8CE8B0", "#10281B" }
                : new[] { "#F5F8F1", "#E2ECD8", "#FFFFFF", "#172A1E", "#59705F", "#C2D2B7", "#CEE0C2", "#245D3B", "#FFFFFF" };
            // Replacing each dictionary entry, rather than changing a brush, is what lets
            // DynamicResource and SetResourceReference users switch palettes. A StaticResource
            // user would keep the old brush.
            for (int i = 0; i < keys.Length; i++) resources[keys[i]] = Brush(values[i]);
        }

        public static void Styles()
        {
            // Each Style has a TargetType and no x:Key, so once merged it applies to every control
            // of that type. In the Button template, hover sets opacity 0.78 and the Hover
            // background, keyboard focus adds a 1px Accent border, and disabled drops to 0.4
            // opacity.
            const string xaml = @"<ResourceDictionary xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>
<Style TargetType='Button'><Setter Property='Background' Value='Transparent'/><Setter Property='Foreground' Value='{DynamicResource Text}'/><Setter Property='BorderThickness' Value='0'/><Setter Property='Padding' Value='9,6'/><Setter Property='Margin' Value='2'/><Setter Property='MinHeight' Value='30'/><Setter Property='Cursor' Value='Hand'/><Setter Property='Template'><Setter.Value><ControlTemplate TargetType='Button'><Border x:Name='b' Background='{TemplateBinding Background}' CornerRadius='7' Padding='{TemplateBinding Padding}'><ContentPresenter HorizontalAlignment='{TemplateBinding HorizontalContentAlignment}' VerticalAlignment='Center'/></Border><ControlTemplate.Triggers><Trigger Property='IsMouseOver' Value='True'><Setter TargetName='b' Property='Opacity' Value='0.78'/><Setter Property='Background' Value='{DynamicResource Hover}'/></Trigger><Trigger Property='IsKeyboardFocused' Value='True'><Setter TargetName='b' Property='BorderThickness' Value='1'/><Setter TargetName='b' Property='BorderBrush' Value='{DynamicResource Accent}'/></Trigger><Trigger Property='IsEnabled' Value='False'><Setter Property='Opacity' Value='0.4'/></Trigger></ControlTemplate.Triggers></ControlTemplate></Setter.Value></Setter></Style>
<Style TargetType='TextBox'><Setter Property='Background' Value='{DynamicResource Card}'/><Setter Property='Foreground' Value='{DynamicResource Text}'/><Setter Property='BorderBrush' Value='{DynamicResource Line}'/><Setter Property='BorderThickness' Value='1'/><Setter Property='Padding' Value='9,6'/><Setter Property='CaretBrush' Value='{DynamicResource Text}'/><Setter Property='VerticalContentAlignment' Value='Center'/><Setter Property='SelectionBrush' Value='{DynamicResource Accent}'/></Style>
<Style TargetType='ContextMenu'><Setter Property='Background' Value='{DynamicResource Panel}'/><Setter Property='Foreground' Value='{DynamicResource Text}'/><Setter Property='BorderBrush' Value='{DynamicResource Line}'/><Setter Property='Padding' Value='5'/></Style>
<Style TargetType='MenuItem'><Setter Property='Padding' Value='9,6'/></Style>
<Style TargetType='ToolTip'><Setter Property='Background' Value='{DynamicResource Card}'/><Setter Property='Foreground' Value='{DynamicResource Text}'/><Setter Property='BorderBrush' Value='{DynamicResource Line}'/></Style>
<Style TargetType='ListBox'><Setter Property='Background' Value='{DynamicResource Bg}'/><Setter Property='Foreground' Value='{DynamicResource Text}'/><Setter Property='BorderBrush' Value='{DynamicResource Line}'/></Style>
</ResourceDictionary>";
            // XamlReader.Parse throws on malformed markup. The styles resolve their brush keys at
            // run time, so this can be called before or after Theme.
            Application.Current.Resources.MergedDictionaries.Add((ResourceDictionary)XamlReader.Parse(xaml));
        }

        public static TextBlock Text(string value, double size, string color)
        {
            var t = new TextBlock { Text = value, FontSize = size, VerticalAlignment = VerticalAlignment.Center };
            // color is a resource key such as "Muted", not a color string. A key that is not
            // defined leaves the default foreground and raises no error.
            t.SetResourceReference(TextBlock.ForegroundProperty, color);
            return t;
        }

        public static TextBlock Glyph(string code, double size)
        {
            var t = Text(code, size, "Text");
            // The glyph text is drawn in this icon font, and its color always follows the "Text"
            // key.
            t.FontFamily = new FontFamily("Segoe MDL2 Assets");
            return t;
        }

        public static Button Button(string caption, Action click, string id)
        {
            var b = new Button { Content = caption };
            b.Click += (s, e) => click();
            // A null id leaves the AutomationId unset, as for Prompt's cancel button.
            // "dialog-save" is the id UI automation uses to find the save button.
            if (id != null) AutomationProperties.SetAutomationId(b, id);
            return b;
        }

        public static Button IconButton(string glyph, string tip, Action click, string id)
        {
            // The empty caption set by Button is replaced with the glyph. MinWidth 32 together
            // with the style's MinHeight 30 keeps the icon button close to square.
            var b = Button("", click, id);
            b.Content = Glyph(glyph, 16);
            b.ToolTip = tip;
            b.MinWidth = 32;
            return b;
        }

        public static MenuItem Item(string name, Action action)
        {
            var item = new MenuItem { Header = name };
            // Marking the event handled stops Click from bubbling to parent menu items, so a
            // nested item runs only its own action.
            item.Click += (s, e) => { e.Handled = true; action(); };
            return item;
        }

        public static Border Card(UIElement content, int radius, string color)
        {
            var b = new Border { Child = content, CornerRadius = new CornerRadius(radius) };
            // As in Text, color names a resource key, so the card background follows Theme.
            b.SetResourceReference(Border.BackgroundProperty, color);
            return b;
        }

        public static ImageSource Logo()
        {
            var dg = new DrawingGroup();
            using (var dc = dg.Open())
            {
                // Drawing uses a 64x64 space. The eight lines form four L-shaped corner brackets,
                // for example (16,25)→(16,16)→(25,16) at the top left, around a filled centre dot.
                dc.DrawRoundedRectangle(Brush("#172F29"), null, new Rect(0, 0, 64, 64), 14, 14);
                var pen = new Pen(Brush("#8CE8B0"), 4);
                pen.StartLineCap = PenLineCap.Round;
                pen.EndLineCap = PenLineCap.Round;
                dc.DrawLine(pen, new Point(16, 25), new Point(16, 16));
                dc.DrawLine(pen, new Point(16, 16), new Point(25, 16));
                dc.DrawLine(pen, new Point(39, 16), new Point(48, 16));
                dc.DrawLine(pen, new Point(48, 16), new Point(48, 25));
                dc.DrawLine(pen, new Point(48, 39), new Point(48, 48));
                dc.DrawLine(pen, new Point(48, 48), new Point(39, 48));
                dc.DrawLine(pen, new Point(25, 48), new Point(16, 48));
                dc.DrawLine(pen, new Point(16, 48), new Point(16, 39));
                dc.DrawEllipse(Brush("#8CE8B0"), null, new Point(32, 32), 5, 5);
            }
            var img = new DrawingImage(dg);
            // Freezing makes the image immutable and usable from any thread.
            img.Freeze();
            return img;
        }

        public static string Prompt(Window owner, string title, string initial)
        {
            // result stays null unless save accepts the text. Cancel, Esc and the close box all
            // return null.
            string result = null;
            var w = new Window
            {
                Title = title,
                Owner = owner,
                Width = 440,
                Height = 188,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                FontFamily = new FontFamily("Segoe UI"),
                FontSize = 14,
                Icon = Logo()
            };
            w.SetResourceReference(Control.BackgroundProperty, "Panel");
            var panel = new StackPanel { Margin = new Thickness(18) };
            w.Content = panel;
            panel.Children.Add(Text(title, 16, "Text"));
            // A null initial value becomes empty text. MaxLength limits typing to 120 characters.
            var edit = new TextBox { Text = initial ?? "", Margin = new Thickness(0, 12, 0, 10), MaxLength = 120 };
            panel.Children.Add(edit);
            var row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            panel.Children.Add(row);
            var cancel = Button("Отмена", () => w.Close(), null);
            // IsCancel makes Esc click this button, which closes the window without a result.
            cancel.IsCancel = true;
            row.Children.Add(cancel);
            Button save = Button("Сохранить", () =>
            {
                // Blank or whitespace-only text keeps the dialog open. Otherwise "  Work  "
                // becomes "Work", and setting DialogResult closes the modal window.
                if (!string.IsNullOrWhiteSpace(edit.Text))
                {
                    result = edit.Text.Trim();
                    w.DialogResult = true;
                }
            }, "dialog-save");
            // IsDefault makes Enter in the text box run the same save check.
            save.IsDefault = true;
            save.SetResourceReference(Control.BackgroundProperty, "Accent");
            save.SetResourceReference(Control.ForegroundProperty, "AccentText");
            row.Children.Add(save);
            // Focus and SelectAll run once the window has loaded, so typing at once replaces the
            // initial text.
            w.Loaded += (s, e) => { edit.Focus(); edit.SelectAll(); };
            // ShowDialog blocks until the window closes, so result has its final value when it is
            // returned.
            w.ShowDialog();
            return result;
        }
    }
}
