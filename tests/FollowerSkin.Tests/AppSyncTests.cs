/*
 * Round-trips mode values through the shared AppSync registry key with RegistryUtils, then checks
 * them with the same bit masking that the templates apply. It also checks that the localized texts
 * the templates compare are all distinct. Both writes go to the real HKEY_LOCAL_MACHINE hive,
 * which normally needs an elevated process, and the values stay there after the test.
 */
namespace FollowerSkin.Tests
{
    using System.Linq;
    using Flow.Core;
    using Flow.Core.WinSDKHelpers;
    using Microsoft.Win32;
    using Xunit;
    using NamedStrings = Flow.Core.Localization.LocalizableStrings.NamedStrings;

    public class AppSyncTests
    {
        [Fact]
        public void ModesWrittenByTheMenuReadBackAsTheTemplatesTestThem()
        {
            // the menu writes a mode with the user-set bit
            RegistryUtils.WriteInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "ModeStatus",
                (int)GlobalDefinitions.OutputModeValues.Music | (int)GlobalDefinitions.OutputModeValues.UserSet);
            // -1 is a sentinel: it survives only if ReadInt32 found no DWORD to copy in.
            int current = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "ModeStatus", ref current);
            // Clearing bit 30 removes UserSet. Music is 1 and UserSet is 1073741824, so the stored
            // 1073741825 masks back to 1.
            current &= ~(int)GlobalDefinitions.OutputModeValues.UserSet;
            Assert.Equal(GlobalDefinitions.OutputModeValues.Music, (GlobalDefinitions.OutputModeValues)current);
            // SOUND_MUSIC is an alias with the same value as Music, so one value satisfies both
            // asserts.
            Assert.Equal(GlobalDefinitions.OutputModeValues.SOUND_MUSIC, (GlobalDefinitions.OutputModeValues)current);

            // the menu's "this call" IBNR option reads as ON by the tooltip's TempEnable test
            RegistryUtils.WriteInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus",
                (int)GlobalDefinitions.IbnrValues.TempEnable | (int)GlobalDefinitions.IbnrValues.PerTelephonyCall | (int)GlobalDefinitions.IbnrValues.UserSet);
            // The stored value is 1 | 2 | 1073741824 = 1073741827. Dropping UserSet leaves 3, and
            // masking with TempEnable leaves 1, so the assert passes while PerTelephonyCall is
            // also set.
            int ibnr = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus", ref ibnr);
            Assert.Equal((int)GlobalDefinitions.IbnrValues.TempEnable, (ibnr & ~(int)GlobalDefinitions.IbnrValues.UserSet) & (int)GlobalDefinitions.IbnrValues.TempEnable);

            // a value never written leaves the caller's -1
            int missing = -1;
            // Here the key exists but the value name is absent.
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "NeverWritten", ref missing);
            Assert.Equal(-1, missing);
            // Here the subkey itself is absent, so OpenSubKey yields null and the value is never
            // read.
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey + @"\NeverCreated", "ModeStatus", ref missing);
            Assert.Equal(-1, missing);
        }

        [Fact]
        public void TheTextsThatTheTemplatesCompareDiffer()
        {
            // CustomMenu tells its items apart by header, Tooltip its tooltips by header text
            string[] menu = { NamedStrings.Movie, NamedStrings.Music, NamedStrings.Voice, NamedStrings.Game, NamedStrings.SA_OnlyMyVoice,
                NamedStrings.MultiAngle, NamedStrings.SA_MultipleVoices, NamedStrings.VoiceRecog, NamedStrings.Bypass, NamedStrings.Flow_Equalizer };
            string[] tooltip = { NamedStrings.SA_SpeakerNoiseCancellation, NamedStrings.SA_MicNoiseCancellation, NamedStrings.SA_ChangeSoundMode,
                NamedStrings.Flow_FeedbackDetect, NamedStrings.Flow_Hide, NamedStrings.Flow_Detach, NamedStrings.Flow_Attach };
            // Distinct uses default ordinal string equality, so the counts match only if no two
            // texts are identical.
            Assert.Equal(menu.Length, menu.Distinct().Count());
            Assert.Equal(tooltip.Length, tooltip.Distinct().Count());
        }
    }
}
