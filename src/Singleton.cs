using UnityEngine;

/// <summary>
/// Base of the scene's one-of-a-kind components. Instance finds the object already in the scene, or
/// makes one on a new GameObject named after the type. Nothing here runs in Awake, so subclasses
/// may declare their own private Awake.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	/// <summary>
	/// A destroyed instance compares equal to null, so the next call finds or makes a fresh one.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
