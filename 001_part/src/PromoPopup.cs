/*
 * Shows a promo popup only when DataManager says so, sets the app store image for the current
 * language, and freezes time one second after appearing. Promote and Close both restore time and
 * hide the popup; CloseWithButton only starts the close animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromoPopup : MonoBehaviour
{
    public Animator animator;
    public Image appstoreImage;
    public LanguageAndSprite[] appstoreImages;
    void Awake()
    {
        bool show = DataManager.SBRPromoPopup();
        if (!show)
        {
            Close();
            return;
        }
        string lang = TranslationManager.Instance.language;
        for (int i = 0; i < appstoreImages.Length; i++)
        {
            if (appstoreImages[i].language == lang)
            {
                appstoreImage.sprite = appstoreImages[i].sprite;
                break;
            }
        }
        // If Close runs first, CancelInvoke keeps the freeze from happening later.
        Invoke("FreezeTime", 1.0f);
    }
    void FreezeTime()
    {
        Time.timeScale = 0.0f;
    }

    public void Promote()
    {
        DataManager.SBRPromoActivated();
        AnalyticsEvents.PromotionActivated("Popup");
        Application.OpenURL(PromoButton.url);
        Close();
    }

    public void CloseWithButton()
    {
        animator.SetTrigger("Close");
    }

    public void Close()
    {
        CancelInvoke("FreezeTime");
        Time.timeScale = 1.0f;
        gameObject.SetActive(false);
    }
}
