/*
 * Shows a borderless, topmost splash window sized to its image, with a title and a subtitle drawn
 * over it. It disposes itself when a timer fires after ShowSplash starts it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.App
{
    /// <summary>
    /// Borderless picture with a title, shown while the application starts.
    /// </summary>
    public class SplashScreen : Form
    {
        private readonly Timer timer = new Timer();

        public SplashScreen(Bitmap image, string title, string subtitle)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackgroundImage = image;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = image.Size;
            Text = title;

            var titleLabel = new Label { Text = title, AutoSize = true, BackColor = Color.Transparent, Font = new Font(Font.FontFamily, 16f, FontStyle.Bold), Location = new Point(12, 12) };
            var subtitleLabel = new Label { Text = subtitle, AutoSize = true, BackColor = Color.Transparent, Location = new Point(14, 44) };
            Controls.Add(titleLabel);
            Controls.Add(subtitleLabel);
            // This WinForms timer ticks on the UI thread, so Dispose closes the form there.
            // Disposing the form also disposes the timer, which stops any further ticks.
            timer.Tick += (s, e) => Dispose();
        }

        /// <summary>
        /// Shows the splash without blocking; it closes after the given time or when closed earlier.
        /// </summary>
        public void ShowSplash(int seconds)
        {
            // Seconds become milliseconds, so 3 gives 3000. Refresh paints the window at once
            // instead of waiting for a paint message.
            timer.Interval = seconds * 1000;
            timer.Start();
            Show();
            Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
