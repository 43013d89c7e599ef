/// <summary>
/// The first call shows the Android promotion; later calls return early because of the static
/// counter.
/// </summary>
public class TelbetorPromo
{
	private static int showCount = 0;
	public static void RequestTelbetorPromo() {
	    if (showCount != 0) return;
	    showCount++;
		TelbetorPromotionAndroid.Show ();
	}

}
