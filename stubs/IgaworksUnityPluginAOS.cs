// Stand-in for the IGAWorks analytics plug-in: it only logs.
using UnityEngine;

public class IgaworksUnityPluginAOS
{
	public static class Common
	{
		public static void startSession() { Debug.Log("analytics: session start"); }
		public static void endSession() { Debug.Log("analytics: session end"); }
	}

	public static class Adbrix
	{
		public static void firstTimeExperience(string name) { Debug.Log("analytics: first time " + name); }
	}
}
