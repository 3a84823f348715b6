/*
 * Tool window that turns its fields into find and replace messages through TextMessages and stays
 * open after each one. Find Next answers Enter, and Cancel or Escape closes the window.
 */
using System.Windows.Forms;
using Pelteza.TCrypt.Controls;

namespace pkiNote
{
    /// <summary>
    /// Edit > Replace: Find Next, Replace and Replace All go to the editor as messages.
    /// </summary>
    public class replaceForm : Form
    {
        private Label lbFind;
        private TextBox tbFind;
        private Label lbReplace;
        private TextBox tbReplace;
        private CheckBox chkMatchCase;
        private Button btFindNext;
        private Button btReplace;
        private Button btReplaceAll;
        private Button btCancel;

        public replaceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An empty search text sends nothing.
        /// </summary>
        private void btFindNext_Click(object sender, System.EventArgs e)
        {
            if (tbFind.Text.Length > 0)
                TextMessages.SendTextFindMessage(tbFind.Text, chkMatchCase.Checked);
        }

        /// <summary>
        /// Replace and Replace All both run here; the sender sets the replace-all flag, so Replace
        /// passes false and Replace All passes true.
        /// </summary>
        private void btReplace_Click(object sender, System.EventArgs e)
        {
            if (tbFind.Text.Length > 0)
                TextMessages.SendTextReplaceMessage(tbFind.Text, tbReplace.Text, sender == btReplaceAll, chkMatchCase.Checked);
        }

        private void InitializeComponent()
        {
            lbFind = new Label();
            tbFind = new TextBox();
            lbReplace = new Label();
            tbReplace = new TextBox();
            chkMatchCase = new CheckBox();
            btFindNext = new Button();
            btReplace = new Button();
            btReplaceAll = new Button();
            btCancel = new Button();
            SuspendLayout();
            // 
            // lbFind
            // 
            lbFind.Location = new System.Drawing.Point(12, 15);
            lbFind.Name = "lbFind";
            lbFind.Size = new System.Drawing.Size(90, 20);
            lbFind.Text = "Find what:";
            // 
            // tbFind
            // 
            tbFind.Location = new System.Drawing.Point(108, 12);
            tbFind.Name = "tbFind";
            tbFind.Size = new System.Drawing.Size(210, 22);
            // 
            // lbReplace
            // 
            lbReplace.Location = new System.Drawing.Point(12, 45);
            lbReplace.Name = "lbReplace";
            lbReplace.Size = new System.Drawing.Size(90, 20);
            lbReplace.Text = "Replace with:";
            // 
            // tbReplace
            // 
            tbReplace.Location = new System.Drawing.Point(108, 42);
            tbReplace.Name = "tbReplace";
            tbReplace.Size = new System.Drawing.Size(210, 22);
            // 
            // chkMatchCase
            // 
            chkMatchCase.Location = new System.Drawing.Point(12, 80);
            chkMatchCase.Name = "chkMatchCase";
            chkMatchCase.Size = new System.Drawing.Size(150, 24);
            chkMatchCase.Text = "Match case";
            // 
            // btFindNext
            // 
            btFindNext.Location = new System.Drawing.Point(330, 10);
            btFindNext.Name = "btFindNext";
            btFindNext.Size = new System.Drawing.Size(90, 25);
            btFindNext.Text = "Find Next";
            btFindNext.Click += new System.EventHandler(btFindNext_Click);
            // 
            // btReplace
            // 
            btReplace.Location = new System.Drawing.Point(330, 41);
            btReplace.Name = "btReplace";
            btReplace.Size = new System.Drawing.Size(90, 25);
            btReplace.Text = "Replace";
            btReplace.Click += new System.EventHandler(btReplace_Click);
            // 
            // btReplaceAll
            // 
            btReplaceAll.Location = new System.Drawing.Point(330, 72);
            btReplaceAll.Name = "btReplaceAll";
            btReplaceAll.Size = new System.Drawing.Size(90, 25);
            btReplaceAll.Text = "Replace All";
            btReplaceAll.Click += new System.EventHandler(btReplace_Click);
            // 
            // btCancel
            // 
            btCancel.Location = new System.Drawing.Point(330, 103);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(90, 25);
            btCancel.Text = "Cancel";
            btCancel.Click += (sender, e) => Close();
            // 
            // replaceForm
            // 
            AcceptButton = btFindNext;
            CancelButton = btCancel;
            ClientSize = new System.Drawing.Size(432, 140);
            Controls.AddRange(new Control[] { lbFind, tbFind, lbReplace, tbReplace, chkMatchCase, btFindNext, btReplace, btReplaceAll, btCancel });
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "replaceForm";
            ShowInTaskbar = false;
            Text = "Replace";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
