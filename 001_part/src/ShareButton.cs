/*
 * Opens the native share sheet with a screenshot attached, anchoring its popover at the last touch
 * position.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Internal;
using VoxelBusters.NativePlugins.Sharing;

public class ShareButton : MonoBehaviour {
	public void Share() {
		ShareSheet shareSheet = new ShareSheet();
		shareSheet.AttachScreenShot();
		NPBinding.UI.SetPopoverPointAtLastTouchPosition();
		NPBinding.Sharing.ShowView(shareSheet, FinishedSharing);
	}

	void FinishedSharing(eShareResult _result) {
		
	}
}
