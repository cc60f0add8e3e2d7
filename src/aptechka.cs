/*
 * Adds one life and refreshes the hearts text when this object collides with something tagged
 * aptechka. clives shows two or one heart, or, at zero lives, shows start, moves the object to the
 * origin, restores 3 lives and 0 points, and destroys all enemy-tagged objects. Start and Update
 * are empty, so all work comes from collisions.
 */
using UnityEngine;
using TMPro;


public class aptechka : MonoBehaviour
{
    public int score = 1;
    public float speed = 8f;
    public int lives = 3;

    public GameObject start;
    public Transform enemy;
    public float time;
    public gameControler gameController;
    public GameObject[] enemies;
    public TextMeshProUGUI livesdisplay;
    public TextMeshProUGUI scoredisplay;

    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("aptechka"))
        {
            lives += 1;
            clives();
        }
    }


    void clives()
    {
        // For 3 or more lives no branch matches, and the text stays as it was.
        if (lives == 2)
        {
            livesdisplay.text = "♡♡";
        }
        if (lives == 1)
        {
            livesdisplay.text = "♡";
        }
        if (lives == 0)
        {
            start.active = true;
            transform.position = new Vector2(0, 0);
            lives = 3;
            livesdisplay.text = "♡♡♡";
            score = 0;
            scoredisplay.text = "points:" + score.ToString();
            enemies = GameObject.FindGameObjectsWithTag("enemy");
            foreach (GameObject enemy in enemies)
            {
                Destroy(enemy);
            }
        }
    }
}
