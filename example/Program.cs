// The start: does the Unity player's part for the scripts. Builds each scene in code, as its scene file
// would wire it (names and wiring only, no art), sends Awake, Start and Update, and presses buttons by name.
// dotnet run --project example -- [key=value ...] Scene [Method | key=value | Scene ...]
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the game scripts from the command line. The static scene field and the SceneManager hook
/// are shared by every call to Main and Press, and so are the stub's PlayerPrefs and object list,
/// so state carries over between calls in one process.
/// </summary>
public static class Program
{
    /// <summary>
    /// Name of the scene Build last made. Frame prints it and the tests read it to see where a
    /// press led.
    /// </summary>
    public static string scene;

    /// <summary>
    /// Hooks Build in before the first LoadScene. Without it, LoadScene would call a null delegate
    /// and throw.
    /// </summary>
    static Program()
    {
        SceneManager.build = Build;
    }

    /// <summary>
    /// Arguments run in order. A key=value pair sets PlayerPrefs at the point it appears, so a pair
    /// after a scene name only affects later presses or scenes. The first bare word opens a scene
    /// and each later one is pressed; for example "TotalEarning=300 Auto=2 Garage" stores two ints
    /// and then opens Garage.
    /// </summary>
    public static void Main(string[] args)
    {
        bool opened = false;
        foreach (string arg in args)
        {
            // Splitting into at most two parts lets a value contain '=': "a=b=c" gives key "a" and
            // value "b=c". A word with no '=' gives one part and falls through to open or press.
            string[] entry = arg.Split('=', 2);
            if (entry.Length == 2)
            {
                // Numbers are stored as ints and everything else as strings, so "unityAd=1" is an
                // int and "GameOver=Crashed" is a string. A script that reads a key with the other
                // getter gets 0 or "".
                if (int.TryParse(entry[1], out int value))
                    PlayerPrefs.SetInt(entry[0], value);
                else
                    PlayerPrefs.SetString(entry[0], entry[1]);
                continue;
            }
            // The flag is local, so every call to Main opens its first bare word as a scene, even
            // if an earlier call left one open.
            if (opened)
                Press(arg);
            else
                Open(arg);
            opened = true;
        }
    }

    /// <summary>
    /// One frame after loading, so every active script gets a single Update and the new scene is
    /// printed.
    /// </summary>
    public static void Open(string name)
    {
        SceneManager.LoadScene(name);
        Frame();
    }

    // As a Button's OnClick would; opens the scene of that name when no script has the method.
    public static void Press(string method)
    {
        // Looks only at scripts on active objects, in the stub's object order, and the first
        // script with a match wins. DeclaredOnly skips inherited methods; overloads of one name
        // make GetMethod throw, and a method that takes parameters fails when invoked with none.
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo onClick = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (onClick != null)
            {
                onClick.Invoke(script, null);
                Frame();
                return;
            }
        }
        // A word that no script answers is taken as a scene name; an unknown name ends in Build's
        // ArgumentException.
        Open(method);
    }

    /// <summary>
    /// Advances one frame, then prints the scene, the time scale, every PlayerPrefs entry in key
    /// order, and each active object with its text and whether its button can be pressed.
    /// </summary>
    static void Frame()
    {
        MonoBehaviour.Frame();
        Console.WriteLine("scene " + scene + ", timeScale " + Time.timeScale);
        Console.WriteLine("  PlayerPrefs: " + string.Join(" ", PlayerPrefs.entries.Select(e => e.Key + "=" + e.Value)));
        // Objects hidden directly or through a hidden parent are left out of the listing.
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
        {
            Text text = o.GetComponent<Text>();
            Button button = o.GetComponent<Button>();
            Console.WriteLine("  " + o.name + (text != null ? " \"" + text.text + "\"" : "") + (button != null ? (button.interactable ? " [pressable]" : " [not pressable]") : ""));
        }
    }

    /// <summary>
    /// LoadScene calls this after clearing the old objects and before Awake and Start, so every
    /// field assigned here is already set when the scripts wake.
    /// </summary>
    static void Build(string name)
    {
        scene = name;
        switch (name)
        {
            case "Menu":
                Make<MenuManager>("MenuManager")._Loading = Hidden("_Loading");
                Make<AdMobCall>("AdMobCall");
                Make<chartboostcall>("chartboostcall");
                break;
            case "Garage":
                Garage_Manager garage = Make<Garage_Manager>("Garage_Manager");
                garage._Container = Group("_Container", "AutoMobile", 3);
                // Group hides every child, so the first vehicle is the only one shown at the
                // start.
                garage._Container.transform.GetChild(0).gameObject.SetActive(true);
                garage._Buy = new GameObject("_Buy");
                garage._Next = new GameObject("_Next", typeof(Button));
                // The Animation goes on the same object as the Text, ahead of it in the component
                // list.
                garage._TotalEarning = Make<Text>("_TotalEarning", typeof(Animation));
                garage._Curent_Auto_Price = Make<Text>("_Curent_Auto_Price");
                garage._Loading = Hidden("_Loading");
                garage.cameraclose = new GameObject("cameraclose");
                garage._Specs = new GameObject("_Specs");
                break;
            // The scene has no objects, so any press there can only open another scene.
            case "EpisodeSelection":
                break;
            case "Episode1":
                GameManager game = Make<GameManager>("GameManager");
                game._Pickup_Stops = Group("_Pickup_Stops", "Pickup", 3);
                game._Drop_Stops = Group("_Drop_Stops", "Drop", 11);
                game._Limos = Group("_Limos", "AutoMobile", 3);
                game._Pause_Screen = Hidden("_Pause_Screen");
                game.Loading = Hidden("Loading");
                Make<TimeScript>("TimeScript");
                Make<LookTar>("LookTar");
                break;
            case "GameOver":
                GameOver gameOver = Make<GameOver>("GameOver");
                gameOver._Episode_Completed = Hidden("_Episode_Completed");
                gameOver._Episode_Failed = Hidden("_Episode_Failed");
                gameOver.Next = Make<Button>("Next");
                // The Next button starts not pressable.
                gameOver.Next.interactable = false;
                gameOver._Total_Earning = Make<Text>("_Total_Earning");
                gameOver.Earning = Make<Text>("Earning");
                gameOver.Loading = Hidden("Loading");
                break;
            default:
                throw new ArgumentException("No scene named " + name);
        }
    }

    /// <summary>
    /// The extra component types are added first and T last; the T component is returned.
    /// </summary>
    static T Make<T>(string name, params Type[] others) where T : Component
    {
        return new GameObject(name, others).AddComponent<T>();
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    // A parent with hidden children named prefix0, prefix1, ...
    static GameObject Group(string name, string prefix, int count)
    {
        GameObject group = new GameObject(name);
        for (int i = 0; i < count; i++)
            Hidden(prefix + i).transform.SetParent(group.transform);
        return group;
    }
}
