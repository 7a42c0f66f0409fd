using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// the GamePlay scene as the example builds it, driven through the engine stand-in's loop
	public static class Play
	{
		public static readonly List<string> log = new List<string>();

		public static void Load(string scene = "GamePlay", float wait = 1.5f)
		{
			// Every test shares this static state (hence parallelization is off), so prefs, time
			// scale, billing, the random seed and the log are all reset first.
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			UnityEngine.Purchasing.Billing.paying = false;
			UnityEngine.Random.InitState(1);
			log.Clear();
			Player.print = log.Add;
			Example.Scenes.Register();
			SceneManager.LoadScene(scene);
			Player.Frame(0);
			Player.Wait(wait);
		}

		public static T Find<T>(string name = null) where T : Component
		{
			return Object.FindObjectsOfType<T>().FirstOrDefault(c => name == null || c.name == name);
		}

		public static void Click(string name)
		{
			// Only an interactable button with this name can be clicked. If there is none, First
			// throws.
			Button b = Object.FindObjectsOfType<Button>().First(x => x.name == name && x.interactable);
			b.onClick.Invoke();
			// 1.2 s lets page slides settle before the next step.
			Player.Wait(1.2f);
		}

		public static string Page()
		{
			// Joins every PageAnimator name, so two pages mid-transition read as "a,b". With none,
			// the result is empty.
			return string.Join(",", Object.FindObjectsOfType<PageAnimator>().Select(p => p.name));
		}

		public static GameBoard Start(string mode)
		{
			Click("play");
			Click(mode);
			return Find<GameBoard>();
		}

		public static T[] All<T>() where T : Component
		{
			return Object.FindObjectsOfType<T>();
		}

		// balls held still at the given places
		public static void Hold(params Vector3[] places)
		{
			BallController[] balls = All<BallController>();
			for (int i = 0; i < balls.Length; i++)
			{
				balls[i].StopMove();
				// Places wrap around: three balls and two places put the third ball at the first
				// place. Passing no places throws DivideByZeroException.
				balls[i].transform.position = places[i % places.Length];
			}
		}

		// a slicer that fires its blade both ways along a and b
		public static Slicer Aim(Blade.Direction a, Blade.Direction b, int index = 0)
		{
			Slicer slicer = All<Slicer>()[index];
			Example.Scenes.Set(slicer, "aDir", a);
			Example.Scenes.Set(slicer, "bDir", b);
			return slicer;
		}

		public static float Area(GameBoard board)
		{
			return new Geometry().Area(board.verts.ToArray());
		}

		// drag a slicer from where it lies to p (it rides 2 units above the touch) and let go
		public static void Drag(Slicer slicer, Vector3 p)
		{
			Player.Press(slicer.transform.position);
			Player.Wait(0.1f);
			// Moves the touch 2 units below p, so the slicer lands exactly on p.
			Player.Move(p + new Vector3(0, -2));
			Player.Wait(0.5f);
			Player.Release();
			Player.Wait(0.05f);
		}
	}
}
