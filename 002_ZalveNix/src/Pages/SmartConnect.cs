/*
 * A settings page that shows a title, a description, a checkbox (checked by default) and a link.
 * On load it replaces the designer's text with resource strings. Clicking the link marks it
 * visited and opens an information web page.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZalveNix.Pages
{
    /// <summary>
    /// SmartConnect class, used to handle and manage the smart connect configuration in the configuration application.
    /// </summary>
    public partial class SmartConnect : UserControl
    {
        // Constructor
        public SmartConnect()
        {
            InitializeComponent();
        }

        private void ll_here_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link is marked visited before the page opens, so the colour changes even if the
            // launch fails.
            ll_here.LinkVisited = true;
            Process.Start(@"http://www.intel.com/content/www/us/en/architecture-and-technology/smart-connect-technology.html");
        }

        private void SmartConnect_Load(object sender, EventArgs e)
        {
            // Setting the text on Load overrides the designer text, so the resource strings are
            // what appears at runtime.
            label_Title.Text = Properties.Resources.SmartConnect;
            label_body.Text = Properties.Resources.SmartConnect_Body;
            checkBox_isct.Text = Properties.Resources.UseISCT;
            label_ForMore.Text = Properties.Resources.ForMore;
            ll_here.Text = Properties.Resources.Here;
        }
    }
}
