using System.Net;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Interop.Windows;
using PELMEDEX.Windows.Forms;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class IPTextBoxTest
	{
		private static TextBox Octet(IPTextBox box, int octet)
		{
			string[] names = { "First", "Second", "Third", "Fourth" };
			return (TextBox)typeof(IPTextBox).GetField("txt" + names[octet - 1] + "Byte", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
		}

		/// <summary>
		/// Puts the caret where a click leaves it in one of the four byte boxes (1 to 4) of a
		/// shown box, and types the keys as the message loop hands them on: each one a WM_CHAR
		/// to the byte box that has the focus when it comes.
		/// </summary>
		private static void Type(IPTextBox box, int octet, int caret, string keys)
		{
			Octet(box, octet).Focus();
			Octet(box, octet).Select(caret, 0);
			foreach (char key in keys)
			{
				Control focused = box.ActiveControl;
				object[] message = { Message.Create(focused.Handle, (int)WINDOWS_MESSAGE.WM_CHAR, (System.IntPtr)key, System.IntPtr.Zero) };
				typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(focused, message);
			}
		}

		[Test()]
		public void TypedAddressIsTheValue()
		{
			using (Form form = new Form())
			{
				IPTextBox box = new IPTextBox();
				form.Controls.Add(box);
				form.Show();
				IPAddress changed = null;
				box.ValueChanged += address => changed = address;

				// Typed after a click in front of the first byte's 0.
				Type(box, 1, 0, "192.168.1.20");
				Assert.AreEqual(IPAddress.Parse("192.168.1.20"), box.Value);
				Assert.AreEqual(IPAddress.Parse("192.168.1.20"), changed);
				// A 0 in front of a byte is no octal sign.
				Type(box, 4, 0, "0");
				Assert.AreEqual(IPAddress.Parse("192.168.1.20"), box.Value);
			}
		}

		[Test()]
		public void KeysThatMakeNoByteAreRefused()
		{
			using (Form form = new Form())
			{
				IPTextBox box = new IPTextBox();
				form.Controls.Add(box);
				form.Show();
				box.Value = IPAddress.Parse("25.0.0.0");
				// 256 is past a byte; 255 is not.
				Type(box, 1, 2, "6");
				Assert.AreEqual("25", Octet(box, 1).Text);
				Type(box, 1, 2, "5");
				// Letters are refused; '.' moves to the next byte and is never typed, and the last
				// byte has no next one.
				Type(box, 2, 1, "a.");
				Type(box, 4, 1, ".");
				Assert.AreEqual(IPAddress.Parse("255.0.0.0"), box.Value);
				// A full byte takes no fourth digit, and a digit typed in front is checked where it goes.
				box.Value = IPAddress.Parse("192.12.0.0");
				Type(box, 1, 3, "1");
				Type(box, 2, 0, "9");
				Assert.AreEqual(IPAddress.Parse("192.12.0.0"), box.Value);
			}
		}
	}
}
