using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Pelteza.Certificates.Helper;
using Pelteza.Helper;
using Xunit;

// One thread for all tests: the windows they share answer Invoke on the thread that made them.
[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace Pelteza.Tests
{
	/// <summary>
	/// Test certificates, the mail outbox and answers for the modal dialogs the code opens.
	/// </summary>
	internal static class TestHelpers
	{
		public static readonly string Dir = Path.Combine(Path.GetTempPath(), "pelteza-tests-" + Guid.NewGuid().ToString("N"));
		public static readonly string Outbox = Path.Combine(Dir, "outbox");
		public const string PfxPassword = "secret";

		/// <summary>
		/// Errors shown through UserMessage since the last Clear.
		/// </summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>
		/// Title and icon of each message box that Answer met.
		/// </summary>
		public static readonly List<string> Boxes = new List<string>();

		static TestHelpers()
		{
			Directory.CreateDirectory(Outbox);
			Environment.SetEnvironmentVariable("MAPI_OUTBOX", Outbox);
			TcryptMessages.LogMessage += (type, message) => { if (type == Log.LOGMSG.ERROR) Errors.Add(message); };
		}

		/// <summary>
		/// Makes a new self-signed certificate with openssl; returns the paths of its .pfx
		/// (password "secret") and .cer files. zeroKey: a key that Mono's store loses; subject:
		/// in openssl's form, in place of name and e-mail.
		/// </summary>
		public static (string Pfx, string Cer) MakeCertificate(string name, string email, bool zeroKey = false, string subject = null)
		{
			string file;
			do
			{
				file = Path.Combine(Dir, Guid.NewGuid().ToString("N"));
				Run("req -x509 -newkey rsa:2048 -nodes -keyout " + file + ".key -out " + file + ".crt -days 365 -subj \"" + (subject ?? "/CN=" + name + "/emailAddress=" + email + "/O=Org/C=US") + "\"");
				Run("pkcs12 -export -inkey " + file + ".key -in " + file + ".crt -out " + file + ".pfx -passout pass:" + PfxPassword + " -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
				Run("x509 -in " + file + ".crt -outform der -out " + file + ".cer");
			}
			// Mono reads a key with a private part that starts with a zero byte back from its
			// store without the private key (its BoringSSL-backed certificates refuse it), so such
			// keys are made only when asked for.
			while (zeroKey != StartsWithZero(((RSA)new X509Certificate2(file + ".pfx", PfxPassword, X509KeyStorageFlags.Exportable).PrivateKey).ExportParameters(true)));
			return (file + ".pfx", file + ".cer");
		}

		/// <summary>
		/// A new certificate with its private key, saved in the personal store.
		/// </summary>
		public static X509Certificate2 MakePersonal(string name, string email, bool zeroKey = false)
		{
			X509Certificate2 certificate = new X509Certificate2(MakeCertificate(name, email, zeroKey).Pfx, PfxPassword, X509KeyStorageFlags.Exportable);
			StoreHelper.StoreSaveCertificateInPersonal(certificate);
			return certificate;
		}

		private static bool StartsWithZero(RSAParameters key)
		{
			foreach (byte[] value in new[] { key.D, key.P, key.Q, key.DP, key.DQ, key.InverseQ })
				if (value[0] == 0 || value.Length < (value == key.D ? key.Modulus.Length : key.Modulus.Length / 2))
					return true;
			return false;
		}

		private static void Run(string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true };
			using (Process process = Process.Start(info))
			{
				process.StandardError.ReadToEnd();
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
			}
		}

		/// <summary>
		/// Runs action while a timer answers the dialogs it opens: each password dialog gets the
		/// next entry in both fields and OK (null: Cancel), each file dialog the next file name
		/// (null: Cancel);
		/// the form named accept its OK; message boxes get the button named button, or are closed.
		/// </summary>
		public static T Answer<T>(Func<T> action, string[] entries = null, string[] files = null, string accept = null, string button = null)
		{
			Queue<string> queue = new Queue<string>(entries ?? new string[0]);
			Queue<string> names = new Queue<string>(files ?? new string[0]);
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				List<Form> forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
				// A message box is closed first; the dialog under it is answered on a later tick.
				List<Form> boxes = forms.Where(f => f.GetType().Name == "MessageBoxForm").ToList();
				foreach (Form box in boxes)
				{
					Boxes.Add(box.Text + " " + box.GetType().GetField("alert_type", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
					Button named = All(box).OfType<Button>().FirstOrDefault(b => b.Text == button);
					if (named != null)
						named.PerformClick();
					else
						box.Close();
				}
				if (boxes.Count > 0)
					return;
				// The form named accept is accepted.
				foreach (Form form in forms.Where(f => f.Name == accept))
					form.BeginInvoke(new Action(((Button)form.AcceptButton).PerformClick));
				// A file dialog gets the next name (several: quoted) in its file name box.
				foreach (Form form in forms.Where(f => f.GetType().Name == "DialogForm" && names.Count > 0))
				{
					List<Control> controls = All(form).ToList();
					string name = names.Dequeue();
					if (name != null)
						controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = name;
					Button open = controls.OfType<Button>().First(b => name == null ? b.Text == "Cancel" : b.Text == "Open" || b.Text == "Save");
					form.BeginInvoke(new Action(open.PerformClick));
				}
				foreach (passwordForm form in forms.OfType<passwordForm>())
				{
					if (queue.Count == 0)
						return;
					string entry = queue.Dequeue();
					if (entry == null)
					{
						form.DialogResult = DialogResult.Cancel;
						continue;
					}
					foreach (string field in new[] { "tbPassword", "tbConfirm" })
						foreach (Control control in form.Controls.Find(field, true))
							control.Text = entry;
					Button ok = (Button)form.Controls.Find("btOK", true)[0];
					// Posted, so that a message box the click opens does not block this timer.
					form.BeginInvoke(new Action(ok.PerformClick));
				}
			};
			timer.Start();
			try
			{
				return action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
		}

		public static void Answer(Action action, string[] entries = null, string[] files = null, string accept = null, string button = null)
		{
			Answer<object>(() => { action(); return null; }, entries, files, accept, button);
		}

		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				yield return control;
				foreach (Control child in All(control))
					yield return child;
			}
		}

		/// <summary>
		/// The messages in the outbox, newest last; the outbox is emptied.
		/// </summary>
		public static string[] TakeMail()
		{
			string[] files = Directory.GetFiles(Outbox).OrderBy(File.GetLastWriteTimeUtc).ThenBy(f => f).ToArray();
			string[] mails = files.Select(File.ReadAllText).ToArray();
			foreach (string file in files)
				File.Delete(file);
			return mails;
		}
	}
}
