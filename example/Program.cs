// The start: plays the engine's part for one run of "Level 1" with scripted input (hold right,
// click an enemy through the in-game cursor, walk on to the exit), then returns to the map with
// Escape after the exit animation and shows which level buttons are open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// The scenes must be registered before LoadLevel, since each scene name is built by the function
// registered for it; the prefs path is a new temp file each run, so no earlier run's saved
// progress carries over, and it is deleted before returning.
Scenes.Register();
Host.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "example-prefs-" + Guid.NewGuid().ToString("N") + ".txt");
Application.LoadLevel("Level 1");

Ninja hero = Object.FindObjectOfType<Ninja>();
Exit exit = Object.FindObjectOfType<Exit>();
ScoreManager score = Camera.main.GetComponent<ScoreManager>();
// Holds enemies already counted as dying or dead, so each death is counted once; an enemy seen
// alive again is removed, so a later death of the same object counts anew.
var dying = new HashSet<Enemy>();
// clickFrame starts at -100 so the first click is not held back by the gap between clicks;
// finishFrame -1 means the exit is not reached yet.
int killed = 0, frame = 0, clickFrame = -100, finishFrame = -1;
Console.WriteLine("Level 1: holding right; clicking the first enemy within 7 units");
Host.SetAxis("Horizontal", 1);

// Ends after 1500 frames, or 210 frames after the exit is reached, which gives the exit animation
// time to run.
while (frame < 1500 && (finishFrame < 0 || frame < finishFrame + 210))
{
	Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
	Enemy target = enemies.Where(e => !e.Dying && !e.Dead && Mathf.Abs(e.transform.position.x - hero.transform.position.x) < 7)
		.OrderBy(e => Mathf.Abs(e.transform.position.x - hero.transform.position.x)).FirstOrDefault();
	// Releasing first each frame makes a click a press of one frame only.
	Host.SetMouseButton(0, false);
	// Clicks only until the first kill, never while an attack runs, and at least 26 frames after
	// the last click.
	if (killed == 0 && target && !hero.AttackInProgress && frame - clickFrame > 25)
	{
		// The enemy's screen point is clicked, so the input goes through the camera and the cursor
		// as a real click would.
		Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
		Host.SetMousePosition(screen);
		Host.SetMouseButton(0, true);
		clickFrame = frame;
		Console.WriteLine("  t={0:0.00}s click at screen ({1:0}, {2:0}) on the enemy at x {3:0.0}", Time.time, screen.x, screen.y, target.transform.position.x);
	}

	Scenes.Frame();
	frame++;

	foreach (Enemy e in Object.FindObjectsOfType<Enemy>())
	{
		if (!e.Dying && !e.Dead)
			dying.Remove(e);
		else if (dying.Add(e))
		{
			killed++;
			Console.WriteLine("  t={0:0.00}s enemy killed at x {1:0.0}", Time.time, e.transform.position.x);
		}
	}
	// Only the first frame the exit reports finished is kept.
	if (exit.LevelFinished && finishFrame < 0)
	{
		finishFrame = frame;
		Console.WriteLine("  t={0:0.00}s exit reached", Time.time);
	}
	if (frame % 50 == 0)
	{
		Vector3 p = hero.transform.position;
		int alive = Object.FindObjectsOfType<Enemy>().Count(e => !e.Dying && !e.Dead);
		Console.WriteLine("t={0,2:0}s  hero ({1,5:0.0}, {2:0.0})  enemies alive {3}, killed {4}  run time {5:0.00}s", Time.time, p.x, p.y, alive, killed, score.CurrentTime);
	}
}
Console.WriteLine("Result: level finished {0}, time {1:0.00}s, highest passed level {2}", exit.LevelFinished, score.CurrentTime, DataManager.GetHighestPassedLevel());

// Back to the map the game's way: 4 s into the exit animation Escape shows the loading screen.
Host.SetAxis("Horizontal", 0);
// Held for one frame and then released, so it counts as a single press.
Host.SetKey(KeyCode.Escape, true);
Scenes.Frame();
Host.SetKey(KeyCode.Escape, false);
// Waits up to 50 frames for the map; if it never loads, map is null, buttons stays empty and the
// check below fails.
for (int i = 0; i < 50 && Application.loadedLevelName != "Map"; i++)
	Scenes.Frame();
MapInitializer map = Object.FindObjectOfType<MapInitializer>();
List<LevelButton> buttons = map ? map.levelButtons : new List<LevelButton>();
PrintMap("loaded");
// These frames give the map's unlock steps time to run before the second print.
for (int i = 0; i < 150; i++)
	Scenes.Frame();
PrintMap("after 3s");

var failures = new List<string>();
if (killed == 0)
	failures.Add("no enemy died");
if (!exit.LevelFinished)
	failures.Add("the level did not finish");
// buttons[1] is the button for "Level 2", since index 0 holds "Level 1".
if (buttons.Count < 2 || buttons[1].Locked)
	failures.Add("level 2's button is not unlocked on the map");
// Any logged line starting with "Error:" is a failure, reported by its first line only.
failures.AddRange(Host.Log.Where(line => line.StartsWith("Error:")).Select(line => "logged " + line.Split('\n')[0]));
foreach (string failure in failures)
	Console.WriteLine("FAILED: " + failure);
File.Delete(Host.PlayerPrefsPath);
return failures.Count == 0 ? 0 : 1;

void PrintMap(string when)
{
	// Only buttons whose objects are active are listed.
	Console.WriteLine("Map {0}: {1}", when, string.Join(", ", buttons.Where(b => b.gameObject.activeSelf)
		.Select(b => b.sceneName + (b.Locked ? " locked" : " open") + (b.Selected ? " (selected)" : ""))));
}
