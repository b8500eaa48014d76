namespace Flow.Core
{
    /// <summary>
    /// Definitions shared by the Flow app, its audio service and its skins
    /// </summary>
    public static class GlobalDefinitions
    {
        // registry key (under HKLM) where the app and the audio service keep the current modes
        public const string AppSyncKey = @"SOFTWARE\Flow\AppSync";

        public enum OutputModeValues
        {
            Movie,
            Music,
            Voice,
            Gaming,
            SOUND_MOVIE = Movie,
            SOUND_MUSIC = Music,
            SOUND_VOICE = Voice,
            SOUND_GAME = Gaming,
            UserSet = 1 << 30
        }

        public enum SspValues
        {
            OnlyMyVoice,
            MultiAngle,
            Conferencing,
            VoiceRecog,
            Off,
            SSP_VOICES = OnlyMyVoice,
            SSP_ANGLE = MultiAngle,
            SSP_CONF = Conferencing,
            SSP_VR = VoiceRecog,
            SSP_NONSSP = Off,
            UserSet = 1 << 30
        }

        public enum IbnrValues
        {
            TempEnable = 1,
            PerTelephonyCall = 2,
            UserSet = 1 << 30
        }

        public enum MicValues
        {
            Internal,
            External
        }

        public enum AppTypes
        {
            VoIP,
            RecordingManager
        }
    }
}
