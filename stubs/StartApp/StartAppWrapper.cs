// Stand-in for the StartApp ad SDK: no ad service here, so each call says what the service would do.
namespace StartApp {
	public static class StartAppWrapper {
		public static void loadAd () {
			System.Console.WriteLine("ad: the next ad is loaded");
		}

		public static void showAd () {
			System.Console.WriteLine("ad: the loaded ad is shown");
		}
	}
}
