using Microsoft.Win32;

namespace AldaVio
{
    /// <summary>
    /// Reads and writes the add-in's values under HKEY_CURRENT_USER\Software\MilaNix\ExcelAddIn.
    /// </summary>
    class RegistryUtil
    {
        private const string KeyPath = @"Software\MilaNix\ExcelAddIn";

        // Returns null when the key or the value is absent
        public string Read(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key == null ? null : (string)key.GetValue(name);
            }
        }

        public void Write(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value);
            }
        }
    }
}
