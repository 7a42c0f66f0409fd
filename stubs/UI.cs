// Stand-in for the Unity engine's UI: images, texts, buttons and the canvas scaler keep state; a click runs the listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent
		{
			private readonly List<Action> listeners = new List<Action>();
			public void AddListener(Action call) { listeners.Add(call); }
			public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class CanvasScaler : MonoBehaviour
	{
		public float referencePixelsPerUnit = 100;
	}
}
