// A plain stand-in for Unity's UI, scene management and TextMesh Pro, with only what the game's scripts and the host call.
using System;

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			event Action calls;
			public void AddListener(Action call) => calls += call;
			public void Invoke() => calls?.Invoke();
		}
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Slider : Component
	{
		public float value;
	}

	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	// at the end of the frame the loaded scenes give way to the named one, built by the host
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.next = sceneName;
		public static void LoadSceneAsync(string sceneName) => Engine.next = sceneName;
		public static void UnloadSceneAsync(string sceneName) => Engine.unloading.Add(sceneName);
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.Component
	{
		public string text;
	}
}
