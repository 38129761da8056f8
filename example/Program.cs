/*
 * Builds one WPF window and runs it. The window holds a titled panel with a rename button and a
 * theme toggle. The theme lambda and the dark flag it captures are shared by the toggle button and
 * the context menu, so both always switch the same state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Solmevio.Focus
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            Ui.Styles();
            var dark = false;
            // Every theme change goes through this closure, so dark always records the value last
            // passed to Ui.Theme.
            Action<bool> theme = value =>
            {
                dark = value;
                Ui.Theme(value);
            };
            theme(false);

            var window = new Window
            {
                Title = "Фокус",
                Width = 480,
                Height = 240,
                FontFamily = new FontFamily("Segoe UI"),
                FontSize = 14,
                Icon = Ui.Logo()
            };
            // A resource reference rather than a fixed brush, so the background updates whenever
            // the Bg resource is later replaced.
            window.SetResourceReference(Control.BackgroundProperty, "Bg");

            var panel = new StackPanel { Margin = new Thickness(18) };
            var title = Ui.Text("Мой проект", 20, "Text");
            panel.Children.Add(title);
            panel.Children.Add(Ui.Text("Правый щелчок по карточке меняет тему.", 13, "Muted"));
            var row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 12, 0, 0) };
            panel.Children.Add(row);
            row.Children.Add(Ui.Button("Переименовать", () =>
            {
                var name = Ui.Prompt(window, "Новое название", title.Text);
                // Cancelling or closing the dialog returns null and keeps the old title.
                if (name != null) title.Text = name;
            }, "rename"));
            // Negating the shared flag keeps the toggle correct even after the context menu has
            // set a theme directly.
            row.Children.Add(Ui.IconButton("\uE706", "Сменить тему", () => theme(!dark), "theme"));

            var card = Ui.Card(panel, 12, "Card");
            card.Margin = new Thickness(18);
            var menu = new ContextMenu();
            menu.Items.Add(Ui.Item("Светлая тема", () => theme(false)));
            menu.Items.Add(Ui.Item("Тёмная тема", () => theme(true)));
            card.ContextMenu = menu;
            window.Content = card;

            // Shows the window and runs the message loop until the application shuts down; WPF
            // needs the STAThread attribute on Main.
            app.Run(window);
        }
    }
}
