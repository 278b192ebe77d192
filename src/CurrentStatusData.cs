using UnityEngine;

// Controla e salva o estado atual em que a aplicação está. Se é direct channel, windowing ou cross fader.
public class CurrentStatusData : MonoBehaviour
{
	public static CurrentStatusData instance;

	public Type_CurrentScreen currentScreen;

	void Awake()
	{
		// The app opens on direct channel manipulation.
		currentScreen = Type_CurrentScreen.directChannelManipulation;
		instance = this;
	}

    /// <summary>
    /// Gets the current screen.
    /// </summary>
    /// <returns>The current screen.</returns>
    public Type_CurrentScreen GetCurrentScreen()
	{
		return currentScreen;
	}

    /// <summary>
    /// Sets the current screen.
    /// </summary>
    /// <param name="currentScreen">Current screen.</param>
    public void SetCurrentScreen(Type_CurrentScreen currentScreen)
	{
		this.currentScreen = currentScreen;
	}

    /// <summary>
    /// Sets the current screen.
    /// </summary>
    /// <param name="currentScreen">Current screen.</param>
    public void SetCurrentScreen(int currentScreen)
	{
		// Integer overload for UI events that cannot pass an enum. The cast does not check the
		// range.
		this.currentScreen = (Type_CurrentScreen)currentScreen;
	}
}
