using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Pelteza.Certificates.Helper;

namespace Pelteza.TCrypt.Controls
{
	/// <summary>
	/// Tells that a signature is valid and who made it; given null, that the signer's
	/// certificate is in neither store.
	/// </summary>
	public class signatureForm : Form
	{
		private Label lbResult;
		private Label lbSigner;
		private Button btOK;

		/// <summary>
		/// lbResult always says the signature is valid; only the signer text depends on the
		/// certificate.
		/// </summary>
		public signatureForm(X509Certificate2 certificate)
		{
			InitializeComponent();
			if (certificate == null)
				lbSigner.Text = "The signer's certificate is not in your certificate stores.";
			else
				lbSigner.Text = string.Format("Owner: {0}\nE-mail: {1}\nSerial number: {2}\nIssuer: {3}\nValid from {4} to {5}",
					CertificateHelper.GetCertificateOwnerName(certificate), CertificateHelper.GetCertificateEmail(certificate),
					certificate.SerialNumber, CertificateHelper.GetCertificateIssuerName(certificate),
					certificate.NotBefore.ToShortDateString(), certificate.NotAfter.ToShortDateString());
		}

		private void InitializeComponent()
		{
			lbResult = new Label();
			lbSigner = new Label();
			btOK = new Button();
			SuspendLayout();
			// 
			// lbResult
			// 
			lbResult.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
			lbResult.Location = new System.Drawing.Point(12, 9);
			lbResult.Name = "lbResult";
			lbResult.Size = new System.Drawing.Size(380, 20);
			lbResult.Text = "The signature is valid.";
			// 
			// lbSigner
			// 
			lbSigner.Location = new System.Drawing.Point(12, 36);
			lbSigner.Name = "lbSigner";
			lbSigner.Size = new System.Drawing.Size(380, 100);
			// 
			// btOK
			// 
			btOK.DialogResult = DialogResult.OK;
			btOK.Location = new System.Drawing.Point(317, 145);
			btOK.Name = "btOK";
			btOK.Size = new System.Drawing.Size(75, 25);
			btOK.Text = "OK";
			btOK.Click += (sender, e) => Close();
			// 
			// signatureForm
			// 
			AcceptButton = btOK;
			CancelButton = btOK;
			ClientSize = new System.Drawing.Size(404, 182);
			Controls.Add(lbResult);
			Controls.Add(lbSigner);
			Controls.Add(btOK);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "signatureForm";
			Text = "Signature";
			ResumeLayout(false);
		}
	}
}
