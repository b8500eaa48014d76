/*
 * A button that shows one of three status icons (output mode, SSP mode or IBNR) and places itself
 * in a Grid column for that kind. Changing the int attached property Mode, Ssp or Ibnr runs a
 * callback that ignores the new value, reads the current status under AppSyncKey in LocalMachine,
 * strips the UserSet flag and loads the matching pack-URI image into the Image property.
 * ButtonType picks one of those three callbacks by its value. The SSP button is enabled only while
 * the internal microphone is in use, both when its callback runs and when MicPlugStatusChanged is
 * called.
 */
using Flow.Core;
using Flow.Core.Localization;
using Flow.Core.WinSDKHelpers;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NamedStrings = Flow.Core.Localization.LocalizableStrings.NamedStrings;

namespace FollowerSkin.Templates
{
    public partial class OverlayButton : Button
    {
        /// <summary>
        /// Holds the icon chosen by the callbacks; it defaults to null, so no image shows until a
        /// callback recognises a stored status.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof (ImageSource), typeof (OverlayButton), new UIPropertyMetadata(null));

        public OverlayButton()
        {
            InitializeComponent();
        }

        public ImageSource Image
        {
            get { return (ImageSource) GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// All four int properties default to -1, and WPF calls a change callback only when the
        /// value actually changes. The first assignment of another value therefore triggers a
        /// refresh, but assigning the same value again does not.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = DependencyProperty.RegisterAttached("Mode", typeof(int), typeof(OverlayButton), new UIPropertyMetadata(-1, ModeChanged));

        private static void ModeChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OverlayButton button = sender as OverlayButton;

            // Attached properties can be set on any element; on anything other than an
            // OverlayButton the callback does nothing.
            if (button == null)
            {
                return;
            }

            // get the current audio mode and remove user-set bit
            int current = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "ModeStatus", ref current);
            // Masking gives back the bare mode for the switch; e.g. a stored Gaming | UserSet
            // becomes Gaming and loads game.png.
            current &= ~(int)GlobalDefinitions.OutputModeValues.UserSet;

            // A value matching no case leaves Image as it was, while the column below is still
            // set.
            switch ((GlobalDefinitions.OutputModeValues)current)
            {
                case GlobalDefinitions.OutputModeValues.Music:
                    button.Image = new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/music.png", UriKind.RelativeOrAbsolute));
                    break;

                case GlobalDefinitions.OutputModeValues.Voice:
                    button.Image = new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/voice.png", UriKind.RelativeOrAbsolute));
                    break;

                case GlobalDefinitions.OutputModeValues.Movie:
                    button.Image = new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/movie.png", UriKind.RelativeOrAbsolute));
                    break;

                case GlobalDefinitions.OutputModeValues.Gaming:
                    button.Image = new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/game.png", UriKind.RelativeOrAbsolute));
                    break;
            }

            // The output-mode button sits in column 2, the IBNR button in column 1 and the SSP
            // button in column 3.
            Grid.SetColumn(button, 2);
        }

        public int Mode
        {
            get { return (int)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>
        /// Static accessors for XAML attached-property syntax; they use the same ModeProperty as
        /// the Mode wrapper.
        /// </summary>
        public static int GetMode(DependencyObject obj)
        {
            return (int)obj.GetValue(ModeProperty);
        }

        public static void SetMode(DependencyObject obj, int value)
        {
            obj.SetValue(ModeProperty, value);
        }

        public static readonly DependencyProperty SspProperty = DependencyProperty.RegisterAttached("Ssp", typeof(int), typeof(OverlayButton), new UIPropertyMetadata(-1, SspChanged));

        private static void SspChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OverlayButton button = sender as OverlayButton;

            if (button == null)
            {
                return;
            }
            
            // get the current ssp mode and remove user-set bit
            int current = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "SspStatus", ref current);
            current &= ~(int)GlobalDefinitions.SspValues.UserSet;

            switch ((GlobalDefinitions.SspValues)current)
            {
                case GlobalDefinitions.SspValues.OnlyMyVoice:
                    button.Image = new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/OnlyMyVoice.png", UriKind.RelativeOrAbsolute));
                    break;

                case GlobalDefinitions.SspValues.MultiAngle:
                    button.Image = new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/MultiAngle.png", UriKind.RelativeOrAbsolute));
                    break;

                case GlobalDefinitions.SspValues.Conferencing:
                    button.Image = new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/Conference.png", UriKind.RelativeOrAbsolute));
                    break;
            
                case GlobalDefinitions.SspValues.VoiceRecog:
                    button.Image = new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/VoiceRecog.png", UriKind.RelativeOrAbsolute));
                    break;

                case GlobalDefinitions.SspValues.Off:
                    button.Image = new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/Bypass.png", UriKind.RelativeOrAbsolute));
                    break;
            }

            Grid.SetColumn(button, 3);

            // get the current external microphone state
            int currentMic = -1;
            // An External reading sets the explanatory tooltip, and any reading other than
            // Internal disables the button. This callback never clears the tooltip; only
            // MicPlugStatusChanged does.
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "MicStatus", ref currentMic);
            if (currentMic == (int)GlobalDefinitions.MicValues.External)
            {
                button.ToolTip = NamedStrings.SA_ExternalMicSsp;
            }

            button.IsEnabled = currentMic == (int)GlobalDefinitions.MicValues.Internal;
        }

        /// <summary>
        /// callback from service indicating microphone device change
        /// </summary>
        /// <param name="mic"></param>
        public void MicPlugStatusChanged(GlobalDefinitions.MicValues mic)
        {
            // Clears the tooltip for Internal and sets it for every other value, then enables the
            // button only for Internal. It acts on this instance whichever icon the button shows.
            this.ToolTip = mic == GlobalDefinitions.MicValues.Internal ? null : NamedStrings.SA_ExternalMicSsp;
            this.IsEnabled = (mic == GlobalDefinitions.MicValues.Internal);
        }

        public int Ssp
        {
            get { return (int)GetValue(SspProperty); }
            set { SetValue(SspProperty, value); }
        }

        public static int GetSsp(DependencyObject obj)
        {
            return (int)obj.GetValue(SspProperty);
        }

        public static void SetSsp(DependencyObject obj, int value)
        {
            obj.SetValue(SspProperty, value);
        }

        public static readonly DependencyProperty IbnrProperty = DependencyProperty.RegisterAttached("Ibnr", typeof(int), typeof(OverlayButton), new UIPropertyMetadata(-1, IbnrChanged));

        private static void IbnrChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OverlayButton button = sender as OverlayButton;

            if (button == null)
            {
                return;
            }
            
            // get the current ibnr state and remove user-set bit
            int current = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus", ref current);
            current &= ~(int)GlobalDefinitions.IbnrValues.UserSet;

            // Only the TempEnable bit picks the icon: a stored PerTelephonyCall | UserSet shows
            // IBNR-OFF, and TempEnable | PerTelephonyCall | UserSet shows IBNR-ON.
            button.Image = (current & (int)GlobalDefinitions.IbnrValues.TempEnable) == (int)GlobalDefinitions.IbnrValues.TempEnable ?
                new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/IBNR-ON.png", UriKind.RelativeOrAbsolute)) :
                new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/IBNR-OFF.png", UriKind.RelativeOrAbsolute));

            Grid.SetColumn(button, 1);
        }

        public int Ibnr
        {
            get { return (int)GetValue(IbnrProperty); }
            set { SetValue(IbnrProperty, value); }
        }

        public static int GetIbnr(DependencyObject obj)
        {
            return (int)obj.GetValue(IbnrProperty);
        }

        public static void SetIbnr(DependencyObject obj, int value)
        {
            obj.SetValue(IbnrProperty, value);
        }

        public static readonly DependencyProperty ButtonTypeProperty = DependencyProperty.RegisterAttached("ButtonType", typeof(int), typeof(OverlayButton), new UIPropertyMetadata(-1, ButtonTypeChanged));

        private static void ButtonTypeChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // can only be assigned to dependency properties of OverlayButton, 
            // so just trap bad calls
            if (!(sender is OverlayButton))
            {
                return;
            }

            // ButtonType acts as a selector: 0 refreshes the button as IBNR, 1 as output mode and
            // 2 as SSP, and any other value does nothing. Passing e on does no harm, because those
            // callbacks never read it.
            if ((int)e.NewValue == 0)
            {
                IbnrChanged(sender, e);
            }
            else if ((int)e.NewValue == 1)
            {
                ModeChanged(sender, e);
            }
            else if ((int)e.NewValue == 2)
            {
                SspChanged(sender, e);
            }
        }

        public int ButtonType
        {
            get { return (int)GetValue(ButtonTypeProperty); }
            set { SetValue(ButtonTypeProperty, value); }
        }

        public static int GetButtonType(DependencyObject obj)
        {
            return (int)obj.GetValue(ButtonTypeProperty);
        }

        public static void SetButtonType(DependencyObject obj, int value)
        {
            obj.SetValue(ButtonTypeProperty, value);
        }
    }
}
