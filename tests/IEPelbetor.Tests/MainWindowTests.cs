/*
 * Tests for the iecarpp main window and for its XmlTool and RegTool helpers, run against the real
 * registry and a settings file. Most tests first reset the Internet Explorer key with InstallIE,
 * then create and dispose the form. They then read back the FEATURE_BROWSER_EMULATION value named
 * after the running executable, and the settings file through XmlTool. Steps within a test depend
 * on each other, because both the registry and the file outlive each form.
 */
namespace IEPelbetor.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using Xunit;

    // One class: the registry and iecarpp.xml are shared by the whole run, so the tests run one at a time.
    public class MainWindowTests
    {
        const string IEPath = "SOFTWARE\\Microsoft\\Internet Explorer";
        const string EmulationPath = IEPath + "\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION";
        /// <summary>
        /// The executable name of the test host, used as the value name under the emulation key and
        /// as the exe name compared by XmlTool.
        /// </summary>
        static readonly string appName = Path.GetFileName(Application.ExecutablePath);
        static readonly string xmlPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\iecarpp.xml";

        // The registry as an IE install leaves it (as stubs/internet-explorer.sh writes it), and no settings file.
        static void InstallIE(string version, string svcVersion = null)
        {
            using (RegistryKey ie = Registry.LocalMachine.CreateSubKey(IEPath))
            {
                // With false as the second argument, a missing value is not an error, so no
                // Version or svcVersion from an earlier test survives.
                ie.DeleteValue("Version", false);
                ie.DeleteValue("svcVersion", false);
                if (version != null) ie.SetValue("Version", version);
                if (svcVersion != null) ie.SetValue("svcVersion", svcVersion);
                // Dropping Main clears any emulation value an earlier test left; only
                // FeatureControl is recreated, so the emulation key itself may be absent.
                ie.DeleteSubKeyTree("Main", false);
                ie.CreateSubKey("Main\\FeatureControl").Close();
            }
            File.Delete(xmlPath);
        }

        static object Emulation()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(EmulationPath))
            {
                // Null covers both an absent emulation key and an absent value.
                return key == null ? null : key.GetValue(appName);
            }
        }

        static ToolStripItem Button(iecarpp form, string text)
        {
            // Single throws unless there is exactly one ToolStrip and exactly one item with that
            // text, so a duplicate label fails the test.
            return form.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == text);
        }

        [Fact]
        public void MainWindowOpensBorderlessWithItsToolbar()
        {
            InstallIE("9.11.9600.0");
            using (iecarpp form = new iecarpp())
            {
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.Equal(new[] { "misanix", "后退", "前进", "关闭", "最大化", "最小化", "刷新", "主页", "注册", "关于" },
                    form.Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripButton>().Select(b => b.Text));
            }
        }

        [Fact]
        public void AboutButtonShowsProductAndVersionAndOkCloses()
        {
            InstallIE("9.11.9600.0");
            using (iecarpp form = new iecarpp())
            {
                string[] shown = null;
                // The handler runs while the about box is up, records every control's text, then
                // presses OK so the click can finish.
                EventHandler answer = (s, e) =>
                {
                    AboutBox1 about = Application.OpenForms.OfType<AboutBox1>().FirstOrDefault(f => f.Visible);
                    if (about != null)
                    {
                        shown = about.Controls.Cast<Control>().Select(c => c.Text).ToArray();
                        ((Button)about.AcceptButton).PerformClick();
                    }
                };
                Application.Idle += answer;
                try
                {
                    Button(form, "关于").PerformClick();
                }
                finally
                {
                    // Unhooking in finally keeps this handler from firing in later tests, even
                    // when the click throws.
                    Application.Idle -= answer;
                }
                Assert.Contains("车拍拍商家版", shown);
                Assert.Contains("版本 " + typeof(iecarpp).Assembly.GetName().Version, shown);
                Assert.Contains("确定", shown);
            }
        }

        [Fact]
        public void WindowButtonsMinimizeAndToggleMaximized()
        {
            InstallIE("9.11.9600.0");
            using (iecarpp form = new iecarpp())
            {
                // The first click yields Normal, so the window must open maximized; the second
                // click toggles it back.
                Button(form, "最大化").PerformClick();
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Button(form, "最大化").PerformClick();
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                Button(form, "最小化").PerformClick();
                Assert.Equal(FormWindowState.Minimized, form.WindowState);
            }
        }

        /// <summary>
        /// In decimal the keywords are 7000, 8888, 9999 and 10001; the last two rows show that
        /// svcVersion decides even when Version is missing.
        /// </summary>
        [Theory]
        [InlineData("7.0.5730.13", null, 0x1B58)]
        [InlineData("8.0.6001.18702", null, 0x22B8)]
        [InlineData("9.11.9600.0", null, 0x270F)]
        [InlineData("9.11.9600.0", "11.0.9600.0", 0x2711)] // IE 10 and later: the real version is svcVersion
        [InlineData(null, "11.0.9600.0", 0x2711)]
        public void FirstStartWritesTheEmulationKeywordOfTheIEVersionAndTheSettingsFile(string version, string svcVersion, int keyword)
        {
            InstallIE(version, svcVersion);
            new iecarpp().Dispose();
            Assert.Equal(keyword, Emulation());
            XmlTool xml = new XmlTool(appName);
            // After the first start the file exists, so newFile is false and updateReg is true.
            Assert.False(xml.newFile);
            Assert.True(xml.updateReg);
            Assert.Equal(32, xml.bitSize); // GetOSBit: Mono's WMI query fails, so 32
        }

        [Fact]
        public void LaterStartSkipsTheRegistryAndAnExistingValueIsLeft()
        {
            InstallIE("9.11.9600.0");
            new iecarpp().Dispose();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(EmulationPath, true))
            {
                key.DeleteValue(appName);
            }
            // With the settings file present the start writes nothing, so the deleted value stays
            // missing.
            new iecarpp().Dispose();
            Assert.Null(Emulation());

            // With no file but an existing value of 1, the start keeps that value and still writes
            // a file with updateReg true.
            File.Delete(xmlPath);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(EmulationPath, true))
            {
                key.SetValue(appName, 1, RegistryValueKind.DWord);
            }
            new iecarpp().Dispose();
            Assert.Equal(1, Emulation());
            Assert.True(new XmlTool(appName).updateReg);
        }

        [Fact]
        public void SettingsFileAsksForTheRegistryAgainForAnotherExeOrUpdateRegFalse()
        {
            File.Delete(xmlPath);
            new XmlTool(appName).CreateXmlFile(true, 9, 64, "os", "other.exe", "0x270F");
            // updateReg comes out false when the stored exe name differs or the stored flag is
            // false.
            Assert.False(new XmlTool(appName).updateReg);
            new XmlTool(appName).CreateXmlFile(false, 9, 64, "os", appName, "0x270F");
            Assert.False(new XmlTool(appName).updateReg);
            // An upper-cased name still matches, so the name comparison ignores case; bitSize is
            // read back from the file as 64.
            new XmlTool(appName).CreateXmlFile(true, 9, 64, "os", appName.ToUpperInvariant(), "0x270F");
            XmlTool xml = new XmlTool(appName);
            Assert.True(xml.updateReg);
            Assert.Equal(64, xml.bitSize);
        }

        [Fact]
        public void RegToolSetValueAnswersFalseWhereTheKeyPathIsMissing()
        {
            // Both overloads report false instead of throwing when the key path does not exist.
            Assert.False(new RegTool().SetValue("SOFTWARE\\NoSuchKey", appName, "0x2711", "FEATURE_BROWSER_EMULATION"));
            Assert.False(new RegTool().SetValue("SOFTWARE\\NoSuchKey", appName, "0x2711"));
        }
    }
}
