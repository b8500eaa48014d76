// Example host for the skin: a follower window as the Flow app builds it.
// Where the Flow app would call its audio service, this example logs through FlowLog instead.
namespace FollowerSkin.Example
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Flow.Core;
    using FollowerSkin.Converters;
    using FollowerSkin.Templates;
    using NamedStrings = Flow.Core.Localization.LocalizableStrings.NamedStrings;

    /// <summary>
    /// Builds a follower window entirely in code and hands it to SkinClass. The delegates that
    /// would talk to the audio service are replaced with logging, and button clicks drive
    /// expanding, contracting and the noise flash.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// This tag is passed as the source of every FlowLog.Log call below.
        /// </summary>
        private const string LogSource = "FollowerSkin.Example";

        /// <summary>
        /// WPF needs a single-threaded apartment; creating Application on any other thread throws.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application app = new Application();
            // A pack URI of the form "/FollowerSkin;component/..." loads the XAML from the
            // referenced FollowerSkin assembly. Because the dictionaries are merged before the
            // window exists, whatever they define is reachable by resource lookup from every
            // element in the window.
            app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/FollowerSkin;component/FollowerSkin/Templates/CustomMenu.xaml", UriKind.Relative) });
            app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/FollowerSkin;component/FollowerSkin/Templates/Tooltip.xaml", UriKind.Relative) });

            // the follower window: a border holding the branding image and the buttons
            Image image = new Image { Stretch = Stretch.None };
            Grid grid = new Grid();
            // These are six auto-sized columns, each as wide as its content. Only columns 4 and 5
            // are given elements below.
            for (int i = 0; i < 6; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            }
            grid.Children.Add(image);
            // ButtonType takes the values 0, 1 and 2. Neither these buttons nor the image get a
            // Grid.SetColumn call here.
            for (int type = 0; type < 3; type++)
            {
                grid.Children.Add(new OverlayButton { ButtonType = type });
            }
            // the buttons take the skin's button size, as the host app gives them
            SkinConverter converter = new SkinConverter();
            // The unboxing cast throws InvalidCastException unless Convert returns a boxed double
            // for this parameter.
            double buttonWidth = (double)converter.Convert(null, typeof(double), "ButtonWidth", null);
            double buttonHeight = (double)converter.Convert(null, typeof(double), "ButtonHeight", null);
            ExpandButton expandButton = new ExpandButton { Width = buttonWidth, Height = buttonHeight };
            Grid.SetColumn(expandButton, 4);
            grid.Children.Add(expandButton);

            // the VoIP button flashes on a noise event
            ControlTemplate voipTemplate = new ControlTemplate(typeof(Button));
            // The template's root is a Border named "ButtonBorder". Its Background is
            // template-bound to the Button's Background, so changing voipButton.Background
            // recolours the Border.
            voipTemplate.VisualTree = new FrameworkElementFactory(typeof(Border), "ButtonBorder");
            voipTemplate.VisualTree.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            Button voipButton = new Button
            {
                Template = voipTemplate,
                Width = buttonWidth,
                Height = buttonHeight,
                Background = (Brush)converter.Convert(null, typeof(Brush), "ButtonBackground", null),
                ToolTip = new ToolTip { Content = new TextBlock { Text = NamedStrings.Flow_FeedbackDetect } }
            };
            Grid.SetColumn(voipButton, 5);
            grid.Children.Add(voipButton);

            Border border = new Border { Child = grid };
            Window window = new Window { Title = "Flow", Content = border, WindowStyle = WindowStyle.None, ResizeMode = ResizeMode.NoResize };

            // the mode menu; CustomMenu acts on these headers
            window.ContextMenu = new ContextMenu();
            // There are eleven headers. The last two are plain literals rather than NamedStrings
            // values.
            foreach (string header in new[] { NamedStrings.Movie, NamedStrings.Music, NamedStrings.Voice, NamedStrings.Game,
                NamedStrings.SA_OnlyMyVoice, NamedStrings.MultiAngle, NamedStrings.SA_MultipleVoices, NamedStrings.VoiceRecog,
                NamedStrings.Bypass, "IbnrThisCall", "IbnrAlways" })
            {
                window.ContextMenu.Items.Add(new MenuItem { Header = header });
            }

            SkinClass skin = new SkinClass(window, GlobalDefinitions.AppTypes.VoIP);
            // These delegates are set on the type, so every SkinClass shares them. They are
            // assigned after the constructor has run, so the constructor cannot see these lambdas.
            SkinClass.SetOutputMode = mode => FlowLog.Log(LogSource, Severity.Info, "Output mode: " + mode);
            SkinClass.SetSspMode = mode => FlowLog.Log(LogSource, Severity.Info, "SSP mode: " + mode);
            SkinClass.SetIbnrMode = (mode, click) => FlowLog.Log(LogSource, Severity.Info, "IBNR mode: " + mode + (click ? " (click)" : string.Empty));
            SkinClass.AnimationCompleted = expand => FlowLog.Log(LogSource, Severity.Info, expand ? "Expanded" : "Contracted");

            // The flag starts true because Loaded expands the follower first. The first click
            // therefore contracts it, the second expands it, and so on.
            bool expanded = true;
            // Loaded fires once the window has been laid out and rendered.
            window.Loaded += (sender, e) => skin.ExpandFollower(border, image, false, false);
            expandButton.Click += (sender, e) =>
            {
                if (expanded)
                {
                    skin.ContractFollower(border, image, false);
                }
                else
                {
                    skin.ExpandFollower(border, image, false, false);
                }
                expanded = !expanded;
            };
            // Each click signals a noise event, passing true and the button itself.
            voipButton.Click += (sender, e) => skin.VoIPNoiseEvent(true, voipButton);

            // Run shows the window and runs the dispatcher loop, so Main returns only after the
            // window closes.
            app.Run(window);
        }
    }
}
