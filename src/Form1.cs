/*
 * Hosts a borderless, maximized WebBrowser window with a toolbar for navigation and window
 * control. Before the UI is built, the constructor reads the installed IE major version from HKLM
 * and exits if it is below the minimum. Otherwise it picks an emulation value for that version
 * and, unless the settings file says this is already done for this executable, writes it under
 * FEATURE_BROWSER_EMULATION for the running exe name. WMI decides between the 32-bit and 64-bit
 * registry path, and XmlTool records the outcome so later starts can skip the registry step.
 */
namespace IEPelbetor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class iecarpp : Form
    {
        /// <summary>
        /// Placeholder only; the constructor replaces it with the real executable file name, which
        /// is the registry value name and the name compared against the settings file.
        /// </summary>
        string appName = "车拍拍商家版.exe";
        readonly string vipURL = "http://vip.dealer-portal.example";
        readonly string regURL = "http://www.dealer-portal.example/#nima";
        readonly int minIEVersion = 7;
        int ieVersion;

        int bitSize = 32;

        readonly string regPath32 = "SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl";
        readonly string regIEPath = "SOFTWARE\\Microsoft\\Internet Explorer";
        readonly string regPath64 = "SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\Main\\FeatureControl";
        readonly string regKey = "FEATURE_BROWSER_EMULATION";
        /// <summary>
        /// Hex string chosen in LoadSetting from the IE major version; RegTool.SetValue parses it
        /// as base 16 before storing it as a DWORD.
        /// </summary>
        string ieVerKeyword;
        string osVersion;


        public iecarpp()
        {
            appName = Path.GetFileName(Application.ExecutablePath);
            osVersion = Environment.OSVersion.ToString();
            // LoadSetting runs before InitializeComponent, so a too-old IE ends the process before
            // any control exists, and the registry value is written before the WebBrowser is
            // built.
            LoadSetting();

            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            // Back and forward start disabled in the designer; these handlers keep them in step
            // with the browser history.
            this.vipBrowser.CanGoBackChanged += new EventHandler(vipBrowser_CanGoBackChanged);
            this.vipBrowser.CanGoForwardChanged += new EventHandler(vipBrowser_CanGoForwardChanged);
            // Capping MaximumSize at the primary screen's working area keeps the borderless
            // maximized window inside that area.
            MaximumSize = new System.Drawing.Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            this.WindowState = FormWindowState.Maximized;

        }




        private void LoadSetting()
        {

            RegTool registry = new RegTool();
            // Only the major part is kept. Example: a svcVersion of "11.0.9600.1" gives 11, which
            // falls to the default case below; with neither value present, "0.0" gives 0 and the
            // process exits.
            ieVersion = new System.Version(registry.GetValue(regIEPath, "svcVersion") ?? registry.GetValue(regIEPath, "Version") ?? "0.0").Major; // IE10 起 Version 为 9.1x，真实版本在 svcVersion
            if (ieVersion < minIEVersion)
            {
                ieVerKeyword = "0";
                MessageBox.Show(string.Format("系统要求浏览器版本必须IE{0}或以上，请升级浏览器后重试！", minIEVersion), "当前IE浏览器版本过低", MessageBoxButtons.OK);
                Environment.Exit(0);

            }
            else
            {
                // Versions 7, 8 and 9 each get their own value; 10 and every higher version share
                // the default one.
                switch (ieVersion)
                {
                    case 7:
                        ieVerKeyword = "0x1B58";
                        break;
                    case 8:
                        ieVerKeyword = "0x22B8";
                        break;
                    case 9:
                        ieVerKeyword = "0x270F"; break;
                    default:
                        ieVerKeyword = "0x2711"; break;
                }
            }


            XmlTool xml = new XmlTool(appName);

            bool updateReg = false;

            // The registry step runs when the file could not be read or does not confirm the write
            // for this exe; otherwise the saved bit size is reused and neither WMI nor the
            // registry is touched.
            if (xml.newFile || !xml.updateReg)
            {
                bitSize = GetOSBit();
                if (bitSize == 64)
                {
                    // An existing value for this exe is left unchanged and counted as success.
                    if (!registry.IsRegeditKeyExit(regPath64 + "\\" + regKey, appName))
                    {
                        // With no subkey argument, SetValue opens the full Wow6432Node path as is;
                        // if that key is absent the open yields null, the write throws inside
                        // SetValue's try, and updateReg stays false.
                        updateReg = registry.SetValue(regPath64 + "\\" + regKey, appName, ieVerKeyword, null);
                    }
                    else
                    {
                        updateReg = true;
                    }
                }
                else
                {
                    if (!registry.IsRegeditKeyExit(regPath32 + "\\" + regKey, appName))
                    {

                        // Parent path and subkey name go separately here, so SetValue creates
                        // FEATURE_BROWSER_EMULATION under FeatureControl when missing before
                        // writing.
                        updateReg = registry.SetValue(regPath32, appName, ieVerKeyword, regKey);
                    }
                    else
                    {
                        updateReg = true;
                    }
                }

                // The file is saved even when updateReg is false, so the next start reads it and
                // retries the registry step.
                xml.CreateXmlFile(updateReg, ieVersion, bitSize, osVersion, appName, ieVerKeyword);
            }
            else
            {
                bitSize = xml.bitSize;
            }

        }

        private void vipBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        private void backB_Click(object sender, EventArgs e)
        {
            if (this.vipBrowser.CanGoBack)
            {
                this.vipBrowser.GoBack();
            }
        }

        private void nextB_Click(object sender, EventArgs e)
        {
            if (this.vipBrowser.CanGoForward)
            {
                this.vipBrowser.GoForward();
            }
        }

        private void vipBrowser_CanGoForwardChanged(object sender, EventArgs e)
        {

            this.nextB.Enabled = this.vipBrowser.CanGoForward;

        }

        private void vipBrowser_CanGoBackChanged(object sender, EventArgs e)
        {
            this.backB.Enabled = this.vipBrowser.CanGoBack;
        }

        private void closeB_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }

        private void minB_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Restoring to Normal keeps the borderless style; maximizing reapplies it along with the
        /// working-area cap.
        /// </summary>
        private void maxB_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.None;
                MaximumSize = new System.Drawing.Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                this.WindowState = FormWindowState.Maximized;
            }

        }

        private void flushB_Click(object sender, EventArgs e)
        {
            vipBrowser.Refresh();
        }

        private void homeB_Click(object sender, EventArgs e)
        {
            this.vipBrowser.Navigate(vipURL);
        }

        private void regB_Click(object sender, EventArgs e)
        {
            this.vipBrowser.Navigate(regURL);
        }

        private void aboutB_Click(object sender, EventArgs e)
        {
            AboutBox1 about = new AboutBox1();
            about.ShowDialog();
        }

        #region 确定操作系统的位数
        /// <summary>
        /// Reads Win32_Processor.AddressWidth through WMI; with several processors the last one
        /// read wins. Any failure, including an empty result that leaves int.Parse an empty string,
        /// returns 32.
        /// </summary>
        public static int GetOSBit()
        {
            try
            {
                string addressWidth = string.Empty;
                System.Management.ConnectionOptions mConnOption = new System.Management.ConnectionOptions();
                System.Management.ManagementScope mMs = new System.Management.ManagementScope("\\\\localhost", mConnOption);
                System.Management.ObjectQuery mQuery = new System.Management.ObjectQuery("select AddressWidth from Win32_Processor");
                System.Management.ManagementObjectSearcher mSearcher = new System.Management.ManagementObjectSearcher(mMs, mQuery);
                System.Management.ManagementObjectCollection mObjectCollection = mSearcher.Get();
                foreach (System.Management.ManagementObject mObj in mObjectCollection)
                {
                    addressWidth = mObj["AddressWidth"].ToString();
                }

                return int.Parse(addressWidth);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return 32;
            }

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser vipBrowser;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton backB;
        private System.Windows.Forms.ToolStripButton nextB;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton minB;
        private System.Windows.Forms.ToolStripButton maxB;
        private System.Windows.Forms.ToolStripButton closeB;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton flushB;
        private System.Windows.Forms.ToolStripButton homeB;
        private System.Windows.Forms.ToolStripButton aboutB;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton regB;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The browser fills the area under a 25-pixel toolbar, starts at the vipURL address and
        /// suppresses script error dialogs; the window buttons sit right-aligned.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iecarpp));
            this.vipBrowser = new System.Windows.Forms.WebBrowser();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.backB = new System.Windows.Forms.ToolStripButton();
            this.nextB = new System.Windows.Forms.ToolStripButton();
            this.closeB = new System.Windows.Forms.ToolStripButton();
            this.maxB = new System.Windows.Forms.ToolStripButton();
            this.minB = new System.Windows.Forms.ToolStripButton();
            this.flushB = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.homeB = new System.Windows.Forms.ToolStripButton();
            this.regB = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutB = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vipBrowser
            // 
            this.vipBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vipBrowser.Location = new System.Drawing.Point(0, 25);
            this.vipBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.vipBrowser.Name = "vipBrowser";
            this.vipBrowser.ScriptErrorsSuppressed = true;
            this.vipBrowser.Size = new System.Drawing.Size(1016, 709);
            this.vipBrowser.TabIndex = 0;
            this.vipBrowser.Url = new System.Uri("http://vip.dealer-portal.example", System.UriKind.Absolute);
            this.vipBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.vipBrowser_DocumentCompleted);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripLabel1,
            this.toolStripSeparator1,
            this.backB,
            this.nextB,
            this.closeB,
            this.maxB,
            this.minB,
            this.flushB,
            this.toolStripSeparator2,
            this.homeB,
            this.regB,
            this.toolStripSeparator3,
            this.aboutB});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(1016, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "misanix";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(83, 22);
            this.toolStripLabel1.Text = "车拍拍商家版";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // backB
            // 
            this.backB.Enabled = false;
            this.backB.Image = ((System.Drawing.Image)(resources.GetObject("backB.Image")));
            this.backB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.backB.Name = "backB";
            this.backB.Size = new System.Drawing.Size(49, 22);
            this.backB.Text = "后退";
            this.backB.Click += new System.EventHandler(this.backB_Click);
            // 
            // nextB
            // 
            this.nextB.Enabled = false;
            this.nextB.Image = ((System.Drawing.Image)(resources.GetObject("nextB.Image")));
            this.nextB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nextB.Name = "nextB";
            this.nextB.Size = new System.Drawing.Size(49, 22);
            this.nextB.Text = "前进";
            this.nextB.Click += new System.EventHandler(this.nextB_Click);
            // 
            // closeB
            // 
            this.closeB.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.closeB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.closeB.Image = ((System.Drawing.Image)(resources.GetObject("closeB.Image")));
            this.closeB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.closeB.Name = "closeB";
            this.closeB.Size = new System.Drawing.Size(23, 22);
            this.closeB.Text = "关闭";
            this.closeB.Click += new System.EventHandler(this.closeB_Click);
            // 
            // maxB
            // 
            this.maxB.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.maxB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.maxB.Image = ((System.Drawing.Image)(resources.GetObject("maxB.Image")));
            this.maxB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.maxB.Name = "maxB";
            this.maxB.Size = new System.Drawing.Size(23, 22);
            this.maxB.Text = "最大化";
            this.maxB.Click += new System.EventHandler(this.maxB_Click);
            // 
            // minB
            // 
            this.minB.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.minB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.minB.Image = ((System.Drawing.Image)(resources.GetObject("minB.Image")));
            this.minB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.minB.Name = "minB";
            this.minB.Size = new System.Drawing.Size(23, 22);
            this.minB.Text = "最小化";
            this.minB.Click += new System.EventHandler(this.minB_Click);
            // 
            // flushB
            // 
            this.flushB.Image = ((System.Drawing.Image)(resources.GetObject("flushB.Image")));
            this.flushB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.flushB.Name = "flushB";
            this.flushB.Size = new System.Drawing.Size(49, 22);
            this.flushB.Text = "刷新";
            this.flushB.Click += new System.EventHandler(this.flushB_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // homeB
            // 
            this.homeB.Image = ((System.Drawing.Image)(resources.GetObject("homeB.Image")));
            this.homeB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.homeB.Name = "homeB";
            this.homeB.Size = new System.Drawing.Size(49, 22);
            this.homeB.Text = "主页";
            this.homeB.Click += new System.EventHandler(this.homeB_Click);
            // 
            // regB
            // 
            this.regB.Image = ((System.Drawing.Image)(resources.GetObject("regB.Image")));
            this.regB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.regB.Name = "regB";
            this.regB.Size = new System.Drawing.Size(49, 22);
            this.regB.Text = "注册";
            this.regB.Click += new System.EventHandler(this.regB_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // aboutB
            // 
            this.aboutB.Image = ((System.Drawing.Image)(resources.GetObject("aboutB.Image")));
            this.aboutB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.aboutB.Name = "aboutB";
            this.aboutB.Size = new System.Drawing.Size(49, 22);
            this.aboutB.Text = "关于";
            this.aboutB.Click += new System.EventHandler(this.aboutB_Click);
            // 
            // iecarpp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.vipBrowser);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "iecarpp";
            this.Text = "misanix(vip.dealer-portal.example)";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
