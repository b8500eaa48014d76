/*
 * Fills a shared tooltip template when its panel loads, choosing the title, icon and body text
 * from the string held in the template's header presenter. StackPanel_Loaded locates the
 * template's named parts with FindChild, a recursive depth-first search of the visual tree, then
 * tests that string against a chain of cases. Three cases read a status integer from a
 * LocalMachine registry key, clear its UserSet flag and map what is left to an icon and a
 * localized mode name. The fixed MENU- cases show a set mode in the title with a short note
 * beneath, and the remaining cases show static text or collapse the body. The body is emptied
 * first, so each load rebuilds its inlines from nothing.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Controls;
using Flow.Core.WinSDKHelpers;
using Flow.Core;
using Flow.Core.Localization;

namespace FollowerSkin.Templates
{
    public partial class Tooltip : ResourceDictionary
    {
        /// <summary>
        /// Handler for the template StackPanel's Loaded event; sender is that panel and is the root
        /// of every lookup. The header presenter's Content is cast to TextBlock and its Text picks
        /// the branch. Branches are tested top to bottom, so the first equal string wins. A string
        /// that matches no branch leaves the body empty and the title and image as the template
        /// declares them.
        /// </summary>
        private void StackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // cpDesc carries the key string, tbDesc the body, tbHeaderText the visible title and
            // imgMode the icon. The branches below use these results directly, so the template has
            // to name all four elements.
            ContentPresenter TooltipHeader = FindChild<ContentPresenter>(sender as DependencyObject, "cpDesc");
            TextBlock TooltipText = FindChild<TextBlock>(sender as DependencyObject, "tbDesc");
            // Setting Text replaces every inline, so if Loaded runs again on the same template the
            // runs added below start from an empty body instead of being appended to a previous
            // copy.
            TooltipText.Text = string.Empty;

            TextBlock TooltipHeaderText = FindChild<TextBlock>(sender as DependencyObject, "tbHeaderText");
            Image TooltipImage = FindChild<Image>(sender as DependencyObject, "imgMode");

            // Speaker noise cancellation: the state comes from the IbnrStatus registry value and
            // not from the key string.
            if (((TextBlock)TooltipHeader.Content).Text == LocalizableStrings.NamedStrings.SA_SpeakerNoiseCancellation)	{
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.SA_SpeakerNoiseCancellation;
            	// The ref variable starts at -1, which has every bit set; the masking and tests
            	// below work on whatever ReadInt32 leaves in it.
            	int outputStatus = -1;
            	RegistryUtils.ReadInt32(Microsoft.Win32.RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus", ref outputStatus);        				
            	// Clears the UserSet flag so only the state bits remain. For example, a stored
            	// value of TempEnable combined with UserSet still passes the TempEnable test
            	// below.
            	outputStatus = outputStatus & ~(int)GlobalDefinitions.IbnrValues.UserSet;
            	TooltipText.Inlines.Add(LocalizableStrings.NamedStrings.Flow_HowlingDesc);
            	Run ibnrmodestatus = new Run("\n" + LocalizableStrings.NamedStrings.Flow_CurrentSetting + ":  ") { FontWeight = FontWeights.Bold, Foreground = Brushes.White };
                TooltipText.Inlines.Add(ibnrmodestatus);
                String IbnrModeStatus = string.Empty;
            	// This tests a flag rather than equality, so other bits that survive the mask do
            	// not change the result; any value lacking some of TempEnable's bits reads as OFF.
            	if ((outputStatus & (int)GlobalDefinitions.IbnrValues.TempEnable) == (int)GlobalDefinitions.IbnrValues.TempEnable) {
            		// Relative pack URI to an image compiled into the FollowerSkin assembly; the
            		// branches below load their icons the same way.
            		TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/IBNR-ON.png", UriKind.Relative));
            		IbnrModeStatus = LocalizableStrings.NamedStrings.Flow_ON;	
            	} else {
            		TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/IBNR-OFF.png", UriKind.Relative));
            		IbnrModeStatus = LocalizableStrings.NamedStrings.Flow_OFF;	
            	}
            	// The value run is larger and yellow so it stands apart from the white label added
            	// just before it.
            	Run ibnrStatus = new Run(IbnrModeStatus) { FontWeight = FontWeights.Bold, FontSize = 16, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(ibnrStatus);
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == LocalizableStrings.NamedStrings.SA_MicNoiseCancellation)	{
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.SA_MicNoiseCancellation;
            	int outputStatus = -1;
            	// Microphone mode: the state comes from the SspStatus registry value, handled like
            	// IbnrStatus above.
            	RegistryUtils.ReadInt32(Microsoft.Win32.RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "SspStatus", ref outputStatus);        				
            	outputStatus = outputStatus & ~(int)GlobalDefinitions.SspValues.UserSet;
            	string modeStatus = string.Empty;
            	// The switch matches exact values after masking, and it has no default. A value
            	// that combines two modes or is unknown keeps the template's image and leaves
            	// modeStatus empty, so the body ends with the current-setting label and no value.
            	switch((GlobalDefinitions.SspValues)outputStatus) {
            		case GlobalDefinitions.SspValues.SSP_VOICES:
            			TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/OnlyMyVoice.png", UriKind.Relative));
            			modeStatus = LocalizableStrings.NamedStrings.SA_OnlyMyVoice;
            			break;            			             			
            		case GlobalDefinitions.SspValues.SSP_ANGLE:
            			TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/MultiAngle.png", UriKind.Relative));
            			modeStatus = LocalizableStrings.NamedStrings.MultiAngle;
            			break;
            		case GlobalDefinitions.SspValues.SSP_CONF:
            			TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Conference.png", UriKind.Relative));
            			modeStatus = LocalizableStrings.NamedStrings.SA_MultipleVoices;
            			break;
            		case GlobalDefinitions.SspValues.SSP_VR:
            			TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/VoiceRecog.png", UriKind.Relative));
            			modeStatus = LocalizableStrings.NamedStrings.VoiceRecog;
            			break;
            		case GlobalDefinitions.SspValues.SSP_NONSSP:
            			TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Bypass.png", UriKind.Relative));
            			modeStatus = LocalizableStrings.NamedStrings.Bypass;
            			break;
            	}
            	
            	// The legend explains only Only My Voice and Multiple Voices; the other three
            	// modes appear only as the current setting.
            	TooltipText.Inlines.Add(LocalizableStrings.NamedStrings.Flow_SSPDesc + ":\n\n");
            	// The tab plus spaces after the mode name line its description up with the next
            	// legend entry.
            	Run onlyvoice = new Run(LocalizableStrings.NamedStrings.SA_OnlyMyVoice + ":\t    ") { Foreground = Brushes.Yellow, FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic };
            	TooltipText.Inlines.Add(onlyvoice);
            	TooltipText.Inlines.Add(LocalizableStrings.NamedStrings.Flow_SSPMyVoice + "\n");
            	Run conf = new Run(LocalizableStrings.NamedStrings.SA_MultipleVoices + ":\t    ") { Foreground = Brushes.Yellow, FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic };
            	TooltipText.Inlines.Add(conf);
            	TooltipText.Inlines.Add(LocalizableStrings.NamedStrings.Flow_SSPConf + "\n");
            	
            	// The leading newline adds a blank gap between the legend and the current-setting
            	// line.
            	Run currentsetting = new Run("\n" + LocalizableStrings.NamedStrings.Flow_CurrentSetting + ":  ") { FontWeight = FontWeights.Bold, Foreground = Brushes.White };
                TooltipText.Inlines.Add(currentsetting);
                Run modestatus = new Run(modeStatus) { FontWeight = FontWeights.Bold, FontSize = 16, Foreground = Brushes.Yellow };
                TooltipText.Inlines.Add(modestatus);
            } else if (((TextBlock)TooltipHeader.Content).Text == LocalizableStrings.NamedStrings.SA_ChangeSoundMode) {
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.SA_ChangeSoundMode;
            	int outputStatus = -1;
            	// Sound output mode: read from the ModeStatus registry value and masked with the
            	// output-mode UserSet flag.
            	RegistryUtils.ReadInt32(Microsoft.Win32.RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "ModeStatus", ref outputStatus);        				
            	outputStatus = outputStatus & ~(int)GlobalDefinitions.OutputModeValues.UserSet;
            	string modeStatus = string.Empty;
            	// Exact match with no default, as in the microphone case, so an unmatched value
            	// shows an empty current setting and the template's image.
            	switch((GlobalDefinitions.OutputModeValues)outputStatus) {
            		case GlobalDefinitions.OutputModeValues.SOUND_MUSIC:
            			TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Music.png", UriKind.Relative));
            			modeStatus = LocalizableStrings.NamedStrings.Music;
            			break;            			             			
            		case GlobalDefinitions.OutputModeValues.SOUND_MOVIE:
            			TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Movie.png", UriKind.Relative));
            			modeStatus = LocalizableStrings.NamedStrings.Movie;
            			break;
            		case GlobalDefinitions.OutputModeValues.SOUND_VOICE:
            			TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Voice.png", UriKind.Relative));
            			modeStatus = LocalizableStrings.NamedStrings.Voice;
            			break;
            		case GlobalDefinitions.OutputModeValues.SOUND_GAME:
            			TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Game.png", UriKind.Relative));
            			modeStatus = LocalizableStrings.NamedStrings.Game;
            			break;
            	}
            	
            	// All four output modes get a legend line, in the same order as the switch cases.
            	TooltipText.Inlines.Add(LocalizableStrings.NamedStrings.Flow_ModeDesc + ":\n\n");
            	// These legend labels use size 14, where the microphone legend keeps the
            	// TextBlock's own size.
            	Run music = new Run(LocalizableStrings.NamedStrings.Music + ":\t ") { Foreground = Brushes.Yellow, FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 14 };
            	TooltipText.Inlines.Add(music);
            	TooltipText.Inlines.Add(LocalizableStrings.NamedStrings.Flow_ModeMusicDesc + "\n");
            	Run movie = new Run(LocalizableStrings.NamedStrings.Movie + ":\t ") { Foreground = Brushes.Yellow, FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 14 };
            	TooltipText.Inlines.Add(movie);
            	TooltipText.Inlines.Add(LocalizableStrings.NamedStrings.Flow_ModeMovieDesc + "\n");
            	Run voice = new Run(LocalizableStrings.NamedStrings.Voice + ":\t ") { Foreground = Brushes.Yellow, FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 14 };
            	TooltipText.Inlines.Add(voice);
            	TooltipText.Inlines.Add(LocalizableStrings.NamedStrings.Flow_ModeVoiceDesc + "\n");
            	Run game = new Run(LocalizableStrings.NamedStrings.Game + ":\t ") { Foreground = Brushes.Yellow, FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 14 };
            	TooltipText.Inlines.Add(game);
            	TooltipText.Inlines.Add(LocalizableStrings.NamedStrings.Flow_ModeGameDesc + "\n");
            	
            	// Same current-setting footer as the microphone branch, with the value from the
            	// switch above.
            	Run currentsetting = new Run("\n" + LocalizableStrings.NamedStrings.Flow_CurrentSetting + ":  ") { FontWeight = FontWeights.Bold, Foreground = Brushes.White };
                TooltipText.Inlines.Add(currentsetting);
                Run modestatus = new Run(modeStatus) { FontWeight = FontWeights.Bold, FontSize = 16, Foreground = Brushes.Yellow };
                TooltipText.Inlines.Add(modestatus);
            } else if (((TextBlock)TooltipHeader.Content).Text == "MENU-IBNRON")	{
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/IBNR-ON.png", UriKind.Relative));
            	// Setting Text first replaces any earlier title inlines. The run added next
            	// follows the label, giving a title of the form label, colon, value.
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.SA_SpeakerNoiseCancellation + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	// The value is drawn at the same size 15 as the label so the two read as one title
            	// line.
            	Run initmode = new Run(LocalizableStrings.NamedStrings.Flow_ON) { FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 15, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(initmode);
            	            	
            	// The body carries only the keep-setting note, sized smaller than the title.
            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                // Centers the short one-line body under the title instead of using the template's
                // alignment.
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == "MENU-IBNROFF")	{
            	// Same layout as the ON case, with the OFF icon and value.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/IBNR-OFF.png", UriKind.Relative));
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.SA_SpeakerNoiseCancellation + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	Run initmode = new Run(LocalizableStrings.NamedStrings.Flow_OFF) { FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 15, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(initmode);
            	
            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == "MENU-MODEMOV")	{
            	// Sound-mode menu entry for Movie; the title label comes from SA_SoundMode instead
            	// of the noise-cancellation name.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Movie.png", UriKind.Relative));
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.SA_SoundMode + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	Run outputmodestatus = new Run(LocalizableStrings.NamedStrings.Movie) { FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 15, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(outputmodestatus);
            	            	
            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == "MENU-MODEMUS")	{
            	// Sound-mode menu entry for Music, laid out like the Movie case.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Music.png", UriKind.Relative));
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.SA_SoundMode + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	Run outputmodestatus = new Run(LocalizableStrings.NamedStrings.Music) { FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 15, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(outputmodestatus);

            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == "MENU-MODEVCE")	{
            	// Sound-mode menu entry for Voice, laid out like the Movie case.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Voice.png", UriKind.Relative));
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.SA_SoundMode + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	Run outputmodestatus = new Run(LocalizableStrings.NamedStrings.Voice) { FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 15, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(outputmodestatus);

            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == "MENU-MODEGME")	{
            	// Sound-mode menu entry for Game, laid out like the Movie case.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Game.png", UriKind.Relative));
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.SA_SoundMode + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	Run outputmodestatus = new Run(LocalizableStrings.NamedStrings.Game) { FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 15, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(outputmodestatus);
            	            	
            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == "MENU-SSPONLY")	{
            	// Microphone-mode menu entry for Only My Voice; the title label comes from
            	// Flow_MicMode, and the icon matches the one the registry-driven microphone branch
            	// uses for SSP_VOICES.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/OnlyMyVoice.png", UriKind.Relative));
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.Flow_MicMode + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	Run micmodestatus = new Run(LocalizableStrings.NamedStrings.SA_OnlyMyVoice) { FontWeight = FontWeights.Bold, FontSize = 15, FontStyle = FontStyles.Italic, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(micmodestatus);
            	
            	            	
            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            }  else if (((TextBlock)TooltipHeader.Content).Text == "MENU-SSPMANG")	{
            	// Microphone-mode menu entry for the multi-angle mode, laid out like the Only My
            	// Voice case.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/MultiAngle.png", UriKind.Relative));
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.Flow_MicMode + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	Run micmodestatus = new Run(LocalizableStrings.NamedStrings.MultiAngle) { FontWeight = FontWeights.Bold, FontSize = 15, FontStyle = FontStyles.Italic, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(micmodestatus);
            	
            	            	
            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == "MENU-SSPMULTI")	{
            	// Microphone-mode menu entry for multiple voices, using the Conference icon like
            	// SSP_CONF above.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Conference.png", UriKind.Relative));
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.Flow_MicMode + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	Run micmodestatus = new Run(LocalizableStrings.NamedStrings.SA_MultipleVoices) { FontWeight = FontWeights.Bold, FontSize = 15, FontStyle = FontStyles.Italic, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(micmodestatus);

            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == "MENU-SSPRECOG")	{
            	// Microphone-mode menu entry for voice recognition, laid out like the other
            	// microphone cases.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/VoiceRecog.png", UriKind.Relative));
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.Flow_MicMode + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	Run micmodestatus = new Run(LocalizableStrings.NamedStrings.VoiceRecog) { FontWeight = FontWeights.Bold, FontSize = 15, FontStyle = FontStyles.Italic, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(micmodestatus);

            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == "MENU-SSPBYPAS")	{
            	// Microphone-mode menu entry for bypass, using the same icon as SSP_NONSSP above.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Bypass.png", UriKind.Relative));
            	TooltipHeaderText.Text = LocalizableStrings.NamedStrings.Flow_MicMode + ": ";
            	TooltipHeaderText.Foreground = Brushes.White;
            	TooltipHeaderText.FontSize = 15;
            	Run micmodestatus = new Run(LocalizableStrings.NamedStrings.Bypass) { FontWeight = FontWeights.Bold, FontStyle = FontStyles.Italic, FontSize = 15, Foreground = Brushes.Yellow };
            	TooltipHeaderText.Inlines.Add(micmodestatus);
            	            	
            	Run initkeep = new Run(LocalizableStrings.NamedStrings.Flow_KeepSetting) { FontWeight = FontWeights.Bold, FontSize = 12, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(initkeep);
                TooltipText.HorizontalAlignment = HorizontalAlignment.Center;
            	
            } else if (((TextBlock)TooltipHeader.Content).Text == "EQTOOLTIP")	{
            	// Equalizer tooltip: a fixed title string and a single localized description, with
            	// no current-setting line.
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/Equalizer.png", UriKind.Relative));
            	TooltipHeaderText.Text = "Equilizer Settings";
            	
            	TooltipText.Inlines.Add(LocalizableStrings.NamedStrings.Flow_EquilizerOption);
            } else if (((TextBlock)TooltipHeader.Content).Text == Flow.Core.Localization.LocalizableStrings.NamedStrings.Flow_FeedbackDetect) {
            	// The key is already the localized feedback-detection title, so it is reused as
            	// the visible title.
            	TooltipHeaderText.Text = Flow.Core.Localization.LocalizableStrings.NamedStrings.Flow_FeedbackDetect;
            	TooltipImage.Source = new BitmapImage(new Uri("/FollowerSkin;component/Resources/SpeakerNoise.png", UriKind.Relative));
            	
                // Newlines before and after the description put blank lines around it, setting off
                // the bold unmute line that follows.
                TooltipText.Inlines.Add("\n" + Flow.Core.Localization.LocalizableStrings.NamedStrings.Flow_FeedbackDesc + "\n\n");
            	Run run = new Run(Flow.Core.Localization.LocalizableStrings.NamedStrings.Flow_FeedbackUnmute + "\n") { FontWeight = FontWeights.Bold, FontSize = 14, Foreground = Brushes.Yellow };
            	TooltipText.Inlines.Add(run);
            } else if (((TextBlock)TooltipHeader.Content).Text == Flow.Core.Localization.LocalizableStrings.NamedStrings.Flow_Hide ||
                ((TextBlock)TooltipHeader.Content).Text == Flow.Core.Localization.LocalizableStrings.NamedStrings.Flow_Detach ||
                ((TextBlock)TooltipHeader.Content).Text == Flow.Core.Localization.LocalizableStrings.NamedStrings.Flow_Attach) {
                // Hide, Detach and Attach share one compact layout: a slightly smaller title and
                // no body.
                TooltipHeaderText.FontSize = 14;
                // The key string is already localized text, so it is copied straight into the
                // title.
                TooltipHeaderText.Text = ((TextBlock)TooltipHeader.Content).Text;

                // Setting the description border's height to 0 collapses the body area so only the
                // title row takes space.
                Border b = FindChild<Border>(sender as DependencyObject, "bdrDesc");
                b.Height = 0;
            }
        }
        /// <summary>
        /// Pre-order depth-first search of the visual tree. It checks the node itself, then each
        /// child subtree in index order, and returns the first element that is a T and whose Name
        /// equals childName. It returns null for a null root or when nothing matches. If two
        /// elements share a name, the one met first in this order is returned.
        /// </summary>
        public T FindChild<T>(DependencyObject depObj, string childName) where T : DependencyObject
        {
            if (depObj != null)
            {
                // The && short-circuits, so Name is read only on nodes already known to be of type
                // T.
                if (depObj is T && ((FrameworkElement)depObj).Name == childName) return depObj as T;

                // Only visual children are walked, so elements outside the visual tree are never
                // reached.
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    // Recursion depth grows with the depth of the visual tree below the starting
                    // node.
                    T result = FindChild<T>(child, childName);
                    // A non-null result ends the loop, so later siblings and their subtrees are
                    // not searched.
                    if (result != null) return result;
                }
            }

            // Reached for a null node or when no node in this subtree matched, which tells the
            // caller's loop to continue with the next sibling.
            return null;
        }
    }

    
}
