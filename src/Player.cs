/*
 * Moves a 2D character with W, A, S and D while the start object is hidden, and keeps points and
 * lives from collisions. A square adds a point and lowers gameController.scoreUntilNewEnemy. A
 * wall sends the player back to the origin and costs a life, and a first-aid object adds a life
 * and is destroyed. Staying against an enemy costs a life each time the contact timer passes 0.6
 * seconds. Every change to lives goes through clives, which sets the hearts text and music pitch,
 * and at zero lives returns to the start screen and resets the round.
 */
using TMPro;
using UnityEngine;

public class Player : MonoBehaviour
{
    public int score=1;
    public float speed = 8f;
    public int lives=3;
    public TextMeshProUGUI scoredisplay;
    public TextMeshProUGUI livesdisplay;

    public GameObject start;
    public Transform enemy;
    public float time;
    public gameControler gameController;
    public GameObject[] enemies;

    public Animator anim;
    public AudioSource pointSound;
    public AudioSource hitHurtSn;
    public AudioSource Apteka;
    public AudioSource musica;

    


    void Update()
    {
        // Picking up an item at 3 lives makes lives 4, which clives does not display. This clamp
        // brings it back to 3 on the next frame.
        if(lives>3)
        {
            lives = 3;
        }

        // The start object being inactive marks play; while it is shown, input and walking
        // animation are ignored.
        if (start.active == false)
        {



            if (Input.GetKey(KeyCode.W))
            {
                // Scaling by Time.deltaTime gives units per second: at speed 8 and a 60 fps frame
                // of about 0.0167 s, a step is about 0.13 units. Holding two keys applies both
                // steps, so moves are diagonal.
                transform.Translate(new Vector2(0, 1) * speed * Time.deltaTime); 

            }

            if (Input.GetKey(KeyCode.A))
            {

                transform.Translate(new Vector2(-1, 0) * speed * Time.deltaTime);

            }

            if (Input.GetKey(KeyCode.D))
            {

                transform.Translate(new Vector2(1, 0) * speed * Time.deltaTime);

            }

            if (Input.GetKey(KeyCode.S))
            {

                transform.Translate(new Vector2(0, -1) * speed * Time.deltaTime);

            }

            //animation for walking

            if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.D))
            {
                anim.SetBool("walk", true);
            }
            else
            {
                anim.SetBool("walk", false);
            }
        }
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("square"))
        {
            pointSound.Play();
            score += 1;
            scoredisplay.text = "points:" + score.ToString();

            // When this counter reaches 0, gameControler spawns an enemy and an item and sets it
            // back to 25.
            gameController.scoreUntilNewEnemy--;

        }

        if (collision.gameObject.CompareTag("Wall1"))
        {
            transform.position = new Vector2(0, 0);
            lives -= 1;
            clives();
        }

        if (collision.gameObject.CompareTag("aptechka"))
        {
            Apteka.Play();
            lives += 1;
            clives();
            Destroy(collision.gameObject);
        }
        // This runs after the tag checks, so it fires on every collision, whatever was hit.
        anim.SetTrigger("get hit");
    }

    //updating the lives display and music depending on the number of lives
    void clives()
    {
        if (lives == 3)
        {
            musica.pitch = 1f;
            livesdisplay.text = "♡♡♡";
        }
        if (lives == 2)
        {
            musica.pitch = 1f;
            livesdisplay.text = "♡♡";
        }
        if (lives == 1)
        {
            // The music speeds up by a quarter when only one life is left.
            musica.pitch = 1.25f;
            livesdisplay.text = "♡";
        }
        if (lives == 0)
        {
            // Stopping here means Play restarts the track from the beginning, at pitch 1.
            musica.Stop();
            musica.pitch = 1f;
            // Showing start again stops movement here and in enemy until Play hides it.
            start.active = true;
            transform.position = new Vector2(0, 0);
            lives = 3;
            livesdisplay.text = "♡♡♡";

            score = 0;
            scoredisplay.text = "points:" + score.ToString();
            // Clearing every enemy means the next Play begins with only the single enemy that
            // startgame spawns.
            enemies = GameObject.FindGameObjectsWithTag("enemy");
            foreach (GameObject enemy in enemies)
            {
                Destroy(enemy);
            }
        }
    }


    void OnCollisionStay2D(Collision2D collision)
    {
        // The timer grows during any ongoing contact and is reset only after an enemy hit. At 60
        // fps a continuous touch costs a life about every 37 frames.
        time += Time.deltaTime;
        if (collision.gameObject.CompareTag("enemy"))
        {
            // Not restarted while it plays, so a long touch gives whole hurt sounds.
            if (!hitHurtSn.isPlaying)
            {
                hitHurtSn.Play();
            }
            if (time > 0.6)
            {
                lives -= 1;
                clives();
                time = 0f;
            }
        }
    }
}
