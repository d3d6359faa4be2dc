/*
 * Fixes the small rules that the jobs rely on: Util's file-name normalizing and cutting, its
 * number and size parsing and formatting, GradientProgressBar's clamping, GradientPanel's handling
 * of a zero-height area, and the size of ThemedCheckBox's native paint struct.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using RS.Admin.Code;
using SELDANOR.Admin.Controls;
using Xunit;

namespace RSAdmin.Tests
{
    /// <summary>
    /// Rules the jobs rest on: Util's file names, sizes and numbers, the progress bar's bounds,
    /// and the control library's sizes.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void FileNamesAreNormalizedAndCut()
        {
            bool cut;
            // The directory part is dropped, and spaces and brackets become underscores. cut
            // reports whether the name had to be shortened.
            Assert.Equal("my_song__1_.mp3", Util.NormalizeFilename("/home/me/my song (1).mp3", out cut));
            Assert.False(cut);
            // A 154-character name is cut to Consts.DEFAULT_MAX_FILENAME_LENGTH, and the end of
            // the name with its extension is kept.
            string longName = Util.NormalizeFilename(new string('a', 150) + ".zip", out cut);
            Assert.True(cut);
            Assert.Equal(Consts.DEFAULT_MAX_FILENAME_LENGTH, longName.Length);
            Assert.EndsWith("a.zip", longName);
        }

        [Fact]
        public void SizesAndNumbersAreReadAndWritten()
        {
            // StrToInt drops spaces and returns 0 for text that is not a number.
            Assert.Equal(1234, Util.StrToInt(" 1 234 "));
            Assert.Equal(0, Util.StrToInt("-"));
            // Sizes change unit in steps of 1024, so 1536 bytes is 1.50 KB.
            Assert.Equal("512 Bytes", Util.StringFormatByteSize(512));
            Assert.Equal("1.50 KB", Util.StringFormatByteSize(1536));
            Assert.Equal("2.00 MB", Util.StringFormatByteSize(2 * 1024 * 1024));
            Assert.Equal(Consts.NA, Util.DateTimeToString(System.DateTime.MinValue));
        }

        [Fact]
        public void ProgressBarKeepsValueWithinMaximum()
        {
            GradientProgressBar bar = new GradientProgressBar();
            // Value is clamped to Maximum, and lowering Maximum pulls Value down with it. A
            // negative Maximum becomes 0, and Step is then held at 0.
            bar.Maximum = 100;
            bar.Value = 150;
            Assert.Equal(100, bar.Value);
            bar.Maximum = 40;
            Assert.Equal(40, bar.Value);
            bar.Maximum = -5;
            Assert.Equal(0, bar.Maximum);
            bar.Step = 10;
            Assert.Equal(0, bar.Step);
        }

        [Fact]
        public void GradientPanelTakesAnEmptyClientAreaAndCheckBoxMatchesTheNativePaintStruct()
        {
            // Switching the fill mode while the client area has zero height must not throw. The
            // native PAINTSTRUCT is 72 bytes in a 64-bit process because of the pointer-sized
            // handle and padding, and 64 bytes in a 32-bit process.
            GradientPanel panel = new GradientPanel();
            panel.BackgroundMode = FillMode.CombinedColors;
            panel.Size = new Size(120, 0);
            panel.BackgroundMode = FillMode.ThemeGradient;
            panel.Size = new Size(120, 40);
            Assert.Equal(IntPtr.Size == 8 ? 72 : 64, Marshal.SizeOf(typeof(ThemedCheckBox.PAINTSTRUCT)));
        }
    }
}
