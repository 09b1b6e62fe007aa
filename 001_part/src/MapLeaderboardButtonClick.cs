/*
 * Passes the pointer down and up events of this UI element to the level button's pressed state for
 * the leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapLeaderboardButtonClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler 
{
	public LevelButton levelButton;

	public void OnPointerDown (PointerEventData eventData)
	{
		levelButton.SetLeaderboardPressed (true);
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		levelButton.SetLeaderboardPressed (false);
	}
}
