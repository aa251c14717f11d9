// Does the Unity player's part for src/: builds the scene, runs a frame for each input line
// and prints what the scene does.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

Audio audio = new GameObject().AddComponent<Audio>();
string[] layers = { "Intro", "MainLoop", "Alert", "Hidden" };
AudioSource[] sources = new AudioSource[layers.Length];
// Each layer name is an Audio field, private ones too, set by reflection as scene loading would;
// the order fixes which index the print reads.
for (int i = 0; i < layers.Length; i++)
{
    sources[i] = new GameObject().AddComponent<AudioSource>();
    Engine.Serialize(audio, layers[i], sources[i]);
}
// Only the intro gets a finite clip, three frames, so only it can run out.
sources[0].frames = 3;
new GameObject().AddComponent<Manager>();
Controller controller = new GameObject().AddComponent<Controller>();
controller.navMeshAgent = controller.gameObject.AddComponent<NavMeshAgent>();
controller.goal = new GameObject();

string line;
for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
{
    // Exactly three numbers move the goal, for example "1 0 2 k" gives (1, 0, 2) plus K; other
    // counts leave it in place.
    float[] numbers = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Where(word => float.TryParse(word, out _)).Select(float.Parse).ToArray();
    if (numbers.Length == 3)
        controller.goal.transform.position = new Vector3(numbers[0], numbers[1], numbers[2]);
    // Each J, K or L in either case becomes a key press, repeats included.
    KeyCode[] keys = line.ToUpper().Where(c => c is 'J' or 'K' or 'L').Select(c => Enum.Parse<KeyCode>(c.ToString())).ToArray();
    Engine.Frame(keys);
    Console.WriteLine($"{frame}: intro {(sources[0].gameObject.activeSelf ? "on" : "off")}, main {sources[1].volume:0.00}, alert {sources[2].volume:0.00}, hidden {sources[3].volume:0.00}, agent to {controller.navMeshAgent.destination}");
}
