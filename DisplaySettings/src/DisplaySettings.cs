/*
 * Presents a dialog that reads and adjusts a connected display's brightness, contrast, colour
 * preset and RGB levels through native calls into a helper DLL. The constructor picks the 32- or
 * 64-bit wrapper, fixes the working folder and INI path, and may switch the Windows display
 * topology. On load it asks the DLL for a screen name; if there is one it fills the preset list
 * and reads current values into the sliders. Slider and combo handlers then send each change to
 * the display as a code/value pair. RGB slider values are also stored in config.ini, and the
 * sliders are refilled from that file rather than from the display.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace DisplaySettings
{
    public partial class DisplaySettings : Form
    {

        /// <summary>
        /// Set in the constructor from the pointer size of the running process, so a 32-bit build
        /// on a 64-bit system is false; every native call branches on it to pick the matching
        /// wrapper class.
        /// </summary>
        private static bool isX64 = false;//是否为64位操作系统
        /// <summary>
        /// Counted once in the constructor; the closing handler reuses this count even if monitors
        /// were attached or removed in between.
        /// </summary>
        private int screenNum = 0;
        /// <summary>
        /// Filled by reference from the display in GetCurrentBrightnessContrast and then used as
        /// the maxima of the two sliders.
        /// </summary>
        private static uint brightnessMax = 0, contrastMax = 0;//亮度对比度最大值
        /// <summary>
        /// Fixed slider maxima for the RGB bars; unlike brightness and contrast they are never read
        /// from the display.
        /// </summary>
        private static uint rMax = 100, gMax = 100, bMax = 100;//R G B的范围
        private bool openFlag = false;
        /// <summary>
        /// config.ini in the program folder, holding the USER_RGB section written by the RGB
        /// sliders and the default-settings button.
        /// </summary>
        private string iniPath;

        /// <summary>
        /// These flags are ORed together and passed to SetDisplayConfig with no path or mode
        /// arrays, which asks Windows to apply the named topology.
        /// </summary>
        const uint SDC_APPLY = 0x00000080;
        const uint SDC_TOPOLOGY_INTERNAL = 0x00000001;
        const uint SDC_TOPOLOGY_CLONE = 0x00000002;
        const uint SDC_TOPOLOGY_EXTEND = 0x00000004;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern long SetDisplayConfig(uint numPathArrayElements, IntPtr pathArray, uint numModeArrayElements, IntPtr modeArray, uint flags);

        /// <summary>
        /// Writes one key under an INI section, creating the file or section when needed.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Reads one INI key into the buffer, returning the default text when the key or file is
        /// absent.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public DisplaySettings()
        {
         
            InitializeComponent();

            this.StartPosition = FormStartPosition.CenterScreen;//窗口出现在中间

            isX64 = IntPtr.Size == 8;//判断程序运行在x86还x64
            string path = System.Windows.Forms.Application.StartupPath;
            // The native DLL's path is relative: resolve it against the program's own folder.
            Environment.CurrentDirectory = path;
            // Built after the working folder is changed, but as a full path, so it does not depend
            // on that folder.
            iniPath = path + "\\config.ini";
            screenNum = Screen.AllScreens.Count();

            // With exactly one screen the extend topology is applied at startup, and the closing
            // handler applies clone; the return value is ignored, so a failed switch goes
            // unnoticed.
            if (screenNum == 1) //如果只有一个屏幕的话，就是拓展模式
            {
                uint uicExtendFlag = SDC_APPLY | SDC_TOPOLOGY_EXTEND;
                long lngResult = SetDisplayConfig(0, IntPtr.Zero, 0, IntPtr.Zero, uicExtendFlag);
            }

        }

        private void DisplaySettings_Load(object sender, EventArgs e)
        {

            setFormWords();

            IntPtr stringIntPtr;
            string stringRead;

            if (isX64)
            {
                stringIntPtr = PeldaliaDxva2_X64.selectPeldaliaScreen();
                // Marshal.PtrToStringAnsi returns null for a zero pointer, which is how the check
                // below detects that no screen was found.
                stringRead = Marshal.PtrToStringAnsi(stringIntPtr);
            }
            else
            {
                stringIntPtr = PeldaliaDxva2_X86.selectPeldaliaScreen();
                stringRead = Marshal.PtrToStringAnsi(stringIntPtr);
            }

            if (stringRead == null)//如果未找到屏幕
            {
                // A fixed message becomes the only list entry, and every control is disabled so no
                // native call can be made from the UI.
                stringRead = "Not Found Taldetra Screen";//未出现的屏幕
                DisableControl();
                this.comboBoxScreen.Items.Add(stringRead);
                this.comboBoxScreen.SelectedIndex = 0;
            }
            else//找到屏幕
            {
                this.comboBoxScreen.Items.Add(stringRead);//暂时只取第一块屏幕
                this.comboBoxScreen.SelectedIndex = 0;
                // Must run before InitializeControl, which sets comboBoxColor.SelectedIndex to 0,
                // 1 or 2; without the items that assignment throws.
                AddColorMode();
                InitializeControl();
                openFlag = true;
            }

        }

        /// <summary>
        /// MyDisenable and MyEnable on the custom track bars are used in place of Enabled; value
        /// labels and the button use the standard property.
        /// </summary>
        private void DisableControl()
        {
            comboBoxScreen.Enabled = false;
            takBarBrightness.MyDisenable();
            labBrightnessValue.Enabled = false;
            takBarContrast.MyDisenable();
            labContrastValue.Enabled = false;
            comboBoxColor.Enabled = false;
            takBarR.MyDisenable();
            labRValue.Enabled = false;
            takBarG.MyDisenable();
            labGValue.Enabled = false;
            takBarB.MyDisenable();
            labBValue.Enabled = false;
            btnFactorySettings.Enabled = false;
        }

        /// <summary>
        /// Replaces the designer's captions with strings looked up by key from ResourceCulture.
        /// </summary>
        private void setFormWords()
        {
            this.Text = ResourceCulture.GetString("displaySetting");
            labelScreen.Text = ResourceCulture.GetString("currentDisplay");
            labBrightness.Text = ResourceCulture.GetString("brightness");
            labContrast.Text = ResourceCulture.GetString("contrastRatio");
            labelColor.Text = ResourceCulture.GetString("colorTemperature");
            btnFactorySettings.Text = ResourceCulture.GetString("defaultSetting");
        }

        /// <summary>
        /// Reads brightness and contrast first, then the current colour preset, and sets the preset
        /// list and RGB controls to match.
        /// </summary>
        private void InitializeControl()
        {
            uint colorCode = 0;
            uint curVal = 0;
            GetCurrentBrightnessContrast();

            if (isX64)
            {
                // The third argument receives the display's maximum for code 0x14, so colorCode
                // holds the current preset and curVal the maximum, which is not used.
                PeldaliaDxva2_X64.PeldaliaGetVCPFeatureAndVCPFeatureReply(0x14, ref colorCode, ref curVal);
            }
            else
            {
                PeldaliaDxva2_X86.PeldaliaGetVCPFeatureAndVCPFeatureReply(0x14, ref colorCode, ref curVal);
            }
            // Changing SelectedIndex raises comboBoxColor_SelectedIndexChanged, which writes the
            // same preset back to the display; a code other than 5, 8 or 11 matches no case and
            // leaves the list and RGB bars as they were.
            switch (colorCode)
            {
                case 5: //6500K
                    comboBoxColor.SelectedIndex = 0;
                    takBarR.MyDisenable();
                    takBarG.MyDisenable();
                    takBarB.MyDisenable();
                    labRValue.Enabled = false;
                    labGValue.Enabled = false;
                    labBValue.Enabled = false;
                    break;
                case 8: //9300K
                    comboBoxColor.SelectedIndex = 1;
                    takBarR.MyDisenable();
                    takBarG.MyDisenable();
                    takBarB.MyDisenable();
                    labRValue.Enabled = false;
                    labGValue.Enabled = false;
                    labBValue.Enabled = false;
                    break;
                case 11: //USER
                    comboBoxColor.SelectedIndex = 2;
                    takBarR.MyEnable();
                    takBarG.MyEnable();
                    takBarB.MyEnable();
                    labRValue.Enabled = true;
                    labGValue.Enabled = true;
                    labBValue.Enabled = true;
                    GetCurrentRGB();
                    break;
            }

        }

        /// <summary>
        /// The order here must match the index cases in comboBoxColor_SelectedIndexChanged and
        /// InitializeControl: 0 is 6500K, 1 is 9300K, 2 is USER.
        /// </summary>
        private void AddColorMode()
        {
            comboBoxColor.Items.Add("6500K");
            comboBoxColor.Items.Add("9300K");
            comboBoxColor.Items.Add("USER");
        }

        private void takBarBrightness_Scroll(object sender, EventArgs e)
        {
            // The slider range comes from the display's reported maximum, so the raw position is
            // sent with no scaling.
            uint newVal = (uint)takBarBrightness.Value;//每次滚动更改标签显值数值
            labBrightnessValue.Text = newVal.ToString();

            if (isX64)
            {
                PeldaliaDxva2_X64.PeldaliaSetVCPFeature(0x10, newVal);
            }
            else
            {
                PeldaliaDxva2_X86.PeldaliaSetVCPFeature(0x10, newVal);

            }
        }

        private void takBarContrast_Scroll(object sender, EventArgs e)
        {
            uint newVal = (uint)takBarContrast.Value;
            labContrastValue.Text = newVal.ToString();

            if (isX64)
            {
                PeldaliaDxva2_X64.PeldaliaSetVCPFeature(0x12, newVal);
            }
            else
            {
                PeldaliaDxva2_X86.PeldaliaSetVCPFeature(0x12, newVal);

            }
        }

        private void takBarR_Scroll(object sender, EventArgs e)
        {
            // The value is stored in config.ini before it is sent, so GetCurrentRGB can restore
            // the slider later; this file is the only source for the RGB positions shown.
            uint newVal = (uint)takBarR.Value;
            labRValue.Text = newVal.ToString();
            WritePrivateProfileString("USER_RGB", "R", newVal.ToString(), iniPath);
            setRGB(0x16, newVal);
        }

        private void takBarG_Scroll(object sender, EventArgs e)
        {
            uint newVal = (uint)takBarG.Value;
            labGValue.Text = newVal.ToString();
            WritePrivateProfileString("USER_RGB", "G", newVal.ToString(), iniPath);
            setRGB(0x18, newVal);
        }

        private void takBarB_Scroll(object sender, EventArgs e)
        {
            uint newVal = (uint)takBarB.Value;
            labBValue.Text = newVal.ToString();
            WritePrivateProfileString("USER_RGB", "B", newVal.ToString(), iniPath);
            setRGB(0x1a, newVal);
        }

        /// <summary>
        /// Sends one RGB channel code and value through the wrapper that matches the process
        /// bitness.
        /// </summary>
        private void setRGB(byte bCode, uint curVal)
        {
            if (isX64)
            {
                PeldaliaDxva2_X64.PeldaliaSetVCPFeature(bCode, curVal);
            }
            else
            {
                PeldaliaDxva2_X86.PeldaliaSetVCPFeature(bCode, curVal);

            } 
        }

        private void comboBoxScreen_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs both on user choice and when InitializeControl sets the index in code, so each
        /// change sends a preset code to the display.
        /// </summary>
        private void comboBoxColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBoxColor.SelectedIndex)
            {
                case 0:
                    set6500K();
                    break;
                case 1:
                    set9300K();
                    break;
                case 2:
                    setUser();
                    break;
            }
        }

        /// <summary>
        /// Selects preset code 0x05 on code 0x14, the same pair that InitializeControl reads back
        /// as 6500K, and locks the RGB sliders.
        /// </summary>
        private void set6500K()
        {
            uint valCode = 0x05;

            if (isX64)
            {
                PeldaliaDxva2_X64.PeldaliaSetVCPFeature(0x14, valCode);
            }
            else
            {
                PeldaliaDxva2_X86.PeldaliaSetVCPFeature(0x14, valCode);
            }

            takBarR.MyDisenable();
            takBarG.MyDisenable();
            takBarB.MyDisenable();
        }

        private void set9300K()
        {
            uint valCode = 0x08;
            if (isX64)
            {
                PeldaliaDxva2_X64.PeldaliaSetVCPFeature(0x14, valCode);
            }
            else
            {
                PeldaliaDxva2_X86.PeldaliaSetVCPFeature(0x14, valCode);
            }
            takBarR.MyDisenable();
            takBarG.MyDisenable();
            takBarB.MyDisenable();

        }

        /// <summary>
        /// Preset code 0x0B, read back by InitializeControl as USER, unlocks the RGB sliders and
        /// refills them from config.ini rather than from the display.
        /// </summary>
        private void setUser()
        {
            uint valCode = 0x0B;
            if (isX64)
            {
                PeldaliaDxva2_X64.PeldaliaSetVCPFeature(0x14, valCode);
            }
            else
            {
                PeldaliaDxva2_X86.PeldaliaSetVCPFeature(0x14, valCode);
            }
            takBarR.MyEnable();
            takBarG.MyEnable();
            takBarB.MyEnable();
            GetCurrentRGB();
        }

        /// <summary>
        /// Sends value 1 on code 0x04, waits, resets the stored RGB values to 50 and rereads
        /// everything from the display.
        /// </summary>
        private void btnFactorySettings_Click(object sender, EventArgs e)
        {
            if (isX64)
            {
                PeldaliaDxva2_X64.PeldaliaSetVCPFeature(0x04, 0x01);
            }
            else
            {
                PeldaliaDxva2_X86.PeldaliaSetVCPFeature(0x04, 0x01);
            }
            // Blocks the UI thread for one second before the display is queried again.
            System.Threading.Thread.Sleep(1000);

            WritePrivateProfileString("USER_RGB", "R", "50", iniPath);
            WritePrivateProfileString("USER_RGB", "G", "50", iniPath);
            WritePrivateProfileString("USER_RGB", "B", "50", iniPath);
            // If the preset index read back is the same as before, no change event fires and the
            // RGB sliders are not refilled here.
            InitializeControl();
        }

        /// <summary>
        /// Queries current and maximum values for codes 0x10 and 0x12, the same codes the
        /// brightness and contrast sliders send, with a 200 ms pause after each query, about 400 ms
        /// in all on the UI thread.
        /// </summary>
        private void GetCurrentBrightnessContrast()
        {
            uint brightCurrent = 0;
            uint contrastCurrent = 0;

            if (isX64)
            {
                PeldaliaDxva2_X64.PeldaliaGetVCPFeatureAndVCPFeatureReply(0x10, ref brightCurrent, ref brightnessMax);
                System.Threading.Thread.Sleep(200);
                PeldaliaDxva2_X64.PeldaliaGetVCPFeatureAndVCPFeatureReply(0x12, ref contrastCurrent, ref contrastMax);
                System.Threading.Thread.Sleep(200);
            }
            else
            {
                PeldaliaDxva2_X86.PeldaliaGetVCPFeatureAndVCPFeatureReply(0x10, ref brightCurrent, ref brightnessMax);
                System.Threading.Thread.Sleep(200);
                PeldaliaDxva2_X86.PeldaliaGetVCPFeatureAndVCPFeatureReply(0x12, ref contrastCurrent, ref contrastMax);
                System.Threading.Thread.Sleep(200);
            }

            // The uint values are cast to int; each maximum becomes the slider range, so the
            // slider and its label show the display's own units.
            takBarBrightness.MaxValue = (int)(brightnessMax);
            takBarBrightness.Value = (int)(brightCurrent);
            labBrightnessValue.Text = ((int)(brightCurrent)).ToString();

            takBarContrast.MaxValue = (int)(contrastMax);
            takBarContrast.Value = (int)(contrastCurrent);
            labContrastValue.Text = ((int)(contrastCurrent)).ToString();
        }

        /// <summary>
        /// Loads R, G and B from config.ini; a missing key returns the empty default, TryParse
        /// fails and the channel becomes 0, while a stored "50" becomes 50.
        /// </summary>
        private void GetCurrentRGB()
        {
            int r = 0, g = 0, b = 0;
            // The size 4 passed below allows at most three characters plus the terminator, enough
            // for "100".
            StringBuilder sb = new StringBuilder(4);
            GetPrivateProfileString("USER_RGB", "R", "", sb, 4, iniPath);
            int.TryParse(sb.ToString(), out r);
            GetPrivateProfileString("USER_RGB", "G", "", sb, 4, iniPath);
            int.TryParse(sb.ToString(), out g);
            GetPrivateProfileString("USER_RGB", "B", "", sb, 4, iniPath);
            int.TryParse(sb.ToString(), out b);

            takBarR.MaxValue = (int)(rMax);
            takBarR.Value = r;
            labRValue.Text = r.ToString();
            takBarG.MaxValue = (int)(gMax);
            takBarG.Value = g;
            labGValue.Text = g.ToString();
            takBarB.MaxValue = (int)(bMax);
            takBarB.Value = b;
            labBValue.Text = b.ToString();
        }

        /// <summary>
        /// Applies the clone topology when one screen was counted at startup, undoing the extend
        /// mode set in the constructor.
        /// </summary>
        private void DisplaySettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (screenNum == 1) //如果只有一个屏幕的话，就是克隆模式
            {
                uint uicExtendFlag = SDC_APPLY | SDC_TOPOLOGY_CLONE;
                long lngResult = SetDisplayConfig(0, IntPtr.Zero, 0, IntPtr.Zero, uicExtendFlag);
            }

        }

    }

    /// <summary>
    /// Both wrappers declare the same exports. Each loads its DLL through a path relative to the
    /// working directory, which the window sets to the program's folder: one level up from it.
    /// </summary>
    class PeldaliaDxva2_X64
    {
        public const string  DLLNAME_HUIONDXVA2 = "..\\x64\\PeldaliaDxva2.dll";

        /// <summary>
        /// selectPeldaliaScreen returns a pointer that DisplaySettings_Load reads as ANSI text; the
        /// other two calls read or write one value for a single-byte code.
        /// </summary>
        [DllImport(DLLNAME_HUIONDXVA2, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)] public static extern IntPtr selectPeldaliaScreen();
        [DllImport(DLLNAME_HUIONDXVA2, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)] public static extern bool PeldaliaGetVCPFeatureAndVCPFeatureReply(Byte bVCPCode, ref UInt32 dwCurrentValue, ref UInt32 dwMaximumValue);
        [DllImport(DLLNAME_HUIONDXVA2, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)] public static extern bool PeldaliaSetVCPFeature(Byte bVCPCode, UInt32 dwNewValue);
    }

    class PeldaliaDxva2_X86
    {
        /// <summary>
        /// Same exports as the 64-bit wrapper, loaded from the x86 folder and chosen when the
        /// process runs with 4-byte pointers.
        /// </summary>
        public const string DLLNAME_HUIONDXVA2 = "..\\x86\\PeldaliaDxva2.dll";

        [DllImport(DLLNAME_HUIONDXVA2, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)] public static extern IntPtr selectPeldaliaScreen();
        [DllImport(DLLNAME_HUIONDXVA2, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)] public static extern bool PeldaliaGetVCPFeatureAndVCPFeatureReply(Byte bVCPCode, ref UInt32 dwCurrentValue, ref UInt32 dwMaximumValue);
        [DllImport(DLLNAME_HUIONDXVA2, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)] public static extern bool PeldaliaSetVCPFeature(Byte bVCPCode, UInt32 dwNewValue);
    }
}
