// Stand-in for the Unity engine's UI: the members that src/ calls, and Button.onClick.Invoke for a click.
using System;

namespace UnityEngine.UI;

public class Text : Component { public string text; }
public class Image : Component { public Sprite sprite; }
public class Button : Component {
	public ButtonClickedEvent onClick = new ButtonClickedEvent();
	public class ButtonClickedEvent {
		Action listeners;
		public void AddListener(Action call) => listeners += call;
		public void Invoke() => listeners?.Invoke();
	}
}
