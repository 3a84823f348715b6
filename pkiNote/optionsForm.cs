/*
 * Dialog whose public controls hold the output settings: also encrypting for one's own
 * certificate, optional line breaking at 10 to 100 characters (64 by default), and Base64 or
 * hexadecimal output, ending through the OK or Cancel DialogResult.
 */
using System.Windows.Forms;

namespace pkiNote
{
    /// <summary>
    /// Tools > Options: how protected text is written out. mainForm reads the controls on OK.
    /// </summary>
    public class optionsForm : Form
    {
        public CheckBox chkAddMyToFriends;
        public CheckBox chkLineBreak;
        public NumericUpDown numLineSize;
        public ComboBox cbOutputType;
        private Label lbOutputType;
        private Button btOK;
        private Button btCancel;

        public optionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The width box is usable only while line breaking is on; it starts disabled to match the
        /// unchecked box.
        /// </summary>
        private void chkLineBreak_CheckedChanged(object sender, System.EventArgs e)
        {
            numLineSize.Enabled = chkLineBreak.Checked;
        }

        private void InitializeComponent()
        {
            chkAddMyToFriends = new CheckBox();
            chkLineBreak = new CheckBox();
            numLineSize = new NumericUpDown();
            cbOutputType = new ComboBox();
            lbOutputType = new Label();
            btOK = new Button();
            btCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)numLineSize).BeginInit();
            SuspendLayout();
            // 
            // chkAddMyToFriends
            // 
            chkAddMyToFriends.Location = new System.Drawing.Point(12, 12);
            chkAddMyToFriends.Name = "chkAddMyToFriends";
            chkAddMyToFriends.Size = new System.Drawing.Size(300, 24);
            chkAddMyToFriends.Text = "Encrypt for my certificate too";
            // 
            // chkLineBreak
            // 
            chkLineBreak.Location = new System.Drawing.Point(12, 42);
            chkLineBreak.Name = "chkLineBreak";
            chkLineBreak.Size = new System.Drawing.Size(200, 24);
            chkLineBreak.Text = "Break lines after (characters)";
            chkLineBreak.CheckedChanged += new System.EventHandler(chkLineBreak_CheckedChanged);
            // 
            // numLineSize
            // 
            numLineSize.Enabled = false;
            numLineSize.Location = new System.Drawing.Point(222, 43);
            numLineSize.Maximum = 100;
            numLineSize.Minimum = 10;
            numLineSize.Name = "numLineSize";
            numLineSize.Size = new System.Drawing.Size(90, 22);
            numLineSize.Value = 64;
            // 
            // lbOutputType
            // 
            lbOutputType.Location = new System.Drawing.Point(12, 78);
            lbOutputType.Name = "lbOutputType";
            lbOutputType.Size = new System.Drawing.Size(120, 20);
            lbOutputType.Text = "Output type";
            // 
            // cbOutputType
            // 
            cbOutputType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOutputType.Items.AddRange(new object[] { "Base64", "Hexadecimal" });
            cbOutputType.Location = new System.Drawing.Point(138, 75);
            cbOutputType.Name = "cbOutputType";
            cbOutputType.SelectedIndex = 0;
            cbOutputType.Size = new System.Drawing.Size(174, 24);
            // 
            // btOK
            // 
            btOK.DialogResult = DialogResult.OK;
            btOK.Location = new System.Drawing.Point(156, 115);
            btOK.Name = "btOK";
            btOK.Size = new System.Drawing.Size(75, 25);
            btOK.Text = "OK";
            // 
            // btCancel
            // 
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Location = new System.Drawing.Point(237, 115);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(75, 25);
            btCancel.Text = "Cancel";
            // 
            // optionsForm
            // 
            AcceptButton = btOK;
            CancelButton = btCancel;
            ClientSize = new System.Drawing.Size(324, 152);
            Controls.AddRange(new Control[] { chkAddMyToFriends, chkLineBreak, numLineSize, lbOutputType, cbOutputType, btOK, btCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "optionsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Options";
            ((System.ComponentModel.ISupportInitialize)numLineSize).EndInit();
            ResumeLayout(false);
        }
    }
}
