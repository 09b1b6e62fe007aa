// Stand-in for VoxelBusters Native Plugins' sharing (no share sheet: requests are recorded and the completion called at once).
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
	public class ShareSheet
	{
		/// <summary>Stand-in only: true once AttachScreenShot was called.</summary>
		public bool screenShotAttached;

		public void AttachScreenShot()
		{
			screenShotAttached = true;
		}
	}

	public static class NPBinding
	{
		public static readonly Internal.UI UI = new Internal.UI();
		public static readonly Internal.Sharing Sharing = new Internal.Sharing();

		/// <summary>Called by Host.Reset.</summary>
		static void HostReset()
		{
			Sharing.shownSheets.Clear();
		}
	}
}

namespace VoxelBusters.NativePlugins.Sharing
{
	public enum eShareResult { CLOSED }

	public delegate void SharingCompletion(eShareResult _result);
}

namespace VoxelBusters.NativePlugins.Internal
{
	using VoxelBusters.NativePlugins.Sharing;

	public class UI
	{
		/// <summary>No popover here: nothing to point.</summary>
		public void SetPopoverPointAtLastTouchPosition()
		{
		}
	}

	public class Sharing
	{
		/// <summary>Stand-in only: every sheet shown, in order.</summary>
		public List<ShareSheet> shownSheets = new List<ShareSheet>();

		/// <summary>Records the sheet and reports it closed.</summary>
		public void ShowView(ShareSheet _shareSheet, SharingCompletion _onCompletion)
		{
			shownSheets.Add(_shareSheet);
			if (_onCompletion != null)
				_onCompletion(eShareResult.CLOSED);
		}
	}
}
