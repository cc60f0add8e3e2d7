/*
 * Handlers for the menu buttons: quit, start play and a music toggle. The toggle swaps the icon on
 * music and flips isMusicaPlaying, and startgame reads that flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttons : MonoBehaviour
{

    public gameControler gameController;
    public GameObject start;
    public AudioSource musica;
    public bool isMusicaPlaying;

    public Sprite soundOn;
    public Sprite soundOff;
    public GameObject music;


    //method for QUIT button, quits the game 
    public void quitgame()
    {
        Application.Quit();
    }

    //method for Play button, enables game
    public void startgame()
    {
        if (isMusicaPlaying == true)
        {
            musica.Play();
        }

        // Hiding start is what lets Player and enemy begin updating. The enemy spawns at (20, 3).
        start.active = false;
        Instantiate(gameController.enemy, new Vector2(20, 3), Quaternion.identity);
    }


    public void changeMusica()
    {
        if (isMusicaPlaying == true)
        {
            music.GetComponent<Image>().sprite = soundOff;
            isMusicaPlaying = false;
            return;
        }
        music.GetComponent<Image>().sprite = soundOn;
        isMusicaPlaying = true;
    }
}
