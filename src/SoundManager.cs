/*
 * Plays each sound by cloning its serialized AudioSource with Instantiate and playing the clone.
 * The menu, GameController and the easterEgg handler each start a sound with one call. Methods
 * ending in 1 or 2 use player 1's or player 2's sources.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource buttonClick, menuTrack, battleTrack, macarenaTrack, atkP1, atkP2, comboP1,
                        comboP2, failP1, failP2, winP1, winP2, loseP1, loseP2;

    public void click()
    {
        // The clone plays instead of the assigned source, so repeated calls stack overlapping
        // sounds rather than restarting one.
        Instantiate(buttonClick).Play();
    }

    public void menu()
    {
        Instantiate(menuTrack).Play();
    }

    public void battle()
    {
        Instantiate(battleTrack).Play();
    }

    public void macarena()
    {
        Instantiate(macarenaTrack).Play();
    }

    public void atk1()
    {
        Instantiate(atkP1).Play();
    }

    public void combo1()
    {
        Instantiate(comboP1).Play();
    }

    public void fail1()
    {
        Instantiate(failP1).Play();
    }

    public void win1()
    {
        Instantiate(winP1).Play();
    }
    public void lose1()
    {
        Instantiate(loseP1).Play();
    }

    public void atk2()
    {
        Instantiate(atkP2).Play();
    }

    public void combo2()
    {
        Instantiate(comboP2).Play();
    }

    public void fail2()
    {
        Instantiate(failP2).Play();
    }

    public void win2()
    {
        Instantiate(winP2).Play();
    }
    public void lose2()
    {
        Instantiate(loseP2).Play();
    }
}
