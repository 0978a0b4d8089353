// Stand-in of the ad banner view, outside code: it only holds whether it is shown.
public static class AdView
{
	public static bool visible;
	public static void Hide() { visible = false; }
}
