// Stand-in for the Unity engine (UnityEngine.Advertisements): the result an ad reports.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
}
