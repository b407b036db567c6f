/*
 * Exercises PlayControl's buttons, its mute and its speed levels. Click finds a child control by
 * name at any depth and invokes Control.OnClick by reflection, so the control's Click event fires
 * as on a user click. The tests record the raised events and count the VolumeChanged and
 * SpeedChanged events.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms.Audio;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class PlayControlTest
	{
		/// <summary>
		/// Clicks a control as the user would, through its protected OnClick.
		/// </summary>
		private static void Click(PlayControl player, string name)
		{
			// Find with true searches nested controls too; if no control has the name, the [0]
			// throws.
			Control control = player.Controls.Find(name, true)[0];
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		[Test()]
		public void ButtonsRaiseTheirEventsUnlessDisabled()
		{
			using (PlayControl player = new PlayControl())
			{
				List<string> raised = new List<string>();
				player.Play += delegate { raised.Add("Play"); };
				player.Stop += delegate { raised.Add("Stop"); };
				player.Rewind += delegate { raised.Add("Rewind"); };
				player.FastForward += delegate { raised.Add("FastForward"); };
				player.CloseConnectionsClicked += delegate { raised.Add("Close"); };

				Click(player, "playPause");
				Click(player, "stop");
				Click(player, "rewind");
				Click(player, "fastForward");
				// The flags are combined, so both buttons are disabled in one call; their next
				// clicks must raise nothing, so no second Stop or Rewind is recorded.
				player.SetButtonEnabled(PlaybackButton.Stop | PlaybackButton.Rewind, false);
				Click(player, "stop");
				Click(player, "rewind");
				// The link is made visible before it is clicked; the test expects its click to
				// raise CloseConnectionsClicked.
				player.CloseConnectionLinkVisible = true;
				Click(player, "lnkCloseAll");

				CollectionAssert.AreEqual(new[] { "Play", "Stop", "Rewind", "FastForward", "Close" }, raised);
			}
		}

		[Test()]
		public void MuteSilencesAndRestoresTheVolume()
		{
			using (PlayControl player = new PlayControl())
			{
				int changes = 0, heard = -1;
				player.VolumeChanged += delegate { changes++; heard = player.Volume; };

				player.Volume = 40;
				Click(player, "mute");
				Assert.IsTrue(player.Mute);
				Assert.AreEqual(0, player.Volume);
				player.Mute = false;
				Assert.AreEqual(40, player.Volume);
				// The three changes are setting 40, muting to 0 and unmuting back to 40.
				Assert.AreEqual(3, changes);

				player.Mute = true;
				player.Volume = 70;
				// Setting a volume while muted clears the mute.
				Assert.IsFalse(player.Mute);
				Assert.AreEqual(70, player.Volume);
				// Listeners hear the new volume, not the muted one.
				Assert.AreEqual(70, heard);
			}
		}

		[Test()]
		public void SpeedStepsThroughItsLevels()
		{
			using (PlayControl player = new PlayControl())
			{
				int changes = 0;
				player.SpeedChanged += delegate { changes++; };

				player.SpeedUp();
				player.SpeedUp();
				player.SpeedUp();
				// Three SpeedUp calls from the starting speed reach Fastest with only two changes,
				// so the last call, made at the top, raises nothing.
				Assert.AreEqual(SpeedLevel.Fastest, player.Speed);
				Assert.AreEqual(2, changes);

				player.Speed = SpeedLevel.Normal;
				player.SlowDown();
				player.SlowDown();
				// Two SlowDown steps from Normal end at Half.
				Assert.AreEqual(SpeedLevel.Half, player.Speed);

				player.Speed = SpeedLevel.Normal;
				player.SpeedUpAdvanced();
				// SpeedUpAdvanced goes from Normal to Advanced_1_1 and from Advanced_1_4 on to
				// Faster; SlowDownAdvanced from Faster returns to Advanced_1_4.
				Assert.AreEqual(SpeedLevel.Advanced_1_1, player.Speed);
				player.Speed = SpeedLevel.Advanced_1_4;
				player.SpeedUpAdvanced();
				Assert.AreEqual(SpeedLevel.Faster, player.Speed);
				player.SlowDownAdvanced();
				Assert.AreEqual(SpeedLevel.Advanced_1_4, player.Speed);
			}
		}
	}
}
