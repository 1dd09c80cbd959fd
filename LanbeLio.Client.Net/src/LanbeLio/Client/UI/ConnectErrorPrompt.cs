using System;
using System.Windows.Forms;
using LanbeLio.Client.Net;

namespace LanbeLio.Client.UI
{
    /// <summary>
    /// Tells the user that the server could not be reached and lets them retry or cancel; Retry
    /// sets the args' Retry count.
    /// </summary>
    public class ConnectErrorPrompt : Form
    {
        private readonly ProxyConnectionFailedArgs _args;

        public ConnectErrorPrompt(ProxyConnectionFailedArgs args)
        {
            _args = args;
            Text = "Connection";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(360, 110);
            MinimizeBox = false;
            MaximizeBox = false;

            var message = new Label
            {
                Text = "The connection to the server (" + args.Scheme + ") failed. Check the network connection and try again.",
                Left = 12, Top = 12, Width = 336, Height = 48
            };
            // Both buttons close the dialog through their DialogResult; the Click handlers record
            // the choice in the args and UserCanceled.
            var retry = new Button { Text = "Retry", Left = 192, Top = 72, Width = 75, DialogResult = DialogResult.Retry };
            var cancel = new Button { Text = "Cancel", Left = 273, Top = 72, Width = 75, DialogResult = DialogResult.Cancel };
            retry.Click += OnRetry;
            cancel.Click += OnCancel;
            Controls.Add(message);
            Controls.Add(retry);
            Controls.Add(cancel);
            // Enter retries and Escape cancels. Closing by the title bar leaves both Retry and
            // UserCanceled unchanged.
            AcceptButton = retry;
            CancelButton = cancel;
        }

        public bool UserCanceled { get; private set; }

        private void OnRetry(object sender, EventArgs e)
        {
            // The args object belongs to the caller, so each Retry click increments the count it
            // sees.
            _args.Retry++;
        }

        private void OnCancel(object sender, EventArgs e)
        {
            UserCanceled = true;
        }
    }
}
