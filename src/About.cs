/*
 * Shows a small modal About window. A label sized to the primary screen's working area holds the
 * program's title text, and the single Ok menu item closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Export_Studio
{
    public class About : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label AboutText;
        private System.Windows.Forms.MainMenu mainMenu2;
        private System.Windows.Forms.MenuItem menuItem1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.AboutText = new System.Windows.Forms.Label();
            this.mainMenu2 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            
            // 
            // AboutText
            //
            this.AboutText.Location = Screen.PrimaryScreen.WorkingArea.Location;
            this.AboutText.Name = "AboutText";
            this.AboutText.Size = Screen.PrimaryScreen.WorkingArea.Size;
            this.AboutText.Text = "DaltaLia's \r\n Export-Studio \r\n\r\n\r\n Created Feb. 2010";
            this.AboutText.TextAlign = ContentAlignment.TopCenter;

            //
            // mainMenu2
            // 
            this.mainMenu2.MenuItems.Add(this.menuItem1);


            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Ok";
            this.menuItem1.Click += new System.EventHandler(this.About_Exit);

            // 
            // About
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(320, 186);
            this.Menu = this.mainMenu2;
            this.Name = "About";
            this.Text = "About - Export-Studio";
            this.Controls.Add(this.AboutText);
            this.ResumeLayout(false);
            
        }

        #endregion

        /// <summary>
        /// Handler for the Ok menu item; closing the window ends the ShowDialog call in Form1.
        /// </summary>
        private void About_Exit(object sender, EventArgs e)
        {
            Close();
        }
        public About()
        {
            InitializeComponent();
        }
    }
}
