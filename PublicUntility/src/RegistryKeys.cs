using Microsoft.Win32;

namespace PublicUntility
{
    /// <summary>
    /// 注册表读写：one root, "LOCAL_MACHINE" or "CURRENT_USER", with key paths below it.
    /// </summary>
    public class RegistryKeys
    {
        private RegistryKey _rootKey;

        public RegistryKeys(string root)
        {
            _rootKey = RegistryKey.OpenBaseKey(root == "LOCAL_MACHINE" ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, RegistryView.Default);
        }

        /// <summary>
        /// Returns defaultValue when the key or the value is missing.
        /// </summary>
        public string GetRegVal(string keyPath, string valueName, string defaultValue)
        {
            using (RegistryKey key = _rootKey.OpenSubKey(keyPath))
            {
                object value = key == null ? null : key.GetValue(valueName);
                return value == null ? defaultValue : value.ToString();
            }
        }

        /// <summary>
        /// Writes a string value, creating the key when it is missing.
        /// </summary>
        public void SetRegVal(string keyPath, string valueName, string value)
        {
            using (RegistryKey key = _rootKey.CreateSubKey(keyPath))
            {
                key.SetValue(valueName, value);
            }
        }

        public void CreateRegKey(string keyPath)
        {
            _rootKey.CreateSubKey(keyPath).Close();
        }

        public void CloseRootKey()
        {
            _rootKey.Close();
        }
    }
}
