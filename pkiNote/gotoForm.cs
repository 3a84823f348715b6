/*
 * Tool window that takes a line number from 1 upward and sends it through TextMessages on Go To or
 * Enter, without closing; Cancel or Escape closes it.
 */
using System.Windows.Forms;
using Pelteza.TCrypt.Controls;

namespace pkiNote
{
    /// <summary>
    /// Edit > Go to: sends the line number to the editor.
    /// </summary>
    public class gotoForm : Form
    {
        private Label lbLine;
        private NumericUpDown numLine;
        private Button btGoto;
        private Button btCancel;

        public gotoForm()
        {
            InitializeComponent();
        }

        private void btGoto_Click(object sender, System.EventArgs e)
        {
            TextMessages.SendTextGotoMessage((int)numLine.Value);
        }

        private void InitializeComponent()
        {
            lbLine = new Label();
            numLine = new NumericUpDown();
            btGoto = new Button();
            btCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)numLine).BeginInit();
            SuspendLayout();
            // 
            // lbLine
            // 
            lbLine.Location = new System.Drawing.Point(12, 15);
            lbLine.Name = "lbLine";
            lbLine.Size = new System.Drawing.Size(90, 20);
            lbLine.Text = "Line number:";
            // 
            // numLine
            // 
            numLine.Location = new System.Drawing.Point(108, 12);
            numLine.Maximum = int.MaxValue;
            numLine.Minimum = 1;
            numLine.Name = "numLine";
            numLine.Size = new System.Drawing.Size(100, 22);
            // 
            // btGoto
            // 
            btGoto.Location = new System.Drawing.Point(52, 48);
            btGoto.Name = "btGoto";
            btGoto.Size = new System.Drawing.Size(75, 25);
            btGoto.Text = "Go To";
            btGoto.Click += new System.EventHandler(btGoto_Click);
            // 
            // btCancel
            // 
            btCancel.Location = new System.Drawing.Point(133, 48);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(75, 25);
            btCancel.Text = "Cancel";
            btCancel.Click += (sender, e) => Close();
            // 
            // gotoForm
            // 
            AcceptButton = btGoto;
            CancelButton = btCancel;
            ClientSize = new System.Drawing.Size(220, 85);
            Controls.AddRange(new Control[] { lbLine, numLine, btGoto, btCancel });
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "gotoForm";
            ShowInTaskbar = false;
            Text = "Go To Line";
            TopMost = true;
            ((System.ComponentModel.ISupportInitialize)numLine).EndInit();
            ResumeLayout(false);
        }
    }
}
