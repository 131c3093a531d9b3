/*
 * Base for the host-driven tests: EngineTest's constructor resets the engine before this one
 * starts the host. Run passes command lines to Host.Do in order, and the static properties look up
 * the live objects the asserts inspect.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The scenes as example/ builds them, driven by the example's own commands.
public abstract class GameTest : EngineTest
{
    protected GameTest() => Host.Start();

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Do(line);
    }
    protected static void ToLevel1() => Run("wait 2.1", "tap Start", "tap Level1");
    /// <summary>
    /// Both runners take their diamonds and reach their doors, then one second passes, after which
    /// Job11 expects the victory panel.
    /// </summary>
    protected static void Win() => Run("touch DiamondBlue", "touch DiamondGreen", "touch DoorBlue", "tap Swap", "touch DiamondRed", "touch DoorRed", "wait 1");

    protected static GameUI UI => Object.FindObjectOfType<GameUI>();
    protected static DataManager Data => DataManager.Instance;
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    protected static bool Shown(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static bool Playing(string name, string state) => GameObject.Find(name).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    protected static string[] Sounds => Object.FindObjectOfType<AudioSource>().played.Select(clip => clip.name).ToArray();
}
