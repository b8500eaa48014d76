namespace FollowerSkin.Tests
{
    using Flow.Core;
    using Flow.Core.WinSDKHelpers;
    using Microsoft.Win32;
    using Xunit;

    public class AppSyncTests
    {
        [Fact]
        public void ModesWrittenByTheMenuReadBackAsTheTemplatesTestThem()
        {
            // the menu writes a mode with the user-set bit
            RegistryUtils.WriteInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "ModeStatus",
                (int)GlobalDefinitions.OutputModeValues.Music | (int)GlobalDefinitions.OutputModeValues.UserSet);
            int current = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "ModeStatus", ref current);
            current &= unchecked((int)0xbfffffff);
            Assert.Equal(GlobalDefinitions.OutputModeValues.Music, (GlobalDefinitions.OutputModeValues)current);
            Assert.Equal(GlobalDefinitions.OutputModeValues.SOUND_MUSIC, (GlobalDefinitions.OutputModeValues)current);

            // the menu's "this call" IBNR option reads as ON by the tooltip's bit-0 test
            RegistryUtils.WriteInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus",
                (int)GlobalDefinitions.IbnrValues.TempEnable | (int)GlobalDefinitions.IbnrValues.PerTelephonyCall | (int)GlobalDefinitions.IbnrValues.UserSet);
            int ibnr = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus", ref ibnr);
            Assert.Equal(1, (ibnr & ~(1 << 30)) & 1);

            // a value never written leaves the caller's -1
            int missing = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "NeverWritten", ref missing);
            Assert.Equal(-1, missing);
        }
    }
}
