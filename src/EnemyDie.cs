/*
 * Keeps an enemy's hit points: ApplyDamage subtracts each hit and, once they fall below zero,
 * sends EnemyCount(1) to the GameManager object, spawns EnemyDead at this pose and destroys the
 * enemy.
 */
using UnityEngine;

public class EnemyDie : MonoBehaviour
{
 
    public GameObject EnemyDead;
	
	public int Enemy_hp;
    // Use this for initialization
    void Start()
    {
       
    }
	
    // Update is called once per frame
    void Update()
    {
       
    }
    void ApplyDamage(int  damage)
    {
        Enemy_hp = Enemy_hp - damage;
        if (Enemy_hp < 0)
        {

            GameObject.Find("GameManager").SendMessage("EnemyCount", 1);
            Instantiate(EnemyDead, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
