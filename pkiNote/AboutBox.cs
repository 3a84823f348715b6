using System.Reflection;
using System.Windows.Forms;

namespace pkiNote
{
    /// <summary>
    /// Help > About: product, version and copyright from the program's assembly attributes.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            // This is the assembly that holds AboutBox, so moving the class into a library would
            // show that library's attributes.
            Assembly assembly = Assembly.GetExecutingAssembly();
            string product = ((AssemblyProductAttribute)assembly.GetCustomAttribute(typeof(AssemblyProductAttribute))).Product;
            Label text = new Label
            {
                Location = new System.Drawing.Point(12, 12),
                Size = new System.Drawing.Size(300, 60),
                Text = product + "\nVersion " + assembly.GetName().Version + "\n" +
                    ((AssemblyCopyrightAttribute)assembly.GetCustomAttribute(typeof(AssemblyCopyrightAttribute))).Copyright
            };
            Button ok = new Button { DialogResult = DialogResult.OK, Location = new System.Drawing.Point(237, 80), Text = "OK" };
            Controls.AddRange(new Control[] { text, ok });
            // Enter and Esc both close through the OK button.
            AcceptButton = CancelButton = ok;
            ClientSize = new System.Drawing.Size(324, 117);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            // Centers over the owner only when the box is shown with an owner.
            StartPosition = FormStartPosition.CenterParent;
            Text = "About " + product;
        }
    }
}
