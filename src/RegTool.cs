/*
 * Wraps access to HKEY_LOCAL_MACHINE for the form's startup: checking whether a named value exists
 * under a subkey, writing a hex string as a DWORD, and reading a value as text.
 */
using System;
namespace IEPelbetor
{
    using Microsoft.Win32;

    class RegTool
    {

        private RegistryKey hkml;


        public RegTool()
        {
            hkml = Registry.LocalMachine;
        }

        /// <summary>
        /// Returns false when the subkey is missing; the value-name match uses ==, so it is exact
        /// and case-sensitive.
        /// </summary>
        public bool IsRegeditKeyExit(string path, string value)
        {

            RegistryKey key = hkml.OpenSubKey(path);
            if (key == null)
            {
                return false;
            }
            string[] sKeyName = key.GetValueNames();
            foreach (string sName in sKeyName)
            {
                if (sName == value)
                {
                    key.Close();
                    return true;
                }
            }
            key.Close();
            return false;
        }


        public bool SetValue(string path, string name, string value, string key = null)
        {
            try
            {
                RegistryKey registry;
                if (key != null)
                {
                    RegistryKey root = hkml.OpenSubKey(path, true);
                    registry = root.CreateSubKey(key);
                    root.Close();
                }
                else
                {
                    registry = hkml.OpenSubKey(path, true);
                }

                // Convert.ToInt16 with base 16 accepts a "0x" prefix; text that does not parse or
                // exceeds the Int16 range throws, and so does a refused write under HKLM, and in
                // each of these cases the method returns false.
                registry.SetValue(name, Convert.ToInt16(value, 16), RegistryValueKind.DWord);

                registry.Close();

                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        public string GetValue(string path, string key)
        {
            try
            {
                RegistryKey registry = hkml.OpenSubKey(path, false);

                // Yields null when either the subkey or the value is missing; exceptions from
                // opening are rethrown to the caller.
                return registry?.GetValue(key)?.ToString();
            }
            catch (System.Exception e)
            {
                throw;
            }


        }

        public void close()
        {
            if (hkml != null)
            {
                hkml.Close();
            }
        }
    }
}
