/*
 * Reports promoId to AnalyticsEvents, calls DataManager.SBRPromoActivated, then opens the shared
 * static url.
 */
using UnityEngine;

public class PromoButton : MonoBehaviour {

    public static string url = "https://play.google.com/store/apps/details?id=com.example.promogame";
    public string promoId;

    public void OpenPromotion()
    {
        AnalyticsEvents.PromotionActivated(promoId);
        DataManager.SBRPromoActivated();
        Application.OpenURL(url);
    }

}
