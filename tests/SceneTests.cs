/*
 * Drives the Audio and Controller components through Engine frames and checks source volumes, the
 * intro's active state and the agent's destination. BuildAudio clears the static scene and wires
 * four sources into Audio with Serialize, so each test, and each rebuild inside one, starts fresh.
 * Frames steps with no keys pressed.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// One class: the stand-in's scene is static, and xunit runs a class's tests one by one.
public class SceneTests
{
    AudioSource intro, main, alert, hidden;

    // Builds the Audio scene as the game's scene would, with a 3-frame intro.
    void BuildAudio()
    {
        Engine.scene.Clear();
        Audio audio = new GameObject().AddComponent<Audio>();
        Engine.Serialize(audio, "Intro", intro = new GameObject().AddComponent<AudioSource>());
        Engine.Serialize(audio, "MainLoop", main = new GameObject().AddComponent<AudioSource>());
        Engine.Serialize(audio, "Alert", alert = new GameObject().AddComponent<AudioSource>());
        Engine.Serialize(audio, "Hidden", hidden = new GameObject().AddComponent<AudioSource>());
        // Audio was added first, so it steps before the intro decrements; the intro reaches zero
        // frames during frame three, and the test expects it switched off only after frame four.
        intro.frames = 3;
    }
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }
    /// <summary>
    /// Order is main, alert, hidden, matching the array asserts.
    /// </summary>
    float[] Volumes() => new[] { main.volume, alert.volume, hidden.volume };

    [Fact]
    public void IntroPlaysOnceThenKFadesAlertIn()
    {
        BuildAudio();
        Frames(3);
        Assert.True(intro.gameObject.activeSelf);
        Engine.Frame();
        Assert.False(intro.gameObject.activeSelf);
        Assert.Equal(new[] { 1f, 0f, 0f }, Volumes());

        Engine.Frame(KeyCode.K);
        // The test expects 0.05 per frame, counting the K frame: 0.10 after two, still below 1
        // after nineteen, full on the twentieth.
        Assert.Equal(0.05, alert.volume, 4);
        Engine.Frame(KeyCode.K);
        Assert.Equal(0.10, alert.volume, 4);
        Frames(17);
        Assert.True(alert.volume < 1);
        Engine.Frame();
        Assert.Equal(new[] { 1f, 1f, 0f }, Volumes());

        // K pressed while the intro plays must still leave main at full once the intro ends.
        BuildAudio();
        Engine.Frame(KeyCode.K);
        Frames(3);
        Assert.Equal(1f, main.volume);
    }

    [Fact]
    public void HiddenToMainFadesMainIn()
    {
        BuildAudio();
        Frames(4);
        Engine.Frame(KeyCode.L);
        Frames(20);
        Engine.Frame(KeyCode.J);
        // J fades main in from 0.05, reaching full nineteen frames later.
        Assert.Equal(0.05, main.volume, 4);
        Frames(19);
        Assert.Equal(new[] { 1f, 0f, 0f }, Volumes());
    }

    [Fact]
    public void NewestFadeOnASourceEndsTheOlder()
    {
        BuildAudio();
        Frames(4);
        Engine.Frame(KeyCode.K);
        Frames(3);
        Engine.Frame(KeyCode.L);
        Frames(3);
        Engine.Frame(KeyCode.J);
        Frames(20);
        // K, L and J three frames apart; only main ends up, so older fades stop when a newer one
        // starts.
        Assert.Equal(new[] { 1f, 0f, 0f }, Volumes());
    }

    [Fact]
    public void ControllerFollowsGoal()
    {
        Engine.scene.Clear();
        Controller controller = new GameObject().AddComponent<Controller>();
        controller.navMeshAgent = controller.gameObject.AddComponent<NavMeshAgent>();
        controller.goal = new GameObject();
        controller.goal.transform.position = new Vector3(1, 0, 2);
        Engine.Frame();
        Assert.Equal(new Vector3(1, 0, 2), controller.navMeshAgent.destination);
        controller.goal.transform.position = new Vector3(2, 0, 5);
        // A second move checks the destination follows on every frame, not only the first.
        Engine.Frame();
        Assert.Equal(new Vector3(2, 0, 5), controller.navMeshAgent.destination);
    }
}
