// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		public ColorBlock colors = new ColorBlock { normalColor = Color.white };
	}
}
