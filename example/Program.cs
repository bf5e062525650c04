// The start: does the engine's part for the scripts in src/. It builds the scene, then reads standard input,
// one line a frame of 0.1 s, and prints the state of the scene after each frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// A single Demo serves the whole run, and each line read is exactly one frame. The loop ends when
// ReadLine returns null at the end of input.
var demo = new Demo();
string line;
while ((line = Console.ReadLine()) != null)
	Console.WriteLine(demo.Step(line));

/// <summary>
/// The tests construct Demo too. Each new Demo resets the engine's static state, so every instance
/// starts from an empty scene at t=0.
/// </summary>
public class Demo
{
	public readonly GameObject player;
	public readonly PlayerController pc;
	public readonly changeLevel exit;
	public readonly Health[] bars;

	public Demo()
	{
		// Reset clears the scene, pending invokes, input and time left from any earlier Demo.
		// Without it, a second Demo in the same process would see the first one's objects.
		Engine.Reset();
		player = new GameObject { tag = "Player" };
		pc = player.AddComponent<PlayerController>();
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<SpriteRenderer>();
		pc.meleeup = Melee();
		pc.meleeright = Melee();
		pc.meleedown = Melee();
		pc.meleeleft = Melee();
		pc.throwSpawn = player.transform;
		// Prefab objects are kept out of the scene, so frames never run this template's
		// BrickMover. Only the copies made by Instantiate are in the scene, fly and get counted.
		pc.thrownBrick = new GameObject(prefab: true);
		pc.thrownBrick.AddComponent<Rigidbody2D>();
		pc.thrownBrick.AddComponent<BrickMover>();
		pc.Wall180 = new GameObject(prefab: true);
		pc.Wall180.AddComponent<BoxCollider2D>();
		var wall = pc.Wall180.AddComponent<WallHP>();
		wall.wallhealth = 10;
		// The bag template is a prefab as well, so the bags count in Describe sees only bags
		// actually placed in the scene.
		wall.bag = new GameObject(prefab: true) { tag = "BrickPack" };
		pc.costofWall = 3;
		pc.damage = 1;

		var enemy = new GameObject { tag = "enemy" };
		enemy.AddComponent<EnemyMove>();
		var worker = new GameObject { tag = "enemy" };
		worker.AddComponent<ConstrctionWorker>().health = 5;
		// The order is player, enemy, worker. The tests rely on it, for example bars[1] is the
		// enemy.
		bars = new[] { Bar(player), Bar(enemy), Bar(worker) };
		exit = new GameObject().AddComponent<changeLevel>();
	}

	static GameObject Melee()
	{
		var melee = new GameObject();
		// Every melee collider starts disabled, and Describe lists only the enabled ones.
		melee.AddComponent<BoxCollider2D>().enabled = false;
		return melee;
	}

	static Health Bar(GameObject entity)
	{
		var bar = new GameObject();
		bar.AddComponent<Animator>();
		var health = bar.AddComponent<Health>();
		health.entity = entity;
		return health;
	}

	// The words are the buttons held in this frame and axes as Name=value; pickup, hit, wallhit and enter
	// stand for other scripts and the physics, and act before the frame.
	public string Step(string line)
	{
		// Held buttons and axes last only for this line's frame. Engine.Frame compares held with
		// the previous frame's set, so a button named on two lines in a row is a fresh press only
		// on the first.
		Input.held.Clear();
		Input.axes.Clear();
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < words.Length; i++)
		{
			switch (words[i])
			{
				case "pickup":
					// words[++i] takes the next word as the argument. If the keyword is the last
					// word, the index runs past the array and throws.
					pc.pickup(new GameObject { tag = words[++i] });
					break;
				case "hit":
					pc.takeDamage(int.Parse(words[++i]));
					break;
				case "wallhit":
					int damage = int.Parse(words[++i]);
					// Every wall still in the scene takes the same damage.
					Engine.All<WallHP>().ForEach(w => w.takeDamage(damage));
					break;
				case "enter":
					var visitor = new GameObject { tag = words[++i] };
					// The trigger method is called by name through reflection, with the visitor's
					// collider as its argument. The visitor stays in the scene.
					exit.SendMessage("OnTriggerEnter2D", visitor.AddComponent<BoxCollider2D>());
					break;
				default:
					var axis = words[i].Split('=');
					// "Horizontal_P1=0.5" sets that axis to 0.5, parsed with the invariant culture
					// so the decimal point is '.'. A word with no '=' or with two of them is taken
					// as a held button.
					if (axis.Length == 2) Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
					else Input.held.Add(words[i]);
					break;
			}
		}
		// The actions above come before Frame, so their effects show in this line's output.
		Engine.Frame();
		return Describe();
	}

	public string Describe()
	{
		var anim = player.GetComponent<Animator>();
		// The compass letters follow the field names: up N, right E, down S, left W.
		var melee = new[] { ("N", pc.meleeup), ("E", pc.meleeright), ("S", pc.meleedown), ("W", pc.meleeleft) }
			.Where(m => m.Item2.GetComponent<Collider2D>().enabled).Select(m => m.Item1);
		var flying = Engine.All<BrickMover>().Select(b => $"{b.transform.position}v{b.GetComponent<Rigidbody2D>().velocity}");
		var walls = Engine.All<WallHP>().Select(w => $"{w.transform.position}z{w.transform.rotation.eulerAngles.z}hp{w.wallhealth}");
		return $"t={Time.time:0.0#} pos={player.transform.position} vel={player.GetComponent<Rigidbody2D>().velocity}"
			+ $" facing={pc.getFacing()} health={pc.getHealth()} lives={pc.lives} bricks={pc.bricks} alive={pc.alive}"
			+ $" sprite={player.GetComponent<SpriteRenderer>().enabled} melee=[{string.Join(" ", melee)}]"
			+ $" dir={anim.GetInteger("Direction")} triggers=[{string.Join(" ", anim.triggers)}]"
			+ $" bars=[{string.Join(" ", bars.Select(b => b.GetComponent<Animator>().GetFloat("health")))}]"
			+ $" bricks_flying=[{string.Join(" ", flying)}] walls=[{string.Join(" ", walls)}]"
			+ $" bags={Engine.scene.Count(g => g.tag == "BrickPack")} level={Application.loadedLevel}";
	}
}
