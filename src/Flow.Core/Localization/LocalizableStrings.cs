/*
 * Holds the English texts that the Flow app and its skins show, as string constants in the nested
 * NamedStrings class, each found by its field name. None of the texts contains a format
 * placeholder, so each one is shown as it stands. The class keeps no state and needs no setup, and
 * it is only read.
 */
namespace Flow.Core.Localization
{
    /// <summary>
    /// Strings shown by the Flow app and its skins
    /// </summary>
    public static class LocalizableStrings
    {
        /// <summary>
        /// English texts, by name
        /// </summary>
        public static class NamedStrings
        {
            /// <summary>
            /// Every field is a const, so the C# compiler copies its text into each assembly that
            /// reads it. After a text changes, rebuild those assemblies, or they keep showing the
            /// old text.
            /// </summary>
            public const string Bypass = "Bypass";
            public const string Flow_Attach = "Attach";
            public const string Flow_CurrentSetting = "Current setting";
            public const string Flow_Detach = "Detach";
            public const string Flow_Equalizer = "Equalizer";
            public const string Flow_EquilizerOption = "Adjust the equalizer for the current sound mode.";
            public const string Flow_FeedbackDesc = "Flow detected feedback between your speakers and your microphone.";
            public const string Flow_FeedbackDetect = "Feedback detected";
            public const string Flow_FeedbackUnmute = "Lower the speaker volume, then unmute.";
            public const string Flow_Hide = "Hide";
            public const string Flow_HowlingDesc = "Removes the sound of your speakers from your microphone.";
            public const string Flow_KeepSetting = "This setting is kept until you change it.";
            public const string Flow_MicMode = "Microphone mode";
            public const string Flow_ModeDesc = "Tunes the sound for what you are listening to";
            public const string Flow_ModeGameDesc = "Clear effects and positional sound.";
            public const string Flow_ModeMovieDesc = "Wide sound and clear dialogue.";
            public const string Flow_ModeMusicDesc = "Balanced sound for songs.";
            public const string Flow_ModeVoiceDesc = "Clear speech for calls.";
            public const string Flow_OFF = "OFF";
            public const string Flow_ON = "ON";
            public const string Flow_SSPConf = "Picks up everyone around the microphone.";
            public const string Flow_SSPDesc = "Chooses which voices the microphone picks up";
            public const string Flow_SSPMyVoice = "Picks up your voice only.";
            public const string Game = "Game";
            public const string Movie = "Movie";
            public const string MultiAngle = "Multi-angle";
            public const string Music = "Music";
            public const string SA_ChangeSoundMode = "Change sound mode";
            public const string SA_ExternalMicSsp = "Microphone modes are not available with an external microphone.";
            public const string SA_MicNoiseCancellation = "Microphone noise cancellation";
            public const string SA_MultipleVoices = "Multiple voices";
            public const string SA_OnlyMyVoice = "Only my voice";
            public const string SA_SoundMode = "Sound mode";
            public const string SA_SpeakerNoiseCancellation = "Speaker noise cancellation";
            /// <summary>
            /// The fields are kept in ordinal alphabetical order of their names, with uppercase
            /// before lowercase, so a new text goes into its sorted place. Field names must stay
            /// unique within the class.
            /// </summary>
            public const string Voice = "Voice";
            public const string VoiceRecog = "Voice recognition";
        }
    }
}
