// Stand-in for Unity: the UI's texts and buttons.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
	
	//What a click does is set by the scene
	public class Button : Behaviour {
		public System.Action onClick;
	}
}
