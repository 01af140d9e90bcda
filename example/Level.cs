using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a level's objects as its scene would hold them, and delivers the contacts between them
/// that the engine would detect.
/// </summary>
public class Level
{
    public GameMaster gm;
    public ScoreLevel1 end;
    public MenuHUD hud;
    public TipMenu tip;
    public Player player;
    public JumpNewMouse jump;
    public Rigidbody2D body;
    public AudioSource sound;
    public AudioSource music;
    public AudioSource endMusicFailed;
    public GameObject[] drops = new GameObject[3];

    public static Level Build(int levelNumber)
    {
        Level level = new Level();
        level.gm = Wire(Make("GameMaster", "GameMaster").AddComponent<GameMaster>());
        level.sound = Make("Sound", "Sound").AddComponent<AudioSource>();
        level.music = Make("Music", "Music").AddComponent<AudioSource>();
        Make("EndMusicCompleted", "EndMusicCompleted").AddComponent<AudioSource>();
        level.endMusicFailed = Make("EndMusicFailed", "EndMusicFailed").AddComponent<AudioSource>();

        level.end = Make("LevelEnd", "LevelEnd").AddComponent<ScoreLevel1>();
        level.end.levelNumber = levelNumber;
        level.end.Star1 = 1000;
        level.end.Star2 = 2000;
        level.end.Star3 = 2500;
        Wire(level.end);

        level.hud = Wire(Make("HUD").AddComponent<MenuHUD>());
        level.tip = Wire(Make("TipMenu").AddComponent<TipMenu>());

        GameObject player = Make("Player", "Player");
        player.AddComponent<SpriteRenderer>();
        level.body = player.AddComponent<Rigidbody2D>();
        level.player = player.AddComponent<Player>();
        level.player.RedEyes = Child(player, "RedEyes");
        Wire(level.player);
        level.jump = player.AddComponent<JumpNewMouse>();
        level.jump.player = player;
        level.jump.jumpHeight = 5f;
        level.jump.LeftLeg = Child(player, "LeftLeg");
        level.jump.RightLeg = Child(player, "RightLeg");
        Wire(level.jump);
        level.jump.JumpArrow.SetActive(false);
        level.jump.JumpArrowHead.SetActive(false);

        for (int i = 0; i < level.drops.Length; i++)
        {
            level.drops[i] = Placeholder("Drop", "Star");
            level.drops[i].transform.position = new Vector3(2f * i + 2f, 1f);
        }

        GameObject camera = Make("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<FixedWidthCamera>();
        return level;
    }

    public static GameObject Make(string name, string tag = "Untagged")
    {
        return new GameObject(name) { tag = tag };
    }

    /// <summary>
    /// A scene object that an Animator plays and a Collider2D touches.
    /// </summary>
    public static GameObject Placeholder(string name, string tag = "Untagged")
    {
        GameObject placeholder = Make(name, tag);
        placeholder.AddComponent<Animator>();
        placeholder.AddComponent<Collider2D>();
        return placeholder;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = Make(name);
        child.AddComponent<SpriteRenderer>();
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Fills each public reference the scene leaves unset: an object or component of its own,
    /// named after the field (a button with its image), or a blank sprite or clip.
    /// </summary>
    public static T Wire<T>(T script) where T : MonoBehaviour
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            if (field.GetValue(script) != null)
            {
                continue;
            }
            if (type == typeof(GameObject))
            {
                field.SetValue(script, Placeholder(field.Name));
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject holder = Make(field.Name);
                if (type == typeof(Button))
                {
                    holder.AddComponent<Image>();
                }
                field.SetValue(script, holder.AddComponent(type));
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(type);
                blank.name = field.Name;
                field.SetValue(script, blank);
            }
        }
        return script;
    }

    /// <summary>
    /// Delivers a contact to both objects, each told of the other, as the engine would: trigger
    /// messages with the other's collider, collision messages with the relative speed. Disabled
    /// colliders and removed objects make no contact.
    /// </summary>
    public static void Contact(GameObject a, GameObject b, string message = "OnTriggerEnter2D", float speed = 0f)
    {
        Collider2D colliderA = a.GetComponent<Collider2D>() ?? a.AddComponent<Collider2D>();
        Collider2D colliderB = b.GetComponent<Collider2D>() ?? b.AddComponent<Collider2D>();
        if (!colliderA.enabled || !colliderB.enabled || !Engine.objects.Contains(a) || !Engine.objects.Contains(b))
        {
            return;
        }
        bool collision = message.StartsWith("OnCollision");
        a.SendMessage(message, collision ? new Collision2D(b, new Vector3(0f, speed)) : colliderB);
        b.SendMessage(message, collision ? new Collision2D(a, new Vector3(0f, speed)) : colliderA);
    }
}
