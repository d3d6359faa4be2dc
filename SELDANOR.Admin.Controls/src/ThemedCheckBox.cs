/*
 * Changes how a system-styled check box is painted. For FlatStyle.System it lets the native
 * control draw into an offscreen bitmap, turns every pixel matching BackColor transparent, and
 * copies the result onto the control, so what lies behind shows through where the background would
 * be. The bitmap is sized on layout and reused across paints, and other flat styles get the
 * default message handling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SELDANOR.Admin.Controls
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class ThemedCheckBox : System.Windows.Forms.CheckBox
    {
        private Bitmap backBufferImage;
        /// <summary>
        /// Sequential layout mirrors the native paint structure that BeginPaint fills and EndPaint
        /// reads back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PAINTSTRUCT
        {
            public IntPtr hdc;
            public bool fErase;
            public Rectangle rcPaint;
            public bool fRestore;
            public bool fIncUpdate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] rgbReserved;
        }
        [DllImport("user32", CharSet = CharSet.Auto)]
        static extern IntPtr BeginPaint(IntPtr hwnd, ref PAINTSTRUCT lpPaint);
        [DllImport("user32", CharSet = CharSet.Auto)]
        static extern bool EndPaint(IntPtr hwnd, ref PAINTSTRUCT lpPaint);

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Only bounds changes alter the size, so the buffer is recreated just then to match
            // Width and Height.
            if (levent.AffectedProperty == "Bounds")
            {
                if (backBufferImage != null)
                {
                    backBufferImage.Dispose();
                }
                backBufferImage = new Bitmap(this.Width, this.Height);
            }
        }
        protected override void WndProc(ref Message m)
        {
            if (this.FlatStyle != FlatStyle.System)
            {
                base.WndProc(ref m);
                return;
            }
            switch (m.Msg)
            {
                case 15 /*Win32.WM_PAINT*/:
                    if (backBufferImage == null)
                    {
                        backBufferImage = new Bitmap(this.Width, this.Height);
                    }
                    Graphics bufferGraphics = Graphics.FromImage(backBufferImage);
                    IntPtr bufferHDC = bufferGraphics.GetHdc();

                    //let the Base draw onto the BackBuffer
                    Message bufferMessage = Message.Create(this.Handle, 15 /*Win32.WM_PAINT*/, bufferHDC, IntPtr.Zero); 
                    // The native control treats a non-zero wParam on WM_PAINT as the device
                    // context to draw on, so this renders into the bitmap instead of the screen.
                    base.WndProc(ref bufferMessage);
                    bufferGraphics.ReleaseHdc(bufferHDC);
                    bufferGraphics.Dispose();

                    //get the HDC of the control itself
                    PAINTSTRUCT ps = new PAINTSTRUCT();
                    // A zero wParam is a normal paint request, which needs BeginPaint to get the
                    // window DC and validate the update region; otherwise the sender has supplied
                    // a DC to draw on.
                    IntPtr hdc = m.WParam == IntPtr.Zero ? BeginPaint(this.Handle, ref ps) : m.WParam;
                    Graphics g = Graphics.FromHdc(hdc);

                    //transfer the BackBuffer
                    backBufferImage.MakeTransparent(this.BackColor);
                    g.DrawImage(backBufferImage, 0, 0);

                    g.Dispose();
                    // EndPaint pairs only with the BeginPaint call above, so a caller-supplied DC
                    // is left to its owner.
                    if (m.WParam == IntPtr.Zero) { EndPaint(this.Handle, ref ps); }
                    break;
                case 20 /*Win32.WM_ERASEBKGND*/:
                    // Erasing is swallowed, so the background is never filled with BackColor first
                    // and the buffer transfer in WM_PAINT is the only drawing.
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
