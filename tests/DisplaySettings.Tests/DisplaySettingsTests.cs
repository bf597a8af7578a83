using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DisplaySettings;
using Xunit;
using SettingsForm = DisplaySettings.DisplaySettings;

namespace DisplaySettings.Tests
{
    /// <summary>
    /// Drives the window as Program runs it, against the display stand-ins in stubs/display
    /// (the helper DLL's VCP table, SetDisplayConfig's report in DISPLAY_STUB_LOG, config.ini).
    /// </summary>
    public class DisplaySettingsTests
    {
        static readonly string Log = Path.Combine(Path.GetTempPath(), "DisplaySettings.Tests.log");
        static readonly string Ini = Path.Combine(Application.StartupPath, "config.ini");

        static DisplaySettingsTests()
        {
            Environment.SetEnvironmentVariable("DISPLAY_STUB_LOG", Log);
        }

        static SettingsForm Open()
        {
            File.Delete(Log);
            var f = new SettingsForm();
            f.Show();
            Application.DoEvents();
            return f;
        }

        static T Get<T>(SettingsForm f, string name)
        {
            return (T)typeof(SettingsForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        /// <summary>Presses and releases the left button at a fraction of the bar's width.</summary>
        static void Click(MyTrackBar bar, double at)
        {
            var e = new MouseEventArgs(MouseButtons.Left, 1, (int)(at * bar.Width), 8, 0);
            foreach (var m in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(MyTrackBar).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { e });
        }

        static uint Vcp(byte code)
        {
            uint cur = 0, max = 0;
            Assert.True(PeldaliaDxva2_X64.PeldaliaGetVCPFeatureAndVCPFeatureReply(code, ref cur, ref max));
            return cur;
        }

        static void SetVcp(byte code, uint value)
        {
            Assert.True(PeldaliaDxva2_X64.PeldaliaSetVCPFeature(code, value));
        }

        [Theory]
        [InlineData("", "Brightness")]
        [InlineData("zh-CN", "亮度")]
        public void Open_ReadsTheDisplayAndAsksForExtend(string culture, string brightnessText)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            SetVcp(0x10, 37);
            SetVcp(0x12, 64);
            using (var f = Open())
            {
                Assert.Equal("Taldetra Screen", Get<ComboBox>(f, "comboBoxScreen").Text);
                Assert.Equal(37, Get<MyTrackBar>(f, "takBarBrightness").Value);
                Assert.Equal("64", Get<Label>(f, "labContrastValue").Text);
                Assert.Equal(brightnessText, Get<Label>(f, "labBrightness").Text);
                Assert.Contains("topology extend", File.ReadAllText(Log));
            }
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        [Theory]
        [InlineData("takBarBrightness", "labBrightnessValue", 0x10, null)]
        [InlineData("takBarContrast", "labContrastValue", 0x12, null)]
        [InlineData("takBarR", "labRValue", 0x16, "R")]
        [InlineData("takBarG", "labGValue", 0x18, "G")]
        [InlineData("takBarB", "labBValue", 0x1A, "B")]
        public void Bar_SetsItsVcpCode(string bar, string label, byte code, string iniKey)
        {
            SetVcp(code, 100);
            using (var f = Open())
            {
                Get<ComboBox>(f, "comboBoxColor").SelectedIndex = 2;
                Click(Get<MyTrackBar>(f, bar), 0.3);
                int v = Get<MyTrackBar>(f, bar).Value;
                Assert.InRange(v, 20, 40);
                Assert.Equal((uint)v, Vcp(code));
                Assert.Equal(v.ToString(), Get<Label>(f, label).Text);
                if (iniKey != null)
                    Assert.Contains(iniKey + "=" + v, File.ReadAllLines(Ini));
            }
        }

        [Theory]
        [InlineData(0, 5, false)]
        [InlineData(1, 8, false)]
        [InlineData(2, 11, true)]
        public void ColourPick_SetsPresetCode(int index, uint code, bool rgb)
        {
            SetVcp(0x14, 1);
            File.WriteAllText(Ini, "[USER_RGB]\r\nR=42\r\n");
            using (var f = Open())
            {
                Get<ComboBox>(f, "comboBoxColor").SelectedIndex = index;
                Assert.Equal(code, Vcp(0x14));
                var r = Get<MyTrackBar>(f, "takBarR");
                Assert.Equal(rgb, r.Enabled);
                Assert.Equal(rgb ? 42 : 0, r.Value);
                Assert.Equal(0, Get<MyTrackBar>(f, "takBarG").Value);
            }
        }

        [Theory]
        [InlineData(5, 0, false)]
        [InlineData(8, 1, false)]
        [InlineData(11, 2, true)]
        [InlineData(1, -1, true)]
        public void Open_ShowsTheDisplaysPreset(uint code, int index, bool rgb)
        {
            SetVcp(0x14, code);
            using (var f = Open())
            {
                Assert.Equal(index, Get<ComboBox>(f, "comboBoxColor").SelectedIndex);
                Assert.Equal(rgb, Get<Label>(f, "labBValue").Enabled);
            }
        }

        [Fact]
        public void DefaultSettings_RestoresFactoryValuesAndGains()
        {
            SetVcp(0x04, 1);
            uint factory = Vcp(0x10);
            SetVcp(0x10, factory / 2);
            File.WriteAllText(Ini, "[USER_RGB]\r\nR=7\r\nG=8\r\nB=9\r\n");
            using (var f = Open())
            {
                Get<Button>(f, "btnFactorySettings").PerformClick();
                Assert.Equal(factory, Vcp(0x10));
                Assert.Equal((int)factory, Get<MyTrackBar>(f, "takBarBrightness").Value);
                Assert.Equal(new[] { "[USER_RGB]", "R=50", "G=50", "B=50" }, File.ReadAllLines(Ini));
            }
        }

        [Fact]
        public void NoDisplay_DisablesEveryControl()
        {
            Environment.SetEnvironmentVariable("PELDALIA_NO_DISPLAY", "1");
            try
            {
                using (var f = Open())
                {
                    var screen = Get<ComboBox>(f, "comboBoxScreen");
                    Assert.Equal("Not Found Taldetra Screen", screen.Text);
                    Assert.False(screen.Enabled || Get<ComboBox>(f, "comboBoxColor").Enabled || Get<Button>(f, "btnFactorySettings").Enabled);
                    foreach (var bar in new[] { "takBarBrightness", "takBarContrast", "takBarR", "takBarG", "takBarB" })
                        Assert.False(Get<MyTrackBar>(f, bar).Enabled);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PELDALIA_NO_DISPLAY", null);
            }
        }

        [Fact]
        public void Close_AsksForClone()
        {
            var f = Open();
            f.Close();
            Assert.Contains("topology clone", File.ReadAllText(Log));
        }
    }
}
