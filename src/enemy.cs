using UnityEngine;

/// <summary>
/// Chases the object tagged "Player"; it needs one in the scene at Start or target stays null.
/// </summary>
public class enemy : MonoBehaviour
{
    public Transform target;
    public float speed;
    public GameObject start;

    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>(); //to find our player

    }

    // Update is called once per frame
    void Update()
    {
        // Enemies freeze while the start menu is shown.
        if (start.active == false)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }

    }
}
