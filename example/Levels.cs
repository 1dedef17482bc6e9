// Unity's part in building the levels: each level's objects with the names, tags, components and
// inspector fields that src/ uses, as its scene would hold them. Art and sound are blank placeholders.
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keep level names in load order: Application.LoadLevel(int) takes an index into this list, and
/// LoadLevel(string) looks a name up in it, so Menu must stay first for Program's LoadLevel(0).
/// </summary>
public static class Levels
{
    public static void Install()
    {
        PlayerLoop.Levels = new[] { "Menu", "PlayerSelection", "LevelSelection", "GamePlay" };
        PlayerLoop.BuildLevel = Build;
    }

    /// <summary>
    /// A missing or inactive name makes GameObject.Find give null, and the GetComponent call then
    /// throws a NullReferenceException; an object without a T gives null.
    /// </summary>
    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    // The physics engine's part: `from` touches the collider of `to`, at `to`'s position.
    public static void Collide(GameObject from, GameObject to) =>
        from.SendMessage("OnCollisionEnter", new Collision(to.GetComponent<Collider>(), to.transform.position, Vector3.up));

    static void Build(string level)
    {
        if (level == "Menu")
        {
            Bind<StartScene>();
            new GameObject("IAPManager").AddComponent<IAPManager>();
            new GameObject("Promotion").AddComponent<Scrollbar>().gameObject.AddComponent<Scolling>();
        }
        else if (level == "PlayerSelection")
        {
            Bind<PlayerSelection>();
        }
        else if (level == "LevelSelection")
        {
            // Loading is one of the objects Bind made for LevelController's GameObject fields, and
            // it starts hidden.
            Bind<LevelController>().Loading.SetActive(false);
            // Buttons are named by two digits, from 02 to 15 (i = 2 gives "02"), and all start
            // locked; Program reads 02 and 03 after this level's frames.
            for (int i = 2; i <= 15; i++)
                new GameObject(i.ToString("00")).AddComponent<Button>().interactable = false;
        }
        else if (level == "GamePlay")
        {
            GameObject player = Make("Player", null, "Player");
            player.AddComponent<Animator>();
            player.AddComponent<BoxCollider>();
            // HitEffect is taken out of the scene list, so Find misses it and no frame runs its
            // scripts; it serves only as a source to copy.
            GameObject hit = PlayerLoop.Prefab(new GameObject("HitEffect"));
            AudioClip[] carHit = { new AudioClip { name = "carHit1" }, new AudioClip { name = "carHit2" } };
            GameManager manager = Bind<GameManager>();
            // The hands exist only because Bind filled the GameObject fields _1hand to _3hand.
            // Each goes under the Player at a local offset of (0.5, 1, 0.5) and starts inactive.
            foreach (GameObject hand in new[] { manager._1hand, manager._2hand, manager._3hand })
            {
                hand.tag = "hand";
                hand.transform.parent = player.transform;
                hand.transform.localPosition = new Vector3(0.5f, 1, 0.5f);
                hand.AddComponent<BoxCollider>();
                Attack attack = hand.AddComponent<Attack>();
                attack.hittrafic = attack.hittenv = hit;
                attack.carHit = carHit;
                hand.SetActive(false);
            }

            PathManager path = new GameObject("Path").AddComponent<PathManager>();
            // Sixty waypoints run along x from -300 (i = 0) to 290 (i = 59), 10 apart at z = 40.
            // Path is at the origin, so their world and local positions agree.
            path.waypoints = new Transform[60];
            for (int i = 0; i < path.waypoints.Length; i++)
            {
                path.waypoints[i] = Make("Waypoint" + i, path.transform).transform;
                path.waypoints[i].position = new Vector3(i * 10 - 300, 0, 40);
            }
            GameObject fire = PlayerLoop.Prefab(new GameObject("Fire"));
            PublicManagement traffic = new GameObject("PublicManagement").AddComponent<PublicManagement>();
            traffic.pm = path;
            traffic.range = path.waypoints.Length;
            // Only the Van is mental; Program aims attack type 2 at VanBody and the other types at
            // CarBody.
            traffic.cars = new[] { Car("Car", fire, false), Car("Van", fire, true) };

            GameObject walker = Make("Pedestrian", null, "People");
            walker.AddComponent<Animator>();
            walker.AddComponent<BoxCollider>();
            walker.AddComponent<bl_MiniMapItem>();
            // pathContainer is set before the first frame, so splineMove's Start calls SetPath and
            // the pedestrian walks the traffic path from waypoint 0.
            walker.AddComponent<splineMove>().pathContainer = path;
            walker.AddComponent<HumanTrafficController>();
            Make("Wall", null, "environment").AddComponent<BoxCollider>();
        }
    }

    static GameObject Make(string name, Transform parent, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        return o;
    }

    // A car prefab: the root moves on the path; under it the body that hands hit, with the Rigidbody, and a loose part.
    static GameObject Car(string name, GameObject fire, bool mental)
    {
        GameObject car = Make(name, null);
        car.AddComponent<splineMove>();
        car.AddComponent<BoxCollider>();
        GameObject body = Make(name + "Body", car.transform, "Car");
        body.AddComponent<BoxCollider>();
        // The body is kinematic, so AddForce and AddTorque leave it still until isKinematic is
        // cleared.
        body.AddComponent<Rigidbody>().isKinematic = true;
        body.AddComponent<AudioSource>();
        body.AddComponent<disturbedTafic>().mental = mental;
        body.AddComponent<Engine>().fire = fire;
        Make(name + "Door", body.transform).AddComponent<Rigidbody>().isKinematic = true;
        return PlayerLoop.Prefab(car);
    }

    // The script on an object of its own name, each GameObject field bound to a new object of the field's name.
    static T Bind<T>() where T : MonoBehaviour, new()
    {
        T script = new GameObject(typeof(T).Name).AddComponent<T>();
        // GetFields lists public fields only, so a private GameObject field stays null, and a
        // field of another type, such as Transform, is skipped.
        foreach (var field in typeof(T).GetFields())
            if (field.FieldType == typeof(GameObject)) field.SetValue(script, new GameObject(field.Name));
        return script;
    }
}
