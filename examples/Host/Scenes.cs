using System.Reflection;
using UnityEngine;

// The host's builders: for each scene the few objects its scripts read, with their fields wired as the
// Inspector would. Art is left out.
public static class Scenes {
	public static void Register()
	{
		Engine.Scenes["Splash"] = () => Make("Splash").AddComponent<splash>();
		Engine.Scenes["Main Menu"] = MainMenu;
		Engine.Scenes["Level Selection"] = LevelSelection;
	}

	static void MainMenu()
	{
		MainMenu menu = Make("Main Menu").AddComponent<MainMenu>();
		menu.loading = Make("Loading", null, false);
		menu.exitDialog = Make("Exit Dialog", null, false);
	}

	// The level buttons stand in front of the camera; the screen's centre (400, 240) is on its axis.
	static void LevelSelection()
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		LevelSelection selection = camera.AddComponent<LevelSelection>();
		selection.loading = Make("Loading", null, false);
		selection.backButton = Box("Back", -350, -200, 10);
		selection.levelButton = new UnityEngine.UI.Button[10];
		for (int i = 0; i < 10; i++)
		{
			GameObject button = Box("Level" + (i + 1), -300 + 150 * (i % 5), 100 - 200 * (i / 5), 10);
			selection.levelButton[i] = button.AddComponent<UnityEngine.UI.Button>();
			button.AddComponent<LevelSelectionButton>().maincamera = camera;
			Make("Lock", button);
		}
	}

	// Presses a button: calls the public method of that name on the first active behaviour that has it.
	public static void Press(string method, string argument = null)
	{
		foreach (GameObject o in Engine.Objects.ToArray())
			if (o.activeInHierarchy)
				foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
				{
					MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
					if (m != null)
					{
						m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new object[] { argument }, null);
						return;
					}
				}
		throw new System.ArgumentException("no active button " + method);
	}

	// The first component of that type in the scene, active or not.
	public static T Find<T>() where T : Component
	{
		foreach (GameObject o in Engine.Objects)
			if (o.GetComponent<T>() != null)
				return o.GetComponent<T>();
		return null;
	}

	static GameObject Box(string name, float x, float y, float z)
	{
		GameObject o = Make(name);
		o.transform.localPosition = new Vector3(x, y, z);
		o.AddComponent<BoxCollider>().size = new Vector3(100, 80, 1);
		return o;
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}
}
