// Stand-in for the Android plugin's device calls: the rating page is not opened, only named.
using System;

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url) { Console.WriteLine("Opening the rating page " + url); }
}
