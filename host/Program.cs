// The start: registers the scenes, built in code from what the scripts look up, builds the first
// one and runs frames from commands typed one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const float Outer = 0.4613478f;

	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.scenes["Splash"] = Splash;
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["ouroboros"] = Ouroboros;
		Splash();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line.Trim());
	}

	static void Command(string line)
	{
		int space = line.IndexOf(' ');
		string word = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		int cut = rest.LastIndexOf(' ');
		float value;
		if (line == "" || line.StartsWith("#")) return;
		else if (word == "wait" && float.TryParse(rest, out value))
		{
			for (int frames = (int)Math.Round(value * 60); frames > 0 && !Engine.quit; frames--) Engine.Frame();
		}
		else if (word == "press" && rest != "")
		{
			Input.Press(rest);
			Engine.Frame();
		}
		else if (word == "release" && rest != "")
		{
			Input.Release(rest);
			Engine.Frame();
		}
		else if (word == "axis" && cut > 0 && float.TryParse(rest.Substring(cut + 1), out value)) Input.axes[rest.Substring(0, cut)] = value;
		else if (word == "show" && rest != "") Show(rest);
		else Console.WriteLine("unknown command: " + line);
	}

	/// <summary>Prints where the active object of that name is, with its texture and its sprite's state.</summary>
	static void Show(string name)
	{
		GameObject shown = GameObject.Find(name);
		if (shown == null)
		{
			Console.WriteLine("show " + name + ": no such object");
			return;
		}
		Vector3 at = shown.transform.position;
		string text = string.Format("show {0} at ({1:F2}, {2:F2}) angle {3:F1}", name, at.x, at.y, shown.transform.eulerAngles.z);
		Renderer renderer = shown.GetComponent<Renderer>();
		if (renderer != null) text += " texture " + renderer.material.mainTexture.name;
		PackedSprite sprite = shown.GetComponent<PackedSprite>();
		if (sprite != null)
		{
			text += (sprite.hidden ? " hidden" : " shown") + string.Format(" alpha {0:F2}", sprite.color.a);
			if (sprite.GetCurAnim() != null) text += " " + sprite.GetCurAnim().name;
		}
		Console.WriteLine(text);
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, 0);
		return made;
	}

	static AudioClip Sound(string name)
	{
		return new AudioClip { name = name };
	}

	static void Clips(GameObject holder, params (string name, float length)[] clips)
	{
		Animation animation = holder.AddComponent<Animation>();
		foreach ((string name, float length) clip in clips) animation.AddClip(new AnimationClip { name = clip.name, length = clip.length }, clip.name);
	}

	static void Sprite(GameObject holder, bool hidden, params (string name, float length, int passes)[] anims)
	{
		PackedSprite sprite = holder.AddComponent<PackedSprite>();
		sprite.hidden = hidden;
		foreach ((string name, float length, int passes) anim in anims) sprite.animations.Add(new PackedSprite.Anim { name = anim.name, length = anim.length, passes = anim.passes });
	}

	static void Splash()
	{
		Make("Splash").AddComponent<SplashScreen>().animationLength = 2;
	}

	/// <summary>
	/// Four panels, all active so that each Start runs, only panel 0 enabled. Buttons: 0 one player,
	/// 1 two players, 2 and 3 the other panels, 4 exit; 5, 6, 7 easy, medium, hard, 8 back; 9 back; 10 back.
	/// </summary>
	static void MainMenu()
	{
		GameObject manager = Make("MainMenuManager");
		manager.tag = "MainMenuManager";
		manager.AddComponent<AudioSource>();
		MainMenuManager mmm = manager.AddComponent<MainMenuManager>();
		mmm.buttonOver = Sound("buttonOver");
		mmm.buttonFire = Sound("buttonFire");
		mmm.panelWhoosh = Sound("panelWhoosh");
		int[][] indexes = { new[] { 0, 1, 2, 3, 4 }, new[] { 5, 6, 7, 8 }, new[] { 9 }, new[] { 10 } };
		mmm.menus = new MenuControl[indexes.Length];
		for (int p = 0; p < indexes.Length; p++)
		{
			GameObject panel = Make("Panel " + p);
			MenuControl menu = mmm.menus[p] = panel.AddComponent<MenuControl>();
			menu.mmm = mmm;
			menu.menuEnabled = p == 0;
			menu.bringInForwardAnim = "bringInForward";
			menu.bringInBackAnim = "bringInBack";
			menu.dismissForwardAnim = "dismissForward";
			menu.dismissBackAnim = "dismissBack";
			Clips(panel, ("bringInForward", 1f), ("bringInBack", 1f), ("dismissForward", 0.5f), ("dismissBack", 0.5f));
			menu.selectCursor = Make("Cursor " + p, panel.transform);
			menu.selectCursor.AddComponent<RotateCursor>();
			Clips(menu.selectCursor, ("themeLogoBringIn", 1f));
			menu.buttons = indexes[p].Select((index, row) => Button(panel, menu, index, row)).ToArray();
		}
	}

	static ButtonControl Button(GameObject panel, MenuControl menu, int index, int row)
	{
		GameObject made = Make("Button " + index, panel.transform, 0, -row);
		ButtonControl button = made.AddComponent<ButtonControl>();
		button.hover = new Texture2D { name = "hover" };
		button.mainTex = made.AddComponent<Renderer>().material.mainTexture = new Texture2D { name = "mainTex" };
		button.menuController = menu;
		button.index = index;
		return button;
	}

	/// <summary>
	/// The ring, centred at the origin: the snake's head at the top, facing clockwise, with the
	/// "snake win" zone in front of its mouth and the "human win" zone behind its head; the human
	/// on the outer side, clockwise ahead of both.
	/// </summary>
	static void Ouroboros()
	{
		Make("Controls").AddComponent<Controls>();
		GameObject score = Make("ScoreManager");
		score.tag = "ScoreManager";
		score.AddComponent<ScoreManager>().myFont = new Font { name = "myFont" };
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();

		GameObject humanObject = Make("Human");
		humanObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -120));
		humanObject.AddComponent<AudioSource>();
		Clips(humanObject, ("jump", 0.6f), ("jump inner", 0.6f));
		Human human = humanObject.AddComponent<Human>();
		human._humanJump = Sound("humanJump");
		human._switchSides = Sound("switchSides");
		human._killSound = Sound("killSound");
		human._snakeDeath = Sound("snakeDeath");
		GameObject body = Make("Human Animation", humanObject.transform, 0, Outer);
		Sprite(body, false, ("Idle", 1f, 1), ("Run", 0.5f, 1), ("Jump", 0.6f, 1));
		body.AddComponent<Collider>().radius = 0.05f;
		Sprite(Make("Human Stab Animation", humanObject.transform, 0, Outer), true, ("stab", 2.5f, 1));
		Sprite(Make("Human Fall Animation", humanObject.transform, 0, Outer), true, ("fall", 1f, 1), ("lie", 0.5f, 1));

		GameObject snakeParent = Make("SnakeParent");
		Clips(snakeParent, ("snake default", 1f), ("snake big bite", 0.75f), ("smallBite", 0.5f), ("snake die", 1.5f));
		GameObject snakeObject = Make("Snake", snakeParent.transform, 0, Outer);
		Sprite(snakeObject, false);
		snakeObject.AddComponent<AudioSource>();
		Snake snake = snakeObject.AddComponent<Snake>();
		snake._spikeSound = Sound("spikeSound");
		snake._shockwaveSound = Sound("shockwaveSound");
		snake._bigBiteSound = Sound("bigBiteSound");
		snake._killSound = Sound("killSound");
		// Both zones reach the human on either side of the ring; "snake win" spans about 38 degrees
		// of the outer side, so a 30 degree bite cannot jump over him.
		Zone(snakeParent, "snake win", -28, 0.12f);
		Zone(snakeParent, "human win", 20, 0.07f);
		foreach (string name in new[] { "Inner Attack", "Outer Attack" }) Sprite(Make(name), true, ("spikes", 1.2f, 1));
		foreach (string name in new[] { "Inner Attack Warning", "Outer Attack Warning" }) Sprite(Make(name), true, ("warning", 0.4f, 2));

		// The shockwave prefab, kept out of the scene.
		GameObject wave = Make("Shockwave");
		wave.tag = "shockwave";
		wave.AddComponent<Shockwave>();
		Collider waveCollider = wave.AddComponent<Collider>();
		waveCollider.radius = 0.05f;
		waveCollider.center = new Vector3(0, Outer, 0);
		GameObject waveSprite = Make("Shockwave Animation", wave.transform, 0, Outer);
		Sprite(waveSprite, false, ("shockwave", 0.5f, 1));
		Engine.objects.Remove(wave);
		Engine.objects.Remove(waveSprite);
		snake.shockwavePrefab = wave;
	}

	/// <summary>A trigger zone on the ring, between its two sides, at an angle from the snake's head.</summary>
	static void Zone(GameObject snakeParent, string tag, float angle, float radius)
	{
		GameObject zone = Make(tag, snakeParent.transform);
		zone.tag = tag;
		zone.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
		Collider collider = zone.AddComponent<Collider>();
		collider.radius = radius;
		collider.center = new Vector3(0, 0.355f, 0);
	}
}
