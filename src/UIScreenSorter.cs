/*
 * Keeps the open UI screens in drawing order. A screen is drawn above every screen of a lower
 * sorting order and, within one order, above the screens placed before it. GetScreenSortingOrder
 * gives the order of the open screen loaded from a path (so a screen can put others just above
 * itself), BringToTop raises a screen above all others, and GetBackButtonReceiver picks the
 * top-most active screen that listens for the back button.
 */
public static class UIScreenSorter
{
	private static int _placedScreens;

	/// <summary>
	/// The sorting order of the open screen loaded from the path; a screen that is not open would
	/// be placed at the base order, 0.
	/// </summary>
	public static int GetScreenSortingOrder(string path)
	{
		foreach (var entity in Pools.meta.GetEntities(MetaMatcher.UIScreenConfiguration))
		{
			if (entity.uIScreenConfiguration.path == path && entity.hasUIScreen && entity.uIScreen.instance != null)
				return entity.uIScreen.instance.sortingOrder;
		}
		return 0;
	}

	internal static void SetSortingOrder(UIScreen screen, int sortingOrder)
	{
		screen.sortingOrder = sortingOrder;
		screen.stackIndex = ++_placedScreens;
	}

	internal static void BringToTop(UIScreen screen)
	{
		var topOrder = screen.sortingOrder;
		foreach (var entity in Pools.meta.GetEntities(MetaMatcher.UIScreen))
		{
			var other = entity.uIScreen.instance;
			if (other != null && other.sortingOrder > topOrder)
				topOrder = other.sortingOrder;
		}
		SetSortingOrder(screen, topOrder);
	}

	public static UIScreen GetBackButtonReceiver()
	{
		UIScreen receiver = null;
		foreach (var entity in Pools.meta.GetEntities(MetaMatcher.UIScreen))
		{
			var screen = entity.uIScreen.instance;
			if (screen != null && screen.onAndroidBackButton != null && screen.gameObject.activeInHierarchy
			    && (receiver == null || IsAbove(screen, receiver)))
			{
				receiver = screen;
			}
		}
		return receiver;
	}

	private static bool IsAbove(UIScreen screen, UIScreen other)
	{
		return screen.sortingOrder != other.sortingOrder
			? screen.sortingOrder > other.sortingOrder
			: screen.stackIndex > other.stackIndex;
	}
}
