using System.Reflection;
using UnityEngine;

// The host's builders: for each scene the few objects its scripts read, with their fields wired as the
// Inspector would. Art is left out.
public static class Scenes {
	public static void Register()
	{
		Engine.Scenes["Splash"] = () => Make("Splash").AddComponent<splash>();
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

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}
}
