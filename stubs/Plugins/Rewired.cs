// Stand-in for the Rewired input plug-in (no devices: the host sets each player's buttons and axes).
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper();

		/// <summary>Called by Host.Reset.</summary>
		static void HostReset()
		{
			players.byId.Clear();
		}

		public sealed class PlayerHelper
		{
			internal Dictionary<int, Player> byId = new Dictionary<int, Player>();

			/// <summary>Made on first request, so the host may set input before the game asks.</summary>
			public Player GetPlayer(int playerId)
			{
				Player player;
				if (!byId.TryGetValue(playerId, out player))
					byId[playerId] = player = new Player();
				return player;
			}
		}
	}

	public class Player
	{
		class ButtonState
		{
			public bool held;
			/// <summary>The frame after the last change: the only frame Down or Up is true.</summary>
			public int edgeFrame = -1;
		}

		Dictionary<string, ButtonState> buttons = new Dictionary<string, ButtonState>();
		Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>Stand-in only: holds or releases a button; Down/Up are true during the next frame only.</summary>
		public void SetButton(string actionName, bool held)
		{
			ButtonState state = Button(actionName);
			if (state.held == held)
				return;
			state.held = held;
			state.edgeFrame = Time.frameCount + 1;
		}

		/// <summary>Stand-in only: the value GetAxis returns until set again.</summary>
		public void SetAxis(string actionName, float value)
		{
			axes[actionName] = value;
		}

		public bool GetButton(string actionName)
		{
			return Button(actionName).held;
		}

		public bool GetButtonDown(string actionName)
		{
			ButtonState state = Button(actionName);
			return state.held && state.edgeFrame == Time.frameCount;
		}

		public bool GetButtonUp(string actionName)
		{
			ButtonState state = Button(actionName);
			return !state.held && state.edgeFrame == Time.frameCount;
		}

		public float GetAxis(string actionName)
		{
			float value;
			return axes.TryGetValue(actionName, out value) ? value : 0;
		}

		ButtonState Button(string actionName)
		{
			ButtonState state;
			if (!buttons.TryGetValue(actionName, out state))
				buttons[actionName] = state = new ButtonState();
			return state;
		}
	}
}
