/*
 * Code-behind for menu item templates whose ContentPresenter label decides which audio setting an
 * item stands for. When an item loads, it reads the ModeStatus, SspStatus and IbnrStatus values
 * under AppSyncKey in LocalMachine and sets its image's DataContext to mark whether that item is
 * the active choice. Hovering over an item applies the setting through SkinClass and writes it
 * back, tagged with a UserSet flag, to the same registry value. Releasing the mouse applies it
 * again without writing. Every element lookup goes through FindChild, which walks the item's
 * visual tree by name.
 */
namespace FollowerSkin.Templates
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Input;
    using System.Windows.Media;
    using Flow.Core;
    using Flow.Core.WinSDKHelpers;
    using Microsoft.Win32;
    using Flow.Core.Localization;
    using NamedStrings = Flow.Core.Localization.LocalizableStrings.NamedStrings;

    /// <summary>
    /// Code-Behind source for custom menu
    /// </summary>
    public partial class CustomMenu : ResourceDictionary
    {
        // Local variables
        private Image image = null;

        /// <summary>
        /// Runs for each loaded menu item with sender as that item's root, so presenter and image
        /// are searched only inside this item. The image is also kept in the shared field, which
        /// each later load overwrites.
        /// </summary>
        private void CustomMenu_Loaded(object sender, RoutedEventArgs e)
        {
            // find the ContentPresenter 
            ContentPresenter presenter = this.FindChild<ContentPresenter>(sender as DependencyObject, "cpContextMenu");

            // find the menu item image
            image = this.FindChild<Image>(sender as DependencyObject, "imgButton");

            // get the current audio mode
            int current = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "ModeStatus", ref current);
            // UpdateAudioOption stores the mode ORed with UserSet, so masking restores the bare
            // mode; e.g. a saved Music | UserSet becomes Music, and the Music item's test below
            // succeeds.
            current &= ~(int)GlobalDefinitions.OutputModeValues.UserSet; // clear user-set bit

            // setup the enable/activation of the context menu items
            // audio mode context menu
            if ((string)presenter.Content == NamedStrings.Movie && current == (int)GlobalDefinitions.OutputModeValues.Movie)
            {
                // Only the matching output-mode item is set to 1; the other mode items keep
                // whatever DataContext they had instead of being reset to 0, unlike the SSP items
                // below.
                image.DataContext = 1;
            }
            else if ((string)presenter.Content == NamedStrings.Music && current == (int)GlobalDefinitions.OutputModeValues.Music)
            {
                image.DataContext = 1;
            }
            else if ((string)presenter.Content == NamedStrings.Voice && current == (int)GlobalDefinitions.OutputModeValues.Voice)
            {
                image.DataContext = 1;
            }
            else if ((string)presenter.Content == NamedStrings.Game && current == (int)GlobalDefinitions.OutputModeValues.Gaming)
            {
                image.DataContext = 1;
            }

            // get the current ssp mode
            int currentssp = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "SspStatus", ref currentssp);
            currentssp &= ~(int)GlobalDefinitions.SspValues.UserSet; // clear user-set bit

            // ssp menu
            if ((string)presenter.Content == NamedStrings.SA_OnlyMyVoice)
            {
                // Each SSP item gets an explicit 1 or 0, so only the item equal to the masked
                // SspStatus is highlighted; the Bypass item corresponds to SspValues.Off.
                image.DataContext = (currentssp == (int)GlobalDefinitions.SspValues.OnlyMyVoice) ? 1 : 0;
            }
            else if ((string)presenter.Content == NamedStrings.MultiAngle)
            {
                image.DataContext = (currentssp == (int)GlobalDefinitions.SspValues.MultiAngle) ? 1 : 0;
            }
            else if ((string)presenter.Content == NamedStrings.SA_MultipleVoices)
            {
                image.DataContext = (currentssp == (int)GlobalDefinitions.SspValues.Conferencing) ? 1 : 0;
            }
            else if ((string)presenter.Content == NamedStrings.VoiceRecog)
            {
                image.DataContext = (currentssp == (int)GlobalDefinitions.SspValues.VoiceRecog) ? 1 : 0;
            }
            else if ((string)presenter.Content == NamedStrings.Bypass)
            {
                image.DataContext = (currentssp == (int)GlobalDefinitions.SspValues.Off) ? 1 : 0;
            }

            // ibnr menu
            if ((string)presenter.Content == "IbnrThisCall")
            {
                // get the current state
                int currentibnr = -1;
                RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus", ref currentibnr);
                // Only the TempEnable bit is tested, so UserSet needs no masking here. The two
                // IBNR items are complements: ThisCall shows 1 when the bit is set, and Always
                // shows 1 when it is clear.
                bool thiscall = ((currentibnr & (int)GlobalDefinitions.IbnrValues.TempEnable) == (int)GlobalDefinitions.IbnrValues.TempEnable);

                // update the image highlight
                image.DataContext = (thiscall) ? 1 : 0;
            }
            else if ((string)presenter.Content == "IbnrAlways")
            {
                // get the current state
                int currentibnr = -1;
                RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus", ref currentibnr);
                bool always = ((currentibnr & (int)GlobalDefinitions.IbnrValues.TempEnable) != (int)GlobalDefinitions.IbnrValues.TempEnable);

                // update the image highlight
                image.DataContext = (always) ? 1 : 0;
            }

            // equalizer
            if ((string)presenter.Content == NamedStrings.Flow_Equalizer)
            {
                // The equalizer item uses the value 2 and swaps its layout: gridContent is hidden
                // but still takes space, because Hidden is not Collapsed, and gridEq is shown.
                image.DataContext = 2;
                Grid gridEq = this.FindChild<Grid>(sender as DependencyObject, "gridEq");
                Grid gridContent = this.FindChild<Grid>(sender as DependencyObject, "gridContent");
                gridContent.Visibility = Visibility.Hidden;
                gridEq.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Hovering over an item is what applies and persists a choice. UpdateAudioOption calls
        /// SkinClass and fills mode with the registry value name and option with the flagged value;
        /// that pair is written under AppSyncKey, where CustomMenu_Loaded and OverlayButton read it
        /// back.
        /// </summary>
        private void cpContextMenu_MouseEnter(object sender, MouseEventArgs e)
        {
            // find the ContentPresenter 
            ContentPresenter presenter = this.FindChild<ContentPresenter>(sender as DependencyObject, "cpContextMenu");

            string mode = string.Empty;
            int option = -1;
            UpdateAudioOption(presenter, ref mode, ref option, false);

            // save to registry
            RegistryUtils.WriteInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, mode, option);
        }

        /// <summary>
        /// Release repeats the SkinClass call with click set to true, and click reaches only
        /// SetIbnrMode. The returned mode and option are dropped, so nothing is written here.
        /// </summary>
        private void cpContextMenu_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // find the ContentPresenter 
            ContentPresenter presenter = this.FindChild<ContentPresenter>(sender as DependencyObject, "cpContextMenu");

            string mode = string.Empty;
            int option = -1;
            UpdateAudioOption(presenter, ref mode, ref option, true);
        }

        /// <summary>
        /// Tests the label against each known setting in order and stops at the first match. It
        /// calls that setting's SkinClass setter, puts the registry value name in mode and puts the
        /// setting ORed with its group's UserSet flag in option. An unmatched label only logs an
        /// Info entry and leaves both ref arguments as they were passed.
        /// </summary>
        private void UpdateAudioOption(ContentPresenter menu, ref string mode, ref int option, bool click)
        {
            // call into API to set option
            if ((string)menu.Content == NamedStrings.Movie)
            {
                SkinClass.SetOutputMode(GlobalDefinitions.OutputModeValues.Movie);
                mode = "ModeStatus";
                // UserSet goes only into the stored value, not into SetOutputMode; every reader
                // masks it off again before comparing.
                option = (int)GlobalDefinitions.OutputModeValues.Movie | (int)GlobalDefinitions.OutputModeValues.UserSet;
                return;
            }

            if ((string)menu.Content == NamedStrings.Music)
            {
                SkinClass.SetOutputMode(GlobalDefinitions.OutputModeValues.Music);
                mode = "ModeStatus";
                option = (int)GlobalDefinitions.OutputModeValues.Music | (int)GlobalDefinitions.OutputModeValues.UserSet;
                return;
            }

            if ((string)menu.Content == NamedStrings.Voice)
            {
                SkinClass.SetOutputMode(GlobalDefinitions.OutputModeValues.Voice);
                mode = "ModeStatus";
                option = (int)GlobalDefinitions.OutputModeValues.Voice | (int)GlobalDefinitions.OutputModeValues.UserSet;
                return;
            }

            if ((string)menu.Content == NamedStrings.Game)
            {
                SkinClass.SetOutputMode(GlobalDefinitions.OutputModeValues.Gaming);
                mode = "ModeStatus";
                option = (int)GlobalDefinitions.OutputModeValues.Gaming | (int)GlobalDefinitions.OutputModeValues.UserSet;
                return;
            }

            if ((string)menu.Content == NamedStrings.SA_OnlyMyVoice)
            {
                SkinClass.SetSspMode(GlobalDefinitions.SspValues.OnlyMyVoice);
                mode = "SspStatus";
                option = (int)GlobalDefinitions.SspValues.OnlyMyVoice | (int)GlobalDefinitions.SspValues.UserSet;
                return;
            }

            if ((string)menu.Content == NamedStrings.MultiAngle)
            {
                SkinClass.SetSspMode(GlobalDefinitions.SspValues.MultiAngle);
                mode = "SspStatus";
                option = (int)GlobalDefinitions.SspValues.MultiAngle | (int)GlobalDefinitions.SspValues.UserSet;
                return;
            }

            if ((string)menu.Content == NamedStrings.SA_MultipleVoices)
            {
                SkinClass.SetSspMode(GlobalDefinitions.SspValues.Conferencing);
                mode = "SspStatus";
                option = (int)GlobalDefinitions.SspValues.Conferencing | (int)GlobalDefinitions.SspValues.UserSet;
                return;
            }

            if ((string)menu.Content == NamedStrings.VoiceRecog)
            {
                SkinClass.SetSspMode(GlobalDefinitions.SspValues.VoiceRecog);
                mode = "SspStatus";
                option = (int)GlobalDefinitions.SspValues.VoiceRecog | (int)GlobalDefinitions.SspValues.UserSet;
                return;
            }

            if ((string)menu.Content == NamedStrings.Bypass)
            {
                SkinClass.SetSspMode(GlobalDefinitions.SspValues.Off);
                mode = "SspStatus";
                option = (int)GlobalDefinitions.SspValues.Off | (int)GlobalDefinitions.SspValues.UserSet;
                return;
            }

            // IBNR labels are fixed keys rather than NamedStrings. Always sends PerTelephonyCall
            // alone, while ThisCall adds TempEnable, the bit that CustomMenu_Loaded and
            // OverlayButton test to tell the two apart.
            if ((string)menu.Content == "IbnrAlways")
            {
                SkinClass.SetIbnrMode(GlobalDefinitions.IbnrValues.PerTelephonyCall, click);
                mode = "IbnrStatus";
                option = (int)GlobalDefinitions.IbnrValues.PerTelephonyCall | (int)GlobalDefinitions.IbnrValues.UserSet;
                return;
            }

            if ((string)menu.Content == "IbnrThisCall")
            {
                SkinClass.SetIbnrMode(GlobalDefinitions.IbnrValues.TempEnable | GlobalDefinitions.IbnrValues.PerTelephonyCall, click);
                mode = "IbnrStatus";
                option = (int)GlobalDefinitions.IbnrValues.TempEnable | (int)GlobalDefinitions.IbnrValues.PerTelephonyCall | (int)GlobalDefinitions.IbnrValues.UserSet;
                return;
            }

            // should never happen
            FlowLog.Log("FollowerSkin.Templates.CustomMenu.UpdateAudioOption", Severity.Info, "Invalid menu option");
        }

        /// <summary>
        /// Depth-first search: the root itself is tested first, then each child subtree in index
        /// order is searched in full before the next, so with several matches the first one reached
        /// wins. Returns null when the root is null or nothing matches.
        /// </summary>
        public T FindChild<T>(DependencyObject depObj, string childName) where T : DependencyObject
        {
            if (depObj == null) return default(T);

            // A match needs both the requested type and an exact, case-sensitive Name.
            if (depObj is T && ((FrameworkElement)depObj).Name == childName)
                return depObj as T;

            // Only visual children are visited, so elements reachable only through the logical
            // tree are not found.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                T childItem = FindChild<T>(child, childName);
                if (childItem != null)
                    return childItem;
            }

            return default(T);
        }
    }
}
