// Stand-in for the Google Mobile Ads type GoogleMobileAds.Api.AdSize (not its code): a banner's
// width and height.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		/// <summary> Full screen width (0 stands for "as wide as the screen"). </summary>
		public static readonly AdSize SmartBanner = new AdSize(0, 50);

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }
		public int Height { get; private set; }
	}
}
