// Stand-in for the ReplayKit screen recording plug-in (no recording: only the recording flag).
public static class ReplayKit
{
	static bool recording;

	/// <summary>Called by Host.Reset.</summary>
	static void HostReset()
	{
		recording = false;
	}

	public static bool IsRecording()
	{
		return recording;
	}

	public static void StartRec()
	{
		recording = true;
	}

	public static void StopRec()
	{
		recording = false;
	}
}
