namespace Flow.Core.WinSDKHelpers
{
    using Microsoft.Win32;

    /// <summary>
    /// Registry access for the values that the app and its audio service share
    /// </summary>
    public static class RegistryUtils
    {
        /// <summary>
        /// Reads a DWORD; leaves value unchanged when the key or the value is missing.
        /// </summary>
        public static void ReadInt32(RegistryHive hive, string key, string name, ref int value)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default))
            using (RegistryKey subKey = baseKey.OpenSubKey(key))
            {
                object stored = subKey == null ? null : subKey.GetValue(name);
                if (stored is int)
                {
                    value = (int)stored;
                }
            }
        }

        /// <summary>
        /// Writes a DWORD, creating the key when it is missing.
        /// </summary>
        public static void WriteInt32(RegistryHive hive, string key, string name, int value)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default))
            using (RegistryKey subKey = baseKey.CreateSubKey(key))
            {
                subKey.SetValue(name, value, RegistryValueKind.DWord);
            }
        }
    }
}
