using System.Globalization;
using NUnit.Framework;
using PELMEDEX.Windows.Forms.SpellCheck;
using PELMEDEX.Windows.Forms.SpellCheck.Dictionary;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	/// <summary>
	/// Spell checking as a program runs it here: the Wintertree engine's licence key is refused, so
	/// it does not initialize, and the check ends without an engine.
	/// </summary>
	[TestFixture()]
	public class SpellCheckTest
	{
		private static readonly CultureInfo English = new CultureInfo("en-US");

		[Test()]
		public void RefusedLicenceKeyEndsTheCheckWithoutAnEngine()
		{
			string installDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
			var engine = new WintertreeSpellChecker(new WintertreeThreadMarshal(), English, installDirectory);
			Assert.IsFalse(engine.Initialize());
			Assert.IsFalse(engine.IsInitialized);

			bool checkedAWord = false;
			var check = new SpellCheck(engine, "The telescpe watched the bright Moon");
			check.SpellCheckResults += (sender, e) => checkedAWord = true;
			Assert.IsFalse(check.StartChecking());
			Assert.IsFalse(check.StartChecking());
			Assert.IsFalse(checkedAWord);

			Assert.IsInstanceOf<NullSpellcheckEngine>(SpellcheckEngineFactory.Create(installDirectory, English));
		}
	}
}
