/*
 * Drives a mana fill image from the parent PlayerController's manaNotifier, which fires at each
 * turn unlock, as a share of this bar's own maxPoints.
 */
using UnityEngine;
using UnityEngine.UI;
public class ManaBarController : MonoBehaviour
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
        this.player.manaNotifier += action;
        this.currentPoints = maxPoints;
        updateBar();
    }

    private void updateBar()
    {
        // With maxPoints 60 and a value of 36, the fill is 0.6 and the colour sits 60% of the way
        // from blue to cyan. Out-of-range ratios are clamped.
        float fillAmount = currentPoints / maxPoints;
        if (fillAmount > 1f)
            fillAmount = 1f;
        else if (fillAmount < 0f)
            fillAmount = 0f;
        currentBar.fillAmount = fillAmount;
        currentBar.color = Color.Lerp(Color.blue, Color.cyan, fillAmount);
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
