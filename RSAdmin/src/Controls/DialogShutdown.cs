/*
 * A modal dialog that counts down once a second from Consts.SHUTDOWN_DEFAULT_TIMEOUT and updates
 * its label on each tick. When the count reaches zero it stops the timer, sets
 * UIContext.shutdownPC and returns OK, which ShowForm turns into closing the main window. The
 * timer starts only in OnShown and is disposed in OnFormClosed, so every way of closing the dialog
 * ends the countdown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RS.Admin.Code;

namespace RS.Admin.Controls
{
    /// <summary>
    /// Counts down Consts.SHUTDOWN_DEFAULT_TIMEOUT seconds before the computer is shut down after
    /// uploads; Cancel stops the countdown.
    /// </summary>
    public class DialogShutdown : Form
    {
        private Label lbMessage;
        private Button btnCancel;
        private Timer timer;
        /// <summary>
        /// The constructor writes the label from this value, so the full timeout is shown before
        /// the first tick.
        /// </summary>
        private int secondsLeft = Consts.SHUTDOWN_DEFAULT_TIMEOUT;

        public DialogShutdown()
        {
            this.InitializeComponent();
            this.UpdateCountdown();
        }

        /// <summary>
        /// Shows the countdown. When it runs out, UIContext.shutdownPC is set and the main window
        /// is closed, so Program.Main shuts the computer down after the message loop ends.
        /// </summary>
        public static void ShowForm()
        {
            DialogResult result;
            using (DialogShutdown dlg = new DialogShutdown())
            {
                result = dlg.ShowDialog();
            }
            // The Cancel button returns Cancel, so only a finished countdown closes the main
            // window.
            if (result == DialogResult.OK)
            {
                UIContext.mainUI.Close();
            }
        }

        private void UpdateCountdown()
        {
            this.lbMessage.Text = string.Format("Computer will be shut down in {0} {1}", this.secondsLeft, this.secondsLeft == 1 ? Resources.TEXT_SECOND : Resources.TEXT_SECONDS);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The count is decremented before the check. With a timeout of 3, the ticks show 2 and
            // then 1, and the third tick ends the dialog, about three seconds after it appears.
            this.secondsLeft--;
            if (this.secondsLeft > 0)
            {
                this.UpdateCountdown();
                return;
            }
            this.timer.Enabled = false;
            UIContext.shutdownPC = true;
            this.DialogResult = DialogResult.OK;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.timer.Enabled = true;
        }

        /// <summary>
        /// Cancel, Escape and the close box all end here, which stops the countdown.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            this.timer.Dispose();
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            this.lbMessage = new Label();
            this.btnCancel = new Button();
            this.timer = new Timer();
            this.SuspendLayout();
            // 
            // lbMessage
            // 
            this.lbMessage.Location = new Point(12, 16);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new Size(296, 20);
            this.lbMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(122, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // DialogShutdown
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 83);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogShutdown";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Shutdown";
            this.ResumeLayout(false);
        }
    }
}
