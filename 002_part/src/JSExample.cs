/*
 * Shows a grid of eight buttons that post either plain text or text with a fresh screenshot to
 * Twitter, Facebook, Sina Weibo or Tencent Weibo through EasySocial. When a network is
 * unavailable, the button only writes a log line. Screenshot posts capture the screen, resolve the
 * file path, and then hand the post to a coroutine that waits for the file before sending. Result
 * callbacks for all four networks are attached only while the component is enabled, and they just
 * log what they receive.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class JSExample : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnEnable()
	{
		// Each handler added here is removed in OnDisable, so a disabled or destroyed component
		// stops receiving results and is not subscribed twice when it is enabled again.
		EasySocial.facebookPostEvent += FacebookEvent;
		EasySocial.twitterPostEvent += TwitterEvent;
		EasySocial.sinaWeiboPostEvent += SWEvent;
		EasySocial.tencentWeiboPostEvent += TWEvent;
	}

	public virtual void OnDisable()
	{
		EasySocial.facebookPostEvent -= FacebookEvent;
		EasySocial.twitterPostEvent -= TwitterEvent;
		EasySocial.sinaWeiboPostEvent -= SWEvent;
		EasySocial.tencentWeiboPostEvent -= TWEvent;
	}

	public virtual void OnGUI()
	{
		// The buttons form two columns, each half the screen wide, and four rows spaced 110 pixels
		// apart. On a 1080-pixel-wide screen each button is 540 wide, with rows at y 0, 110, 220
		// and 330.
		int width = Screen.width / 2;
		int btnHeight = 100;
		int space = 10;
		if (GUI.Button(new Rect(0f, 0f, width, btnHeight), "Post text to twitter"))
		{
			// Availability is checked before every post; when the check is false, nothing is sent
			// and only a log line is written.
			if (EasySocial.CanPostToTwitter())
			{
				EasySocial.PostToTwitter("EasySocial post to twitter.", null, null);
			}
			else
			{
				Debug.Log("Cannot post to twitter. Check device settings");
			}
		}
		if (GUI.Button(new Rect(width, 0f, width, btnHeight), "Post text + screenshot to twitter"))
		{
			if (EasySocial.CanPostToTwitter())
			{
				string screenshotname = "SS";
				Application.CaptureScreenshot(screenshotname);
				string path = EasySocial.CompletePathForScreenshot(screenshotname);
				// The lambda captures path, so the deferred post sends exactly the file the
				// coroutine waits for. Every screenshot button reuses the same name, so each
				// capture replaces the previous one.
				StartCoroutine(PostWhenSaved(path, delegate { EasySocial.PostToTwitter("EasySocial post to twitter with screenshot.", path, "http://socialsample.example"); }));
			}
			else
			{
				Debug.Log("Cannot post to twitter. Check device settings");
			}
		}
		if (GUI.Button(new Rect(0f, btnHeight + space, width, btnHeight), "Post text to facebook"))
		{
			if (EasySocial.CanPostToFacebook())
			{
				EasySocial.PostToFacebook("EasySocial post to facebook.", null, "http://socialsample.example");
			}
			else
			{
				Debug.Log("Cannot post to facebook. Check device settings");
			}
		}
		if (GUI.Button(new Rect(width, btnHeight + space, width, btnHeight), "Post text + screenshot to facebook"))
		{
			if (EasySocial.CanPostToFacebook())
			{
				string screenshotname = "SS";
				Application.CaptureScreenshot(screenshotname);
				string path = EasySocial.CompletePathForScreenshot(screenshotname);
				StartCoroutine(PostWhenSaved(path, delegate { EasySocial.PostToFacebook("EasySocial post to facebook with screenshot.", path, "http://socialsample.example"); }));
			}
			else
			{
				Debug.Log("Cannot post to facebook. Check device settings");
			}
		}
		// The third row starts at 2 × 110 = 220.
		int y = (btnHeight + space) * 2;
		if (GUI.Button(new Rect(0f, y, width, btnHeight), "Post text to SinaWeibo"))
		{
			if (EasySocial.CanPostToSinaWeibo())
			{
				EasySocial.PostToSinaWeibo("EasySocial post to SinaWeibo.", null, "http://socialsample.example");
			}
			else
			{
				Debug.Log("Cannot post to SinaWeibo. Check device settings");
			}
		}
		if (GUI.Button(new Rect(width, y, width, btnHeight), "Post text + screenshot to SinaWeibo"))
		{
			if (EasySocial.CanPostToSinaWeibo())
			{
				string screenshotname = "SS";
				Application.CaptureScreenshot(screenshotname);
				string path = EasySocial.CompletePathForScreenshot(screenshotname);
				StartCoroutine(PostWhenSaved(path, delegate { EasySocial.PostToSinaWeibo("EasySocial post to SinaWeibo with screenshot.", path, "http://socialsample.example"); }));
			}
			else
			{
				Debug.Log("Cannot post to SinaWeibo. Check device settings");
			}
		}
		// The fourth row starts at 3 × 110 = 330.
		y = (btnHeight + space) * 3;
		if (GUI.Button(new Rect(0f, y, width, btnHeight), "Post text to TencentWeibo"))
		{
			if (EasySocial.CanPostToTencentWeibo())
			{
				EasySocial.PostToTencentWeibo("EasySocial post to TencetWeibo.", null, "http://socialsample.example");
			}
			else
			{
				Debug.Log("Cannot post to TencentWeibo. Check device settings");
			}
		}
		if (GUI.Button(new Rect(width, y, width, btnHeight), "Post text + screenshot to TencentWeibo"))
		{
			if (EasySocial.CanPostToTencentWeibo())
			{
				string screenshotname = "SS";
				Application.CaptureScreenshot(screenshotname);
				string path = EasySocial.CompletePathForScreenshot(screenshotname);
				StartCoroutine(PostWhenSaved(path, delegate { EasySocial.PostToTencentWeibo("EasySocial post to TencentWeibo with screenshot.", path, "http://socialsample.example"); }));
			}
			else
			{
				Debug.Log("Cannot post to TencentWeibo. Check device settings");
			}
		}
	}

	/// <summary>
	/// The capture is written only at the end of the frame, so the previous file is removed and the
	/// post waits until the new one is there.
	/// </summary>
	public virtual IEnumerator PostWhenSaved(string path, Action post)
	{
		// Deleting first means an older file with the same name cannot satisfy the existence
		// check. File.Delete does nothing when the file is absent. The loop then checks once per
		// frame.
		File.Delete(path);
		while (!File.Exists(path))
		{
			yield return null;
		}
		post();
	}

	/// <summary>
	/// All four handlers only log the SocialResult through its string conversion.
	/// </summary>
	public virtual void FacebookEvent(SocialResult result)
	{
		Debug.Log("FB event result: " + result);
	}

	public virtual void TwitterEvent(SocialResult result)
	{
		Debug.Log("twitter event result: " + result);
	}

	public virtual void SWEvent(SocialResult result)
	{
		Debug.Log("SW event result: " + result);
	}

	public virtual void TWEvent(SocialResult result)
	{
		Debug.Log("TW event result: " + result);
	}
}
