// The host's part: loads Splash, runs the frame loop and takes typed commands, printing what the screen shows as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			// An integer first argument reseeds UnityEngine.Random, so board colours and every
			// other Random draw repeat between runs; a non-integer argument makes int.Parse throw
			// before anything loads.
			if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
			Scenes.Register();
			SceneManager.LoadScene("Splash");
			Player.Frame(0);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines starting with # are skipped, so a command script can hold
				// notes. Each kept line is echoed after "> ", so the output shows which command
				// produced what follows.
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				// The line splits into at most two parts, the command word and the whole rest as
				// one argument: "press 1.5 -2" gives "press" and "1.5 -2".
				Run(line.Split(' ', 2));
			}
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>
		/// Each command that acts on the scene (click, press, move, release, key) is followed by
		/// Player.Frame(1f / 60), one 60th of a second, so its effect shows before the next line is
		/// read. "look" only prints.
		/// </summary>
		static void Run(string[] cmd)
		{
			string arg = cmd.Length > 1 ? cmd[1] : "";
			// Only press and move read xy; with fewer than two numbers, xy[1] throws
			// IndexOutOfRangeException.
			string[] xy = arg.Split(' ');
			switch (cmd[0])
			{
				case "wait": Player.Wait(F(arg)); break;
				case "click":
					// The name must match the GameObject's name exactly and the button must be
					// interactable. The first match has its onClick invoked directly, with no
					// pointer event.
					Button b = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(x => x.name == arg && x.interactable);
					if (b == null) Console.WriteLine("no button " + arg);
					else { b.onClick.Invoke(); Player.Frame(1f / 60); }
					break;
				case "press": Player.Press(new Vector3(F(xy[0]), F(xy[1]))); Player.Frame(1f / 60); break;
				case "move": Player.Move(new Vector3(F(xy[0]), F(xy[1]))); Player.Frame(1f / 60); break;
				case "release": Player.Release(); Player.Frame(1f / 60); break;
				// The argument is ignored: key always sends Escape.
				case "key": Player.Key(KeyCode.Escape); Player.Frame(1f / 60); break;
				case "look": Look(); break;
				default: Console.WriteLine("unknown command " + cmd[0]); break;
			}
		}

		static T[] All<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>(); }

		/// <summary>
		/// Reads a non-public instance field by reflection; for an unknown name GetField returns
		/// null, so GetValue then throws.
		/// </summary>
		static object Field(object o, string name)
		{
			return o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
		}

		static string Points(IEnumerable<Vector3> points) { return string.Join(" ", points.Select(p => p.ToString())); }

		static void Look()
		{
			Console.WriteLine("page: " + string.Join(", ", All<PageAnimator>().Select(p => p.name)));
			Console.WriteLine("buttons: " + string.Join(", ", All<Button>().Where(x => x.interactable).Select(x => x.name)));
			foreach (Text t in All<Text>()) Console.WriteLine("text " + t.name + ": " + t.text);
			// Lives come from the images under the controller's parent whose names start with
			// "life", printed as sprite names, or "-" where no sprite is set.
			foreach (LivesController l in All<LivesController>())
				Console.WriteLine("lives: " + string.Join(" ", l.transform.parent.GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("life")).Select(i => i.sprite == null ? "-" : i.sprite.name)));
			// One character per Animator under the parent: "#" where its State bool is set, "."
			// otherwise.
			foreach (PerfectController p in All<PerfectController>())
				Console.WriteLine("perfects: " + string.Join("", p.transform.parent.GetComponentsInChildren<Animator>().Select(a => a.GetBool("State") ? "#" : ".")));
			foreach (Image icon in All<Image>().Where(i => i.name.EndsWith("icon"))) Console.WriteLine(icon.name + ": " + icon.sprite.name);
			foreach (Image crown in All<Image>().Where(i => i.name == "crown")) Console.WriteLine("crown shown");
			foreach (ProgressController p in All<ProgressController>())
				Console.WriteLine("progress: " + p.GetComponent<Image>().fillAmount.ToString("F2", CultureInfo.InvariantCulture));
			foreach (MonoBehaviour item in All<MonoBehaviour>().Where(m => m is BallPurchase || m is SlicerPurchase))
			{
				Image back = item.GetComponent<Image>();
				// No sprite prints "?", a sprite named "locked" prints the price from the first
				// child Text, and any other sprite counts as owned.
				string state = back.sprite == null ? "?" : back.sprite.name == "locked" ? "locked, cost " + item.GetComponentInChildren<Text>().text : "owned";
				Console.WriteLine(item.name + ": " + state + (back.color.g > 1 ? ", selected" : ""));
			}
			foreach (GameBoard board in All<GameBoard>())
				Console.WriteLine("high score " + board.ModeName + ": " + TemplateHelpers.GetHighScore(board.ModeName) + "\n" +"board " + board.ModeName + ": " + Points(board.verts) + " area " + new Geometry().Area(board.verts.ToArray()).ToString("F2", CultureInfo.InvariantCulture));
			foreach (BallController ball in All<BallController>()) Console.WriteLine("ball at " + ball.transform.position + " speed " + ball.GetComponent<Rigidbody2D>().velocity.magnitude.ToString("F1", CultureInfo.InvariantCulture));
			foreach (Slicer s in All<Slicer>())
			{
				// rotationGuide, aDir and bDir are private Slicer fields; "turns" is added only
				// while the guide object exists and is active.
				GameObject guide = (GameObject)Field(s, "rotationGuide");
				Console.WriteLine("slicer " + s.SlicerImage.name + " at " + s.transform.position + " cuts " + Field(s, "aDir") + "-" + Field(s, "bDir") + (guide != null && guide.activeSelf ? ", turns" : ""));
			}
			// Only particle systems that are not stopped are listed.
			foreach (ParticleSystem effect in All<ParticleSystem>().Where(p => !p.isStopped)) Console.WriteLine("effect " + effect.name + " at " + effect.transform.position);
			foreach (Blade blade in All<Blade>()) Console.WriteLine("blade " + Points(blade.GetComponent<StrokePolygon>().vertices));
		}
	}
}
