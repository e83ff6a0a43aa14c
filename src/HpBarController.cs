/*
 * Drives an HP fill image from the parent PlayerController's hpNotifier, showing the received
 * value as a share of this bar's own maxPoints.
 */
using UnityEngine;
using UnityEngine.UI;
public class HpBarController : MonoBehaviour
{
    [SerializeField]
    private float maxPoints;
    [SerializeField]
    private Image currentBar;
    private float currentPoints;
    private PlayerController player;

    void Start()
    {
        this.player = GetComponentInParent<PlayerController>();
        this.player.hpNotifier += action;
        this.currentPoints = maxPoints;
        updateBar();
    }

    private void updateBar()
    {
        float fillAmount = currentPoints / maxPoints;
        if (fillAmount > 1f)
            fillAmount = 1f;
        else if(fillAmount < 0f)
            fillAmount = 0f;
        currentBar.fillAmount = fillAmount;
        // The fill is clamped to 0–1, so negative HP shows as empty. A full bar is red and fades
        // toward magenta as it empties.
        currentBar.color = Color.Lerp(Color.magenta, Color.red, fillAmount);
    }

    public void action(float valor)
    {
        this.currentPoints = valor;
        updateBar();
    }


    public float getPoints()
    {
        return this.currentPoints;
    }
}
