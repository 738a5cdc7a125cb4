// Stand-in for the build-parameters library (com.pygmymonkey.tools), which no registry serves: the
// platform and store of this build, Android on Google Play unless a host sets otherwise.
namespace com.pygmymonkey.tools
{
	public class AppParameters
	{
		public static readonly AppParameters Get = new AppParameters();

		public string platformType = "Android";
		public string distributionPlatform = "GooglePlay";
	}
}
