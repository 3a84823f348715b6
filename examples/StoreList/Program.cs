using System;
using System.Windows.Forms;
using Pelteza.TCrypt.Controls;

// Shows CertificateStoreListControl in a window over the current user's stores.
static class Program
{
	[STAThread]
	static void Main()
	{
		Application.EnableVisualStyles();
		Form form = new Form { Text = "Certificate stores", Width = 560, Height = 360 };
		form.Controls.Add(new CertificateStoreListControl { Dock = DockStyle.Fill });
		Application.Run(form);
	}
}
