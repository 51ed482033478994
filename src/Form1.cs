/*
 * Main window for choosing what to export: the type (Contacts or SMS), the output format, a
 * quantity and the output folder. The Export menu item checks the inputs and passes them to
 * Export, which runs the whole export and quits the application when it completes. The Menu item
 * opens the About window or exits. Choosing SMS narrows the format list to .txt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Export_Studio
{
    public class Form1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem ExportButton;
        private System.Windows.Forms.MenuItem AboutMenu;
        private System.Windows.Forms.Label TypeLabel;
        private System.Windows.Forms.ComboBox TypeComboBox;
        private System.Windows.Forms.Label OutputLabel;
        private System.Windows.Forms.ComboBox OutputComboBox;
        private System.Windows.Forms.Label OutputFileLabel;
        /// <summary>
        /// Output folder, passed to Export unchanged, so it needs its trailing backslash.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Holds at most four characters; the default 0 asks for every item.
        /// </summary>
        private System.Windows.Forms.TextBox txtQuant;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;

        public Form1()
        {
            InitializeComponent();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            using (About about = new About())
            {
                about.ShowDialog();
            }
            this.DialogResult = DialogResult.None;
        }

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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.ExportButton = new System.Windows.Forms.MenuItem();
            this.AboutMenu = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.TypeLabel = new System.Windows.Forms.Label();
            this.TypeComboBox = new System.Windows.Forms.ComboBox();
            this.OutputLabel = new System.Windows.Forms.Label();
            this.OutputComboBox = new System.Windows.Forms.ComboBox();
            this.OutputFileLabel = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.txtQuant = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.ExportButton);
            this.mainMenu1.MenuItems.Add(this.AboutMenu);

            //
            // ExportButton
            //
            this.ExportButton.Text = "Export";
            this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);

            //
            // AboutMenu
            //
            this.AboutMenu.MenuItems.Add(this.menuItem1);
            this.AboutMenu.MenuItems.Add(this.menuItem2);
            this.AboutMenu.Text = "Menu";

            // menuItem1
            this.menuItem1.Text = "About";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // menuItem2
            this.menuItem2.Text = "Exit";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // TypeLabel
            // 
            this.TypeLabel.Location = new System.Drawing.Point(10, 10);
            this.TypeLabel.Name = "TypeLabel";
            this.TypeLabel.Size = new System.Drawing.Size(147, 24);
            this.TypeLabel.Text = "Export Object Type";
            // 
            // TypeComboBox
            // 
            this.TypeComboBox.Items.Add("Contacts");
            this.TypeComboBox.Items.Add("SMS");
            this.TypeComboBox.Location = new System.Drawing.Point(10, 36);
            this.TypeComboBox.Name = "TypeComboBox";
            this.TypeComboBox.Size = new System.Drawing.Size(147, 27);
            this.TypeComboBox.TabIndex = 1;
            this.TypeComboBox.SelectedIndexChanged += new System.EventHandler(this.TypeComboBox_SelectedIndexChanged);
            // 
            // OutputLabel
            // 
            this.OutputLabel.Location = new System.Drawing.Point(10, 75);
            this.OutputLabel.Name = "OutputLabel";
            this.OutputLabel.Size = new System.Drawing.Size(147, 24);
            this.OutputLabel.Text = "Output Type";
            // 
            // OutputComboBox
            // 
            this.OutputComboBox.Items.Add(".csv");
            this.OutputComboBox.Items.Add(".txt");
            this.OutputComboBox.Items.Add(".vcf");
            this.OutputComboBox.Location = new System.Drawing.Point(10, 102);
            this.OutputComboBox.Name = "OutputComboBox";
            this.OutputComboBox.Size = new System.Drawing.Size(147, 27);
            this.OutputComboBox.TabIndex = 3;
            // 
            // OutputFileLabel
            // 
            this.OutputFileLabel.Location = new System.Drawing.Point(10, 132);
            this.OutputFileLabel.Name = "OutputFileLabel";
            this.OutputFileLabel.Size = new System.Drawing.Size(147, 24);
            this.OutputFileLabel.Text = "Output Folder";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(10, 159);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(276, 30);
            this.textBox1.TabIndex = 4;
            this.textBox1.Text = "\\Export-Studio\\Exports\\";
            // 
            // txtQuant
            // 
            this.txtQuant.Location = new System.Drawing.Point(188, 36);
            this.txtQuant.MaxLength = 4;
            this.txtQuant.Name = "txtQuant";
            this.txtQuant.Size = new System.Drawing.Size(98, 30);
            this.txtQuant.TabIndex = 2;
            this.txtQuant.Text = "0";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(188, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 23);
            this.label1.Text = "Quantity:";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(310, 186);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.OutputFileLabel);
            this.Controls.Add(this.OutputComboBox);
            this.Controls.Add(this.OutputLabel);
            this.Controls.Add(this.TypeComboBox);
            this.Controls.Add(this.TypeLabel);
            this.Controls.Add(this.txtQuant);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "Export-Studio";
            this.ResumeLayout(false);
            
        }

        #endregion

        private void TypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TypeComboBox.SelectedItem.ToString().Equals("SMS"))
            {
                // Removing index 0 drops ".csv" and shifts the list to ".txt", ".vcf", so index 1
                // is then ".vcf" and only ".txt" remains.
                OutputComboBox.Items.RemoveAt(0);
                OutputComboBox.Items.RemoveAt(1);
            }
            else
            {
                // Putting ".csv" back at the front and ".vcf" at the end restores the original
                // order. The IndexOf test keeps the entries from being added twice.
                if (OutputComboBox.Items.IndexOf(".csv") == -1)
                {
                    OutputComboBox.Items.Insert(0, ".csv");
                    OutputComboBox.Items.Add(".vcf");
                }
            }
        }

        private void ExportButton_Click(object sender, EventArgs e)
        {
            // Both combo boxes need a selection and the quantity must parse as an integer, or the
            // user is told so. A quantity of 0 exports every item.
            int quant;
            if (TypeComboBox.SelectedItem == null || OutputComboBox.SelectedItem == null || !int.TryParse(txtQuant.Text, out quant))
            {
                MessageBox.Show("Choose a type and an output type, and enter a number as the quantity.");
                return;
            }
            new Export(TypeComboBox.SelectedItem.ToString(), textBox1.Text, OutputComboBox.SelectedItem.ToString(), quant);
        }

    }
}
