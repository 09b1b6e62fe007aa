/*
 * Toggles ReplayKit screen recording on press. The button shows the stop sprite while recording
 * and the record sprite otherwise, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayKitRecordButton : MonoBehaviour 
{
	public Image image;
	public Sprite recordSprite;
	public Sprite stopSprite;

	void Awake () 
	{
		HandleImage();
	}
	
	void Update () 
	{
		image.sprite = ReplayKit.IsRecording() ? stopSprite : recordSprite;
	}

	public void Press()
	{
		if(ReplayKit.IsRecording())
			StopRecording();
		else
			StartRecording();
	}

	void StopRecording()
	{
		ReplayKit.StopRec();
	}

	void StartRecording()
	{
		ReplayKit.StartRec();
	}

	void HandleImage()
	{
		image.sprite = ReplayKit.IsRecording() ? stopSprite : recordSprite;
	}
}
