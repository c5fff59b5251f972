// Stand-ins for the ad plug-in's AdSize and AdRequest: empty, since the ad interface only names them.
namespace GoogleMobileAds.Api
{
	public class AdSize { }
	public class AdRequest { }
}
