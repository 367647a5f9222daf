/*
 * The host: plays Unity's part for the game. It sets up the Unity stand-in (Assets/ of the repo,
 * the save folder), registers the scene builders, loads the init scene and runs the frame loop.
 * After the first frames (--frames N) it reads commands from standard input, one a line:
 *     run N                   N more frames
 *     tap NAME                click the active object of that name (the one made last): a UI
 *                             object through the EventSystem, else a world object by pressing the
 *                             pointer on its screen position (the world map's input screen gets
 *                             the pointer events); as Unity's raycast, a UI object with its
 *                             graphics off or under a CanvasGroup blocking no raycasts is not hit
 *     swipe X1 Y1 X2 Y2       drag on the level's board from cell (X1,Y1) towards (X2,Y2); on
 *                             the world map, drag the map from screen pixel (X1,Y1) to (X2,Y2)
 *     scroll D                a mouse wheel scroll of D to the world map's input (D > 0 zooms in)
 *     key NAME                press a key (a KeyCode name, e.g. Escape)
 *     screen                  print the open UI screens with their texts and buttons (on the
 *                             world map also the map camera's position and zoom)
 *     quit                    close the game
 * Text after a # is a comment.
 * The game's log goes to standard output. At the end of the input the game is closed as an app
 * is (paused, then quit), so it saves its state.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	const int FramesPerCommand = 10;

	public static int Main(string[] args)
	{
		var projectRoot = SceneBuilders.FindProjectRoot();
		var saveFolder = Path.Combine(projectRoot, ".save");
		var frames = 300;
		for (var i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
			else if (args[i] == "--save") saveFolder = Path.GetFullPath(args[i + 1]);
			else return Usage();
		}
		if (args.Length % 2 != 0) return Usage();

		EngineLoop.Setup(projectRoot, saveFolder);
		SceneBuilders.Register(projectRoot);
		SceneManager.LoadScene(Scenes.GetSceneName(Scenes.Init));
		Run(frames);

		string line;
		while (!EngineLoop.quitRequested && (line = Console.ReadLine()) != null)
		{
			var words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			try
			{
				Command(words);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("? " + line + " (commands: run N, tap NAME, swipe X1 Y1 X2 Y2, scroll D, key NAME, screen, quit)");
			}
		}

		if (!EngineLoop.quitRequested)
		{
			EngineLoop.SendApplicationPause(true);
			Application.Quit();
		}
		return 0;
	}

	static int Usage()
	{
		Console.Error.WriteLine("usage: dotnet run --project start -- [--frames N] [--save FOLDER]");
		return 2;
	}

	static void Run(int frames)
	{
		for (var i = 0; i < frames && !EngineLoop.quitRequested; i++)
			EngineLoop.RunFrame();
	}

	static void Command(string[] words)
	{
		switch (words[0])
		{
			case "run":
				Run(int.Parse(words[1]));
				break;
			case "tap":
				Tap(string.Join(" ", words.Skip(1)));
				break;
			case "swipe":
				Swipe(new Vector3(float.Parse(words[1]), float.Parse(words[2])), new Vector3(float.Parse(words[3]), float.Parse(words[4])));
				break;
			case "scroll":
				Scroll(float.Parse(words[1]));
				break;
			case "key":
				EngineLoop.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Run(FramesPerCommand);
				break;
			case "screen":
				PrintScreens();
				break;
			default:
				throw new ArgumentException(words[0]);
		}
	}

	static void Tap(string name)
	{
		var target = name.Contains('/') ? GameObject.Find(name) : UnityEngine.Object.FindObjectsOfType<GameObject>().LastOrDefault(go => go.name == name);
		if (target == null)
		{
			Console.WriteLine("no active object named " + name);
			return;
		}
		// As Unity's raycast: a UI object whose graphics are all off, or under a CanvasGroup that
		// blocks no raycasts, is not hit.
		if (target.GetComponent<Graphic>() != null && !target.GetComponentsInChildren<Graphic>().Any(g => g.enabled)
			|| target.GetComponentsInParent<CanvasGroup>().Any(g => g.enabled && !g.blocksRaycasts))
		{
			Console.WriteLine("tap " + name + ": nothing was hit");
			return;
		}

		var pointer = new PointerEventData(null);
		var handled = Send(() => EventSystem.PointerDown(target, pointer));
		handled |= Send(() => EventSystem.PointerUp(target, pointer));
		handled |= Send(() => EventSystem.PointerClick(target, pointer));
		if (!handled)
		{
			TapInWorld(target);
			return;
		}
		Run(FramesPerCommand);
	}

	// A press and release at the object's place on the screen, as seen by the main camera.
	static void TapInWorld(GameObject target)
	{
		if (Camera.main == null)
		{
			Console.WriteLine(target.name + " is neither UI nor seen by a camera");
			return;
		}
		var position = (Vector2)Camera.main.WorldToScreenPoint(target.transform.position);
		var pointer = new PointerEventData(null) { position = position };
		var mapInput = UnityEngine.Object.FindObjectOfType<WorldMapInputController>();
		EngineLoop.SetPointer(position, true);
		EngineLoop.RunFrame();
		if (mapInput != null) Send(() => EventSystem.PointerDown(mapInput.gameObject, pointer));
		EngineLoop.SetPointer(position, false);
		EngineLoop.RunFrame();
		if (mapInput != null) Send(() => EventSystem.PointerUp(mapInput.gameObject, pointer));
		Run(FramesPerCommand);
	}

	// Sends an event to the game's UI and tells whether a handler took it; as in Unity, an
	// exception in a handler is logged and the game goes on.
	static bool Send(Func<GameObject> send)
	{
		try
		{
			return send() != null;
		}
		catch (Exception e)
		{
			Debug.LogException(e);
			return true;
		}
	}

	// The board's input reads a drag from the press to where the pointer moves while held; board
	// cell (x, y) lies at world (x, y).
	static void Swipe(Vector3 from, Vector3 to)
	{
		var input = UnityEngine.Object.FindObjectOfType<CoreGameInputController>();
		if (input == null)
		{
			SwipeMap(from, to);
			return;
		}
		EngineLoop.SetPointer(input.cam.WorldToScreenPoint(from), true);
		EngineLoop.RunFrame();
		EngineLoop.SetPointer(input.cam.WorldToScreenPoint(to), true);
		EngineLoop.RunFrame();
		EngineLoop.SetPointer(input.cam.WorldToScreenPoint(to), false);
		Run(FramesPerCommand);
	}

	// The map's input: pressed and drag begun at a screen pixel, the pointer held at the other
	// while the camera follows, then released and the drag ended there.
	static void SwipeMap(Vector3 from, Vector3 to)
	{
		var mapInput = UnityEngine.Object.FindObjectOfType<WorldMapInputController>();
		if (mapInput == null)
		{
			Console.WriteLine("no level is being played and no map shown");
			return;
		}
		var pointer = new PointerEventData(null) { position = from };
		EngineLoop.SetPointer(from, true);
		EngineLoop.RunFrame();
		Send(() => EventSystem.PointerDown(mapInput.gameObject, pointer));
		Send(() => EventSystem.BeginDrag(mapInput.gameObject, pointer));
		EngineLoop.SetPointer(to, true);
		Run(FramesPerCommand);
		pointer.position = to;
		EngineLoop.SetPointer(to, false);
		EngineLoop.RunFrame();
		Send(() => EventSystem.PointerUp(mapInput.gameObject, pointer));
		Send(() => EventSystem.EndDrag(mapInput.gameObject, pointer));
		Run(FramesPerCommand);
	}

	// A wheel scroll at the middle of the screen, to the map's input.
	static void Scroll(float delta)
	{
		var mapInput = UnityEngine.Object.FindObjectOfType<WorldMapInputController>();
		var pointer = new PointerEventData(null) { position = new Vector2(Screen.width / 2, Screen.height / 2), scrollDelta = new Vector2(0, delta) };
		if (mapInput == null || !Send(() => EventSystem.Scroll(mapInput.gameObject, pointer)))
			Console.WriteLine("no map shown");
		Run(FramesPerCommand);
	}

	static void PrintScreens()
	{
		foreach (var entity in Pools.meta.GetEntities(MetaMatcher.UIScreen))
		{
			var screen = entity.uIScreen.instance;
			if (screen == null || !screen.gameObject.activeInHierarchy) continue;
			Console.WriteLine("[" + (entity.hasUIScreenConfiguration ? entity.uIScreenConfiguration.path : screen.name) + "]");
			foreach (var text in screen.GetComponentsInChildren<Text>())
				if (text.text != "") Console.WriteLine("  " + text.name + ": " + text.text);
			foreach (var text in screen.GetComponentsInChildren<TMP_Text>())
				if (text.text != "") Console.WriteLine("  " + text.name + ": " + text.text);
			var buttons = screen.GetComponentsInChildren<Button>().Select(b => b.name).ToArray();
			if (buttons.Length > 0) Console.WriteLine("  buttons: " + string.Join(", ", buttons));
		}
		PrintBoard();
		var map = UnityEngine.Object.FindObjectOfType<WorldMapCameraController>();
		if (map != null && UnityEngine.Object.FindObjectOfType<WorldMapInputController>() != null)
			Console.WriteLine("[map camera] x " + map.x.ToString("0.000") + ", y " + map.y.ToString("0.000") + ", zoom " + map.zoom.ToString("0.000") + " (each 0 to 1 within the camera's bounds)");
	}

	// The board of the level being played, top row first: each cell's pieces as their level symbol
	// and colour, e.g. "*3" for a gem of colour 3, so a swipe can be chosen.
	static void PrintBoard()
	{
		if (UnityEngine.Object.FindObjectOfType<CoreGameInputController>() == null) return;
		var pieces = Pools.core.GetEntities(CoreMatcher.GridPosition);
		if (pieces.Length == 0) return;
		Console.WriteLine("[board]");
		for (var y = pieces.Max(e => e.gridPosition.position.y); y >= pieces.Min(e => e.gridPosition.position.y); y--)
		{
			var row = Enumerable.Range(0, pieces.Max(e => e.gridPosition.position.x) + 1).Select(x => string.Concat(pieces
				.Where(e => e.gridPosition.position.x == x && e.gridPosition.position.y == y)
				.Select(e => (e.hasDefinitionSymbol ? e.definitionSymbol.symbol.ToString() : "?") + (e.hasColorId ? e.colorId.value.ToString() : ""))).PadRight(4));
			Console.WriteLine(y.ToString().PadLeft(4) + "  " + string.Concat(row));
		}
	}
}
