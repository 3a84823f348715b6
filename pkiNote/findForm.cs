using System.Windows.Forms;
using Pelteza.TCrypt.Controls;

namespace pkiNote
{
    /// <summary>
    /// Edit > Find: each Find Next sends the text and the case option to the editor.
    /// </summary>
    public class findForm : Form
    {
        public string findString = "";
        public bool matchCase;
        private Label lbFind;
        private TextBox tbFind;
        private CheckBox chkMatchCase;
        private Button btFindNext;
        private Button btCancel;

        public findForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The dialog stays open after each search, so Find Next can be pressed again.
        /// </summary>
        private void btFindNext_Click(object sender, System.EventArgs e)
        {
            findString = tbFind.Text;
            matchCase = chkMatchCase.Checked;
            // An empty search text sends nothing, but the fields above are still updated.
            if (findString.Length > 0)
                TextMessages.SendTextFindMessage(findString, matchCase);
        }

        private void InitializeComponent()
        {
            lbFind = new Label();
            tbFind = new TextBox();
            chkMatchCase = new CheckBox();
            btFindNext = new Button();
            btCancel = new Button();
            SuspendLayout();
            // 
            // lbFind
            // 
            lbFind.Location = new System.Drawing.Point(12, 15);
            lbFind.Name = "lbFind";
            lbFind.Size = new System.Drawing.Size(80, 20);
            lbFind.Text = "Find what:";
            // 
            // tbFind
            // 
            tbFind.Location = new System.Drawing.Point(98, 12);
            tbFind.Name = "tbFind";
            tbFind.Size = new System.Drawing.Size(220, 22);
            // 
            // chkMatchCase
            // 
            chkMatchCase.Location = new System.Drawing.Point(12, 48);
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
            // btCancel
            // 
            btCancel.Location = new System.Drawing.Point(330, 41);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(90, 25);
            btCancel.Text = "Cancel";
            btCancel.Click += (sender, e) => Close();
            // 
            // findForm
            // 
            AcceptButton = btFindNext;
            CancelButton = btCancel;
            ClientSize = new System.Drawing.Size(432, 82);
            Controls.AddRange(new Control[] { lbFind, tbFind, chkMatchCase, btFindNext, btCancel });
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "findForm";
            ShowInTaskbar = false;
            Text = "Find";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
