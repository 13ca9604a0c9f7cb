// Stand-in for the loading screen: keeps whether it is shown.
public static class LoadingScreen46
{
	public static bool shown;

	public static void show()
	{
		shown = true;
	}

	public static void hide()
	{
		shown = false;
	}
}
