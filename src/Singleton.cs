/*
 * Gives the one T of the game: the first call to Instance makes a GameObject holding a T and keeps
 * it across scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject holder = new GameObject("(singleton) " + typeof(T).Name);
				instance = holder.AddComponent<T>();
				DontDestroyOnLoad(holder);
			}
			return instance;
		}
	}
}
