using UnityEngine;

/// <summary>
/// The loading scene: goes on to load_scene.
/// </summary>
public class Loading : MonoBehaviour
{
	public static string load_scene;

	void Start()
	{
		Application.LoadLevel(load_scene);
	}
}
