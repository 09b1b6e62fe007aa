// Stand-in for the EasySocial sharing plug-in (nothing is posted: posts are recorded and the matching event raised).
using System.Collections.Generic;
using System.IO;

public enum SocialResult { Success }

public delegate void FacebookPostEventHandler(SocialResult result);
public delegate void TwitterPostEventHandler(SocialResult result);
public delegate void SinaWeiboPostEventHandler(SocialResult result);
public delegate void TencentWeiboPostEventHandler(SocialResult result);

public static class EasySocial
{
	public static event FacebookPostEventHandler facebookPostEvent;
	public static event TwitterPostEventHandler twitterPostEvent;
	public static event SinaWeiboPostEventHandler sinaWeiboPostEvent;
	public static event TencentWeiboPostEventHandler tencentWeiboPostEvent;

	/// <summary>Stand-in only: every post in order; network is "Facebook", "Twitter", "SinaWeibo" or "TencentWeibo".</summary>
	public static List<(string network, string text, string imagePath, string url)> Posts = new List<(string network, string text, string imagePath, string url)>();

	/// <summary>Called by Host.Reset.</summary>
	static void HostReset()
	{
		Posts.Clear();
		facebookPostEvent = null;
		twitterPostEvent = null;
		sinaWeiboPostEvent = null;
		tencentWeiboPostEvent = null;
	}

	public static bool CanPostToFacebook() { return true; }
	public static bool CanPostToTwitter() { return true; }
	public static bool CanPostToSinaWeibo() { return true; }
	public static bool CanPostToTencentWeibo() { return true; }

	public static void PostToFacebook(string text, string imagePath, string url)
	{
		Posts.Add(("Facebook", text, imagePath, url));
		if (facebookPostEvent != null)
			facebookPostEvent(SocialResult.Success);
	}

	public static void PostToTwitter(string text, string imagePath, string url)
	{
		Posts.Add(("Twitter", text, imagePath, url));
		if (twitterPostEvent != null)
			twitterPostEvent(SocialResult.Success);
	}

	public static void PostToSinaWeibo(string text, string imagePath, string url)
	{
		Posts.Add(("SinaWeibo", text, imagePath, url));
		if (sinaWeiboPostEvent != null)
			sinaWeiboPostEvent(SocialResult.Success);
	}

	public static void PostToTencentWeibo(string text, string imagePath, string url)
	{
		Posts.Add(("TencentWeibo", text, imagePath, url));
		if (tencentWeiboPostEvent != null)
			tencentWeiboPostEvent(SocialResult.Success);
	}

	/// <summary>Where a screenshot saved under this name would be: the temp folder.</summary>
	public static string CompletePathForScreenshot(string name)
	{
		return Path.Combine(Path.GetTempPath(), name);
	}
}
