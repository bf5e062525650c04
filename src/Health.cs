using UnityEngine;
using UnityEngine.UI;


public class Health : MonoBehaviour
{
    public GameObject entity;
    Animator anim;
    private int health;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        //update the animator health
        if (entity.gameObject.tag == "Player")
        {           
            health = entity.GetComponent<PlayerController>().getHealth();
            // Player health runs 0–100, so 75 becomes 0.75.
            anim.SetFloat("health", ((float)health)/100);
        }
        else if (entity.gameObject.tag == "enemy")
        {
            // If the enemy has neither component, health keeps its last value.
            if (entity.GetComponent<EnemyMove>())
                health = entity.GetComponent<EnemyMove>().getHealth();
            else if (entity.GetComponent<ConstrctionWorker>())
                health = entity.GetComponent<ConstrctionWorker>().getHealth();

            // Enemy health runs 0–10, so 5 becomes 0.5.
            anim.SetFloat("health", ((float)health) / 10);
        }
    }
}
