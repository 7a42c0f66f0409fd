using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Tests.Play;
using Dir = Blade.Direction;

namespace Tests
{
	public class JobTests
	{
		[Fact]
		public void SplashLoadsGamePlayAfterThreeSeconds()
		{
			// The GamePlay switch is due at three seconds, so it is checked at 2.9 s (absent) and
			// again at 3.1 s (present).
			Load("Splash", 2.9f);
			Assert.DoesNotContain("scene: GamePlay", log);
			Player.Wait(0.2f);
			Assert.Contains("scene: GamePlay", log);
			Player.Wait(0.1f);
			Assert.Equal("home", Page());
			Assert.Contains("log: Leaderboard Authenticate failed", log);
		}

		[Fact]
		public void PagesSlideAndGoBack()
		{
			Load();
			log.Clear();
			Click("play");
			Assert.Equal("mode", Page());
			// The three screen entries must appear in exactly this order, with no other log lines
			// between them.
			Assert.Equal(new[] { "log: Screen Loading", "log: Screen Unloaded", "log: Screen Loaded" }, log);
			Load();
			Click("shop");
			// Escape acts like a back button, and 1.2 s leaves time for the page slide to finish.
			Player.Key(KeyCode.Escape);
			Player.Wait(1.2f);
			Assert.Equal("home", Page());
			Assert.Contains("sound: ClickSound", log);
			Click("shop");
			Click("get coins");
			Click("back");
			Assert.Equal("shop", Page());
			Click("back");
			Click("iap");
			Click("back");
			Assert.Equal("home", Page());
		}

		[Fact]
		public void ArcadeCutFinishesLevelAndGrowsBoardBack()
		{
			Load();
			GameBoard board = Start("arcade");
			// The full board's area is 28.56, compared to one decimal place. A cut at y = 0.5 with
			// the ball at y = -2 keeps the lower part, which has an area of 16.9.
			Assert.Equal(28.56f, Area(board), 1);
			Hold(new Vector3(0, -2));
			Drag(Aim(Dir.Left, Dir.Right), new Vector3(0, 0.5f));
			Player.Wait(0.4f);
			Assert.Equal(16.9f, Area(board), 1);
			Assert.Equal(0.81f, Find<ProgressController>().GetComponent<Image>().fillAmount, 2);
			Assert.False(Find<ParticleSystem>("dots").isStopped);
			// A second cut below the ball finishes the level. After 1.8 s the board is back to
			// full size, the score is 1 with no perfects, and the ball is moving again.
			Drag(Aim(Dir.Left, Dir.Right), new Vector3(0, -1));
			Player.Wait(1.8f);
			Assert.Equal(28.56f, Area(board), 1);
			Assert.Equal(1, Helpers.currentScore);
			Assert.Equal(0, Helpers.currentPerfects);
			Assert.True(Find<BallController>().GetComponent<Rigidbody2D>().velocity.magnitude > 3.5f);
			Assert.Equal(0, Find<ProgressController>().GetComponent<Image>().fillAmount);
		}

		[Fact]
		public void BallMeetingBladeCostsLivesThenEndsRound()
		{
			Load();
			Start("arcade");
			// Each pass drops the first slicer on a ball held at the origin, and each hit costs
			// one life. After three passes the ball is gone.
			for (int i = 0; i < 3; i++)
			{
				Hold(Vector3.zero);
				Drag(All<Slicer>()[0], Vector3.zero);
				Player.Wait(0.1f);
			}
			Assert.Equal(0, Helpers.currentLives);
			Assert.Contains("log: Collision with: ball", log);
			Assert.Empty(All<BallController>());
			Player.Wait(2f);
			Assert.Equal("game end", Page());
			Assert.Equal("game over.", Find<Text>("message").text);
		}

		[Fact]
		public void AnyOneKeepsThreeSlicersThatNeverRotate()
		{
			Load();
			Start("any1");
			Assert.Equal(3, All<Slicer>().Length);
			Assert.Null(Find<SpriteRenderer>("rotation guide"));
			Hold(new Vector3(0, -2));
			Drag(Aim(Dir.Left, Dir.Right, 1), new Vector3(0, 1.5f));
			Player.Wait(1f);
			// Counts slicers with no Blade parent, so all three must still be free one second
			// after the cut.
			Assert.Equal(3, All<Slicer>().Count(s => s.GetComponentInParent<Blade>() == null));
			Assert.Equal(22.3f, Area(Find<GameBoard>()), 1);
		}

		[Fact]
		public void OrganicAddsABallEachLevelAndBlastsCutOffBalls()
		{
			Load();
			GameBoard board = Start("organic");
			Hold(new Vector3(0, -2));
			Drag(Aim(Dir.Left, Dir.Right), new Vector3(0, -1f));
			Player.Wait(2f);
			Assert.Equal(2, All<BallController>().Length);
			// Balls sit at x = -2 and x = 2, and a vertical cut at x = 1 cuts off the right-hand
			// one, which is then blasted.
			Hold(new Vector3(-2, 0), new Vector3(2, 0));
			Drag(Aim(Dir.Top, Dir.Bottom), new Vector3(1, 0));
			Player.Wait(0.6f);
			Assert.Single(All<BallController>());
			Assert.Equal(2, Helpers.currentPerfects);
			Assert.Contains(All<ParticleSystem>(), p => p.name == "blast effect(Clone)" && !p.isStopped);
		}

		[Fact]
		public void PerfectEndsOnACutUnderHalf()
		{
			Load();
			Start("perfect");
			Assert.Equal(1, Helpers.currentLives);
			Assert.True(Find<SpriteRenderer>("rotation guide") != null);
			Hold(new Vector3(0, -2));
			Drag(Aim(Dir.Left, Dir.Right), new Vector3(0, 1.5f));
			Player.Wait(2.5f);
			Assert.Equal("game end", Page());
			Assert.Equal("尺寸不合格.", Find<Text>("message").text);
		}

		[Fact]
		public void TripletRefillsThreeBalls()
		{
			Load();
			Start("triplet");
			Assert.Equal(3, All<BallController>().Length);
			// Two balls are held at the lower left and one at the upper right, so the horizontal
			// cut at y = 0.5 separates the upper ball.
			Hold(new Vector3(-2, -2), new Vector3(-2, -1.5f), new Vector3(2, 2));
			Drag(Aim(Dir.Left, Dir.Right), new Vector3(0, 0.5f));
			Player.Wait(0.6f);
			Assert.Equal(2, All<BallController>().Length);
			Assert.Equal(1, Helpers.currentPerfects);
			// The third vertical cut keeps both left-hand balls together. The level then finishes
			// and refills to three.
			Hold(new Vector3(-2, -2), new Vector3(-2, -1.5f));
			Drag(Aim(Dir.Top, Dir.Bottom), new Vector3(0.5f, -1));
			Player.Wait(2f);
			Assert.Equal(3, All<BallController>().Length);
			Assert.Equal(1, Helpers.currentScore);
		}

		[Fact]
		public void SlicerTapsTurnAndMisplacedDragsGoBack()
		{
			Load();
			Start("perfect");
			Slicer slicer = Aim(Dir.Left, Dir.Right);
			Vector3 home = slicer.transform.position;
			// A press and release in place counts as a tap, which turns the slicer rather than
			// moving it.
			Player.Press(home);
			Player.Release();
			Player.Frame(1f / 60);
			Assert.Contains("sound: tapSlicer", log);
			Player.Wait(0.5f);
			Player.Press(home);
			Player.Wait(0.1f);
			// The touch at (0, 2) carries the slicer 2 units higher. While it is held there it
			// shows at alpha 0.6 and scale 1.1, and on release it returns home without
			// placeSlicer.
			Player.Move(new Vector3(0, 2));
			Player.Wait(0.5f);
			Assert.Equal(0.6f, slicer.GetComponent<SpriteRenderer>().color.a);
			Assert.Equal(1.1f, slicer.transform.localScale.x, 3);
			Player.Release();
			Player.Frame(1f / 60);
			Assert.Equal(home, slicer.transform.position);
			Assert.DoesNotContain("sound: placeSlicer", log);
			Hold(new Vector3(-2, -2));
			Drag(slicer, new Vector3(2, 0));
			Assert.Contains("sound: placeSlicer", log);
			Player.Wait(1f);
			// The slicer was aimed left and right, yet the logged cut is vertical at x = 2, so the
			// earlier tap turned it.
			Assert.Contains("log: Cut: (2.00, 2.67) (2.00, -2.67)", log);
		}

		[Fact]
		public void TopBarShowsScoreCrownLivesAndPerfects()
		{
			Load();
			Start("arcade");
			Assert.Equal("ball1", Find<Image>("life3").sprite.name);
			Hold(new Vector3(0, -2));
			Drag(Aim(Dir.Left, Dir.Right), new Vector3(0, 0));
			Player.Wait(2f);
			Assert.Equal("1", Find<Text>("score").text);
			Assert.NotNull(Find<Image>("crown"));
			// Only the first two animators are checked: the first has State set and the second
			// does not.
			Assert.Equal(new[] { true, false }, All<Animator>().Take(2).Select(a => a.GetBool("State")));
			Hold(Vector3.zero);
			Drag(All<Slicer>()[0], Vector3.zero);
			Player.Wait(0.1f);
			Assert.Equal("life off", Find<Image>("life3").sprite.name);
		}

		[Fact]
		public void PauseStopsTimeHidesBoardAndQuits()
		{
			Load();
			Start("arcade");
			Click("pause");
			Assert.Equal(0, Time.timeScale);
			Assert.Null(Find<GameBoard>());
			Click("help");
			Assert.NotNull(Find<Text>("help text"));
			Click("close help");
			Assert.Null(Find<Text>("help text"));
			Click("pause sound");
			Assert.Equal("sound off", Find<Image>("pause sound icon").sprite.name);
			Click("resume");
			Assert.Equal(1, Time.timeScale);
			Assert.NotNull(Find<GameBoard>());
			Click("pause");
			Click("quit");
			Assert.Equal("game end", Page());
		}

		[Fact]
		public void GameEndKeepsHighScoreAsksRateAndContinues()
		{
			Load();
			// The rate prompt must not appear after the first two game ends. The third pass breaks
			// out before that check, so "later" is clicked on the prompt shown at that point.
			for (int game = 0; game < 3; game++)
			{
				GameBoard board = Start("arcade");
				Hold(new Vector3(0, -2));
				Drag(Aim(Dir.Left, Dir.Right), new Vector3(0, 0));
				Player.Wait(2f);
				Click("pause");
				Click("quit");
				if (game == 2) break;
				Assert.Null(Find<Button>("rate"));
				Click("home");
			}
			// High scores are kept per mode, so triplet, never played, stays at 0.
			Assert.Equal(1, TemplateHelpers.GetHighScore("arcade"));
			Assert.Equal(0, TemplateHelpers.GetHighScore("triplet"));
			Click("later");
			Assert.Null(Find<Button>("rate"));
			Click("continue");
			Assert.Equal("play", Page());
			Assert.Equal(3, Helpers.currentLives);
			Assert.Single(All<Slicer>());
		}

		[Fact]
		public void ShopBuysSelectsAndSendsToIap()
		{
			Load();
			Click("shop");
			Assert.Equal("0", Find<Text>("coins label").text);
			Image first = Find<Image>("ball item 1"), second = Find<Image>("ball item 2");
			Assert.Equal(new[] { "unlocked", "locked" }, new[] { first.sprite.name, second.sprite.name });
			// The selected item is tinted with green above 1. Buying ball 2 selects it and leaves
			// ball 1 at plain green.
			Assert.True(first.color.g > 1);
			Click("ball item 2");
			Assert.Equal("unlocked", second.sprite.name);
			Assert.True(second.color.g > 1 && first.color.g == 1);
			Click("slicers");
			Assert.Null(Find<BallPurchase>());
			Click("slicer item 2");
			Assert.Equal("slicer2", Helpers.GetSelectedSlicerID());
			Click("slicer item 3");
			Assert.Equal("iap", Page());
			Click("back");
			Click("back");
			Start("arcade");
			Assert.Equal("ball2", Find<BallController>().BallImage.name);
			Assert.Equal("ball2", Find<Image>("life1").sprite.name);
			Assert.EndsWith("2", Find<Slicer>().SlicerImage.name);
		}

		[Fact]
		public void IapPackagesBuyOnlyWhenPaid()
		{
			Load();
			Click("iap");
			Assert.Equal("add 100 coins.", Find<Text>("reward").text);
			Assert.Contains(All<Text>(), t => t.text == "remove all ads.");
			Click("coins_100");
			// Billing.paying is false after Load, so the purchase is logged as not paid and no
			// coins are added.
			Assert.Equal(0, TemplateHelpers.GetCoins());
			Assert.Contains("log: Purchase not paid: coins_100", log);
			Billing.paying = true;
			Click("coins_100");
			Click("remove_ads");
			// Only coins_100 adds coins. remove_ads leaves the total at 100.
			Assert.Equal(100, TemplateHelpers.GetCoins());
		}

		[Fact]
		public void BottomBarAndSoundsFollowTheSoundSetting()
		{
			Load();
			Click("share");
			Click("hiscore");
			Assert.Contains("url: https://www.facebook.com", log);
			Assert.Contains("log: Showing board", log);
			Click("sound");
			Assert.Equal("sound off", Find<Image>("sound icon").sprite.name);
			log.Clear();
			Click("shop");
			Player.Key(KeyCode.Escape);
			Player.Wait(1.2f);
			Assert.Equal("home", Page());
			// With sound switched off, navigation must log no sound entries at all.
			Assert.DoesNotContain(log, l => l.StartsWith("sound:"));
		}

		[Fact]
		public void LayoutHelpersFitTheScreen()
		{
			Load();
			Assert.Equal(720, ((RectTransform)Find<CanvasSizer>().transform).sizeDelta.x);
			Assert.Equal(3.6f, Find<ScaleWidget>().transform.localScale.y, 3);
			// The x:y scale of 5.625:10 is the 9:16 ratio.
			Assert.Equal(new Vector3(5.625f, 10, 0), Find<Scaler>().transform.localScale);
			Assert.Equal("Background", Find<SpriteRenderer>("background").sortingLayerName);
		}
	}
}
