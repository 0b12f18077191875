// The host's part: builds level 0 and level 1 as their scenes and inspectors would, runs the frames and feeds the steps read on stdin.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Picks the controls component that Platformer adds; Start sets it before the level is built,
	/// and it keeps holding for every reload of level 0.
	/// </summary>
	static bool v1;

	public static void Main(string[] args)
	{
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Step(line));
	}

	// LEVEL [v1] [WIDTHxHEIGHT]
	public static void Start(params string[] args)
	{
		v1 = args.Contains("v1");
		// Any argument containing an x is taken as the screen size, e.g. "640x480" gives 640 by
		// 480; without one the size is 960 by 640, so a later Start without a size puts the
		// default back.
		string[] size = (args.FirstOrDefault(a => a.Contains('x')) ?? "960x640").Split('x');
		Screen.width = int.Parse(size[0]);
		Screen.height = int.Parse(size[1]);
		// Time and the frame count are static and Engine.Load does not reset them, so each Start
		// resets them before the first level is built.
		Time.time = 0;
		Time.timeScale = 1;
		Engine.frameCount = 0;
		// Engine.Load calls this on each load, including the reloads the game asks for; 0 builds
		// the platformer and any other number the bubble game.
		Engine.build = level => { if (level == 0) Platformer(); else Bubbles(); };
		// The first argument must be the level number.
		Engine.Load(int.Parse(args[0]));
	}

	public static string Step(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A line of only "show" runs no frame and just prints; any other line, even an empty one,
		// runs one frame unless a number in it sets the count.
		int frames = line.Trim() == "show" ? 0 : 1;
		for (int i = 0; i < words.Length; i++)
		{
			if (words[i] == "right" || words[i] == "left")
			{
				Input.horizontal = words[i] == "right" ? 1 : -1;
				// Engine.Frame clears the down set after each frame, so a press is seen only in
				// the step's first frame, while the axis stays set for all its frames.
				Input.down.Add(words[i]);
			}
			else if (words[i] == "jump")
			{
				// Jump is held for every frame of the step and pressed only in its first.
				Input.held.Add("Jump");
				Input.down.Add("Jump");
			}
			else if (words[i] == "click") GUI.click = new Vector2(float.Parse(words[++i]), float.Parse(words[++i]));
			else if (words[i] != "show") frames = int.Parse(words[i]);
		}
		// A click reads the next two words as x and y; the GUI stub gives it to the first enabled
		// button drawn under it, and Engine.Frame drops it at the frame's end.
		for (int f = 0; f < frames; f++) Engine.Frame();
		// Axis and held buttons are released once the step's frames are done, so the next step
		// starts with nothing pressed.
		Input.horizontal = 0;
		Input.held.Clear();
		// Prints what the last frame drew, which for a bare show is the frame of an earlier step.
		if (words.Contains("show"))
			foreach (var d in GUI.drawn) Console.WriteLine(d.kind + " " + d.rect + " " + d.content + " " + d.style);
		return Status();
	}

	static string Status()
	{
		// Level 1 has no object tagged Player, so its status gives the frame count and the texts
		// of the labels drawn last.
		GameObject player = Engine.objects.Find(o => o.tag == "Player");
		if (player == null)
			return "frame " + Engine.frameCount + " labels [" + string.Join(", ", GUI.drawn.Where(d => d.kind == "label").Select(d => d.content)) + "]";
		Vector3 forward = player.transform.TransformDirection(Vector3.forward);
		// Yaw of the player's forward in whole degrees, 0 along +z: forward (0, 0, -1) gives
		// atan2(0, -1) = 180, plus 360 is 540, mod 360 is 180. Rounding before the modulo turns a
		// yaw just below 0, such as -0.2, into 360 and so 0.
		double facing = Math.Round(Math.Atan2(forward.x, forward.z) * 180 / Math.PI + 360) % 360;
		CharacterController controller = (CharacterController)player.GetComponent(typeof(CharacterController));
		string anim = ((Animation)player.GetComponent(typeof(Animation))).playing;
		OnCollision collision = (OnCollision)player.GetComponent(typeof(OnCollision));
		return "frame " + Engine.frameCount + " pos " + player.transform.position + " facing " + facing + " grounded " + controller.isGrounded
			+ " anim " + anim + " camera " + Engine.objects.Find(o => o.name == "Camera").transform.position + " tv [" + string.Join(", ", collision.getTvList()) + "]";
	}

	// along z: a wall at the left end, a floor, a gap over the void, a second floor up to the level's end
	static void Platformer()
	{
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(0, 1, 0);
		player.AddComponent<CharacterController>();
		player.AddComponent<Animation>();
		if (v1) player.AddComponent<plateformer_controls>();
		else player.AddComponent<plateformer_controls_v2>();
		player.AddComponent<OnCollision>();
		// Status finds the camera by the name Camera.
		new GameObject("Camera").AddComponent<plateformer_camera>().Target = player.transform;
		// Boxes span x -2 to 2; the floors' tops are at y 0, where the 2-high player centred at y
		// 1 stands. The first floor covers z -8 to 20, the second 24 to 50, and the wall z -8 to
		// -6 up to y 10.
		Box("Wall", false, 5, -7, 10, 2);
		Box("Floor", false, -0.5f, 6, 1, 28);
		Box("Floor", false, -0.5f, 37, 1, 26);
		// This trigger lies under the whole level, y -11 to -9 and z -30 to 70, for a fall through
		// the gap to reach.
		Box("Vide", true, -10, 20, 2, 100);
		Box("CoinBox", true, 3, -3, 1, 1);
		Box("Untagged", true, 1, 12, 1, 1);
		float[] tvs = { 3, 6, 9, 30, 40 };
		// Five triggers at z 3, 6, 9, 30 and 40, tagged TV1 to TV5.
		for (int i = 0; i < 5; i++) Box("TV" + (i + 1), true, 1, tvs[i], 1, 1);
		Box("LevelEnd", true, 2, 48, 4, 1).AddComponent<endLevelCollision>();
	}

	/// <summary>
	/// Name and tag are both the given tag; y and z are the box centre, height and depth its size
	/// along y and z.
	/// </summary>
	static GameObject Box(string tag, bool trigger, float y, float z, float height, float depth)
	{
		GameObject box = new GameObject(tag) { tag = tag };
		box.transform.position = new Vector3(0, y, z);
		Collider collider = box.AddComponent<Collider>();
		collider.size = new Vector3(4, height, depth);
		collider.isTrigger = trigger;
		return box;
	}

	static void Bubbles()
	{
		GameObject game = new GameObject("Game");
		game.AddComponent<AudioSource>();
		guiButtonsIHM gui = game.AddComponent<guiButtonsIHM>();
		gui.bubblesList = new[] { Texture("bubble0", 40, 40), Texture("bubble1", 48, 48), Texture("bubble2", 56, 56), Texture("bubble3", 64, 64) };
		gui.bubbleExploded = Texture("bubbleExploded", 56, 56);
		gui.backgroundTexture = Texture("background", 960, 640);
		gui.backgroundTextureInGame = Texture("backgroundInGame", 960, 640);
		gui.topTexture = Texture("top", 960, 96);
		gui.backgroundPauseMenuTexture = Texture("pauseMenu", 400, 340);
		gui.bubbleSound = new AudioClip { name = "bubbleSound" };
		gui.startBubbleNumber = 5;
		// Each public GUIStyle field gets a style named after the field, so the drawn entries name
		// which field was used.
		foreach (FieldInfo style in typeof(guiButtonsIHM).GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
			style.SetValue(gui, new GUIStyle { name = style.Name });
	}

	// a blank placeholder
	static Texture2D Texture(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }
}
