using System.Net;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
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

		private static void Clear(IPTextBox box, int octet)
		{
			Octet(box, octet).Text = string.Empty;
		}

		/// <summary>
		/// Presses a key in one of the four byte boxes (1 to 4) through the control's own handler,
		/// types it when the handler lets it through, and returns whether it was let through.
		/// </summary>
		private static bool Press(IPTextBox box, int octet, char key)
		{
			string[] names = { "First", "Second", "Third", "Fourth" };
			TextBox text = Octet(box, octet);
			KeyPressEventArgs e = new KeyPressEventArgs(key);
			typeof(IPTextBox).GetMethod("txt" + names[octet - 1] + "Byte_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { text, e });
			if (!e.Handled && char.IsDigit(key))
			{
				text.Text += key;
			}
			return !e.Handled;
		}

		[Test()]
		public void TypedAddressIsTheValue()
		{
			using (IPTextBox box = new IPTextBox())
			{
				IPAddress changed = null;
				box.ValueChanged += address => changed = address;
				string[] octets = { "192", "168", "1", "20" };
				for (int i = 0; i < 4; i++)
				{
					Clear(box, i + 1);
					foreach (char c in octets[i])
					{
						Assert.IsTrue(Press(box, i + 1, c));
					}
				}
				Assert.AreEqual(IPAddress.Parse("192.168.1.20"), box.Value);
				Assert.AreEqual(IPAddress.Parse("192.168.1.20"), changed);
			}
		}

		[Test()]
		public void KeysThatMakeNoByteAreRefused()
		{
			using (IPTextBox box = new IPTextBox())
			{
				box.Value = IPAddress.Parse("25.0.0.0");
				// 256 is past a byte; 255 is not.
				Assert.IsFalse(Press(box, 1, '6'));
				Assert.IsTrue(Press(box, 1, '5'));
				Assert.IsFalse(Press(box, 2, 'a'));
				// '.' moves to the next byte and is never typed; the last byte has no next one.
				Assert.IsFalse(Press(box, 3, '.'));
				Assert.IsFalse(Press(box, 4, '.'));
				Assert.AreEqual(IPAddress.Parse("255.0.0.0"), box.Value);
			}
		}
	}
}
