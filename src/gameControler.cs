using UnityEngine;

public class gameControler : MonoBehaviour
{

   public Player player;
   public GameObject enemy;
   public int scoreUntilNewEnemy;
   public GameObject aptechka;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Fires only at exactly zero, after Player has counted it down from 25 pickups; a starting
        // value below zero never triggers.
        if (scoreUntilNewEnemy == 0)
        {
            Instantiate(enemy, new Vector2(0, 0), Quaternion.identity);
            // The health kit lands at a random whole-number spot, x in -100..99 and y in -20..19.
            Instantiate(aptechka, new Vector2(Random.Range(-100, 100), Random.Range(-20, 20)), Quaternion.identity);


            scoreUntilNewEnemy = 25;
        }
    }
}
