// The start: plays Unity's part. It loads level 0 and goes through each screen and action once as a
// user would, letting frames run between steps; the output is the scripts' own prints and the
// stand-ins' lines.
using System.Linq;
using UnityEngine;
using static Levels;

// Install must come first, because LoadLevel reads the level names and calls Build through
// PlayerLoop.
Install();
PlayerPrefs.SetInt("CurrentLevel", 1);
Application.LoadLevel(0);
// A 0.2 s run is ceil(0.2 × 64) = 13 frames, and the first of them calls Awake and Start on the
// menu's scripts.
PlayerLoop.Run(0.2f);
StartScene menu = Find<StartScene>("StartScene");
Debug.Log("# Main menu: showing " + string.Join(", ", AdsManagerNew.Instance.Showing));
menu.Share();
menu.RateUs();
Debug.Log("# Exit dialog: Escape, then No");
// The key counts as down only during the next frame, when Frame moves it from pressed into keys
// and clears pressed.
PlayerLoop.Press(KeyCode.Escape);
PlayerLoop.Run(0.1f);
Debug.Log("ExitPanel shown: " + menu.ExitPanel.activeSelf);
menu.No();
Debug.Log("ExitPanel shown: " + menu.ExitPanel.activeSelf);
Debug.Log("# Remove ads");
IAPManager.Instace.RemoveAdd();
Debug.Log("Removeads = " + PlayerPrefs.GetInt("Removeads"));
Debug.Log("# Promo carousel, 5 s later");
PlayerLoop.Run(5);
Find<Scolling>("Promotion").CallFunction();
menu.Play();
PlayerLoop.Run(0.1f);

Debug.Log("# Character selection: Right, WatchVideo, Next");
PlayerSelection selection = Find<PlayerSelection>("PlayerSelection");
selection.Right();
Debug.Log("FlyingMan locked: " + selection.LockImage.activeSelf);
selection.WatchVideo();
Debug.Log("FlyingMan locked: " + selection.LockImage.activeSelf);
selection.Next();
PlayerLoop.Run(0.1f);

Debug.Log("# Level selection, with level 1 played: level 1");
Debug.Log("Level 02 open: " + Find<UnityEngine.UI.Button>("02").interactable + ", 03 open: " + Find<UnityEngine.UI.Button>("03").interactable);
Find<LevelController>("LevelController").LoadLevel(1);
PlayerLoop.Run(1);

Debug.Log("# GamePlay: traffic and a pedestrian move");
GameManager manager = Find<GameManager>("GameManager");
// PlayerSelection.counter picks one of the three hands; an index outside 0 to 2 would throw.
GameObject hand = new[] { manager._1hand, manager._2hand, manager._3hand }[PlayerSelection.counter];
GameObject walker = GameObject.Find("Pedestrian");
// A clone's root is named Car(Clone), while its body child keeps the name CarBody used below.
Vector3 was = GameObject.Find("Car(Clone)").transform.position;
PlayerLoop.Run(1);
Debug.Log("Car moved from " + was + " to " + GameObject.Find("Car(Clone)").transform.position + ", pedestrian at " + walker.transform.position);
for (int type = 0; type < 3; type++)
{
    manager.Click_On_Attack(type);
    PlayerLoop.Run(1.1f);
    GameObject body = GameObject.Find(type == 2 ? "VanBody" : "CarBody");
    // Sends OnCollisionEnter to every script on the hand, with the body's collider and position as
    // the contact.
    Collide(hand, body);
    Debug.Log("Attack " + type + ": car velocity " + body.GetComponent<Rigidbody>().velocity + ", hand on: " + hand.activeSelf);
    PlayerLoop.Run(0.5f);
}
manager.Click_On_Attack(0);
PlayerLoop.Run(1.1f);
Collide(hand, GameObject.Find("Wall"));
Debug.Log("Wall hit, hand on: " + hand.activeSelf);
PlayerLoop.Run(0.5f);
manager.Click_On_throw();
PlayerLoop.Run(0.1f);
GameObject carBody = GameObject.Find("CarBody");
Collide(hand, carBody);
// The body's parent is the car root, so this is true once the root sits under the hand.
Debug.Log("Grabbed, car under the hand: " + (carBody.transform.parent.parent == hand.transform));
PlayerLoop.Run(0.5f);
Debug.Log("Thrown: car velocity " + carBody.GetComponent<Rigidbody>().velocity);
carBody.SendMessage("OnTriggerEnter", hand.GetComponent<Collider>());
// Transform enumerates only direct children, so fires placed deeper are not counted.
Debug.Log("Fires on the car: " + carBody.transform.Cast<Transform>().Count(t => t.name == "Fire(Clone)"));
GameObject.Find("Player").transform.position = walker.transform.position + new Vector3(2, 0, 0);
PlayerLoop.Run(0.1f);
Debug.Log("Pedestrian near the Player, in shock: " + walker.GetComponent<Animator>().GetBool("Shock"));
GameObject.Find("Player").transform.position = new Vector3(0, 0, 0);
manager.Click_On_Attack(1);
PlayerLoop.Run(1.1f);
Collide(hand, walker);
// Four seconds are 256 frames, so any Destroy due within them has run, and Find then gives null.
PlayerLoop.Run(4);
Debug.Log("Pedestrian hit, still there: " + (GameObject.Find("Pedestrian") != null));
