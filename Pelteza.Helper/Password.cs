/*
 * Shows modal password or PIN dialogs and returns a shared static SecureString when the user
 * confirms, or null otherwise. The password prompts, plain or with a confirmation field, return
 * Psw, and the two PIN prompts return Pin. The overloads differ only in which title, name,
 * confirmation text and length limits they pass to the dialog constructor. Each using declaration
 * disposes its dialog when the method returns.
 */
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms ;

namespace Pelteza.Helper
{
	public class Password
	{
/// <summary>
/// Psw is one instance shared by every password prompt, so a caller that clears or disposes the
/// returned value changes what all later prompts return.
/// </summary>
public static SecureString Psw = new SecureString();
/// <summary>
/// Pin plays the same shared role for the two PIN prompts.
/// </summary>
public static SecureString Pin = new SecureString();


public static SecureString  GetPassword(string title, string name , short minLen, short maxLen)
{
	using passwordForm dialog = new passwordForm(title,name, minLen ,  maxLen);
	// ShowDialog blocks until the form closes, and only DialogResult.OK returns the field; any
	// other result, such as Cancel, gives null.
	if (dialog.ShowDialog() == DialogResult.OK)
		return(Psw);
	return(null);
}

public static  SecureString GetPasswordConfirm(string title, string name , string confirm , short minLen, short maxLen)
{
	using pswconfirmForm dialog = new pswconfirmForm(title, name , confirm , minLen , maxLen);
	if (dialog.ShowDialog() == DialogResult.OK)
		return(Psw);
	return(null);
}
public static SecureString  GetPassword(string title, string name)
{
	using passwordForm dialog = new passwordForm(title,name);
	if (dialog.ShowDialog() == DialogResult.OK)
		return(Psw);
	return(null);
}

public static SecureString  GetPasswordConfirm(string title, string name , string confirm )
{
	using pswconfirmForm dialog = new pswconfirmForm(title, name , confirm );
	if (dialog.ShowDialog() == DialogResult.OK)
		return(Psw);
	return(null);
}

public static SecureString  GetPassword(short minLen, short maxLen)
{
	using passwordForm dialog = new passwordForm(minLen ,  maxLen);
	if (dialog.ShowDialog() == DialogResult.OK)
		return(Psw);
	return(null);
}

public static SecureString  GetPasswordConfirm(short minLen, short maxLen)
{
	using pswconfirmForm dialog = new pswconfirmForm( minLen ,  maxLen);
	if (dialog.ShowDialog() == DialogResult.OK)
		return(Psw);
	return(null);
}
public static SecureString  GetPassword()
{
	using passwordForm dialog = new passwordForm();
	if (dialog.ShowDialog() == DialogResult.OK)
		return(Psw);
	return(null);
}

public static SecureString  GetPasswordConfirm()
{
	using pswconfirmForm dialog = new pswconfirmForm();
	if (dialog.ShowDialog() == DialogResult.OK)
		return(Psw);
	return(null);
}

public static SecureString  GetIKeySoPIN()
{
	using sopinikeyForm dialog = new sopinikeyForm();
	if (dialog.ShowDialog() == DialogResult.OK)
		return(Pin);
	return(null);
}

public static SecureString  GetIKeyUserPIN()
{
	using userpinikeyForm dialog = new userpinikeyForm();
	if (dialog.ShowDialog() == DialogResult.OK)
		return(Pin);
	return(null);
}

	}
}
