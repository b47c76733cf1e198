// Stand-in for the phone's own services: the share sheet prints what it is handed, and the rooting
// check reports an unrooted phone.
using System;

public static class Phone
{
	public static string lastShared;

	public static void Share(string via, string text)
	{
		lastShared = text;
		Console.WriteLine("share (" + via + "): " + text);
	}

	public static bool IsRooted() { return false; }
}
