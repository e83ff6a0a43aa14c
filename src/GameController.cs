/*
 * Referees a two-player round. It waits until both players' playNotifier callbacks have fired,
 * compares their chosen skills, damages the loser and plays sounds through SoundManager. It then
 * clears the ready flags and fires the static turnNotifier so the players unlock for the next
 * round. Finally it checks for zero HP, and on a loss it shows a win sprite for the current
 * language, ends both players and loads the Menu scene after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
    [SerializeField]
    private GameObject player1;
    [SerializeField]
    private GameObject player2;
    [SerializeField]
    private Sprite[] winMessages;
    [SerializeField]
    private GameObject winMessage;
    [SerializeField]
    private GameObject soundManager;
    public delegate void TurnDelegate();
    /// <summary>
    /// This is static, so each PlayerController can hook its turn-unlock handler here from its own
    /// Start without a reference to this object.
    /// </summary>
    public static TurnDelegate turnNotifier;
    private PlayerController p1Controller;
    private PlayerController p2Controller;
    private bool p1Ready;
    private bool p2Ready;
    private SoundManager mixer;
    void Start()
    {
        p1Controller = player1.GetComponent<PlayerController>();
        p2Controller = player2.GetComponent<PlayerController>();
        p1Controller.playNotifier += player1Receiver;
        p2Controller.playNotifier += player2Receiver;
        PlayerController.playMacarena += easterEgg;
        mixer = soundManager.GetComponent<SoundManager>();
        mixer.battle();
    }

    void OnDestroy()
    {
        // playMacarena is static and outlives this scene, so the handler is removed here.
        PlayerController.playMacarena -= easterEgg;
    }

    void Update()
    {
       
        // verifyWinner must run before resetData, because turnNotifier makes each player null its
        // chosen skill.
        if(p1Ready && p2Ready)
        {
            verifyWinner();
            resetData();
            StartCoroutine(verifyEndGame());
        }
    }

    private void verifyWinner()
    {
        // At most one branch applies per round, so only one player can lose HP. Equal or unrelated
        // skills deal no damage.
        if (p1Controller.getSkillChosen().hasWeakness(p2Controller.getSkillChosen()))
        {
            p1Controller.lost(p2Controller.getSkillChosen().getDamage());
            mixer.fail1();
            mixer.combo2();
        }
        else if (p2Controller.getSkillChosen().hasWeakness(p1Controller.getSkillChosen()))
        {
            p2Controller.lost(p1Controller.getSkillChosen().getDamage());
            mixer.fail2();
            mixer.atk1();
        }
    }
    private IEnumerator verifyEndGame()
    {
        if(p1Controller.getCurrentHp() <= 0)
        {
            // Sprites 0–2 are player 1 wins and 3–5 are player 2 wins, one per language. With
            // English (index 1) and player 1 at 0 HP, this shows sprite 4.
            this.winMessage.GetComponent<SpriteRenderer>().sprite = winMessages[LanguageScript.languageIndex + 3];

            p1Controller.endGame();
            p2Controller.endGame();
            mixer.win2();
            mixer.lose1();
            yield return new WaitForSecondsRealtime(3f);
            new LoadScene().goToScene("Menu");
        }
        else if(p2Controller.getCurrentHp() <= 0)
        {
            this.winMessage.GetComponent<SpriteRenderer>().sprite = winMessages[LanguageScript.languageIndex];
            p1Controller.endGame();
            p2Controller.endGame();
            mixer.win1();
            mixer.lose2();
            yield return new WaitForSecondsRealtime(3f);
            new LoadScene().goToScene("Menu");
        }


    }

    private void player1Receiver()
    {
        this.p1Ready = true;
        
    }

    private void player2Receiver()
    {
        this.p2Ready = true;
    }

    private void resetData()
    {
        this.p1Ready = false;
        this.p2Ready = false;
        turnNotifier();
    }

    private void easterEgg()
    {
        soundManager.GetComponent<SoundManager>().macarena();
        
    }

}
