/*
 * Frees a family member once every listed enemy has died. Start subscribes to each enemy's death
 * event, OnEnemyDeath counts the deaths, and Rescue drops the shield and turns on the member's
 * component, collider, physics and interaction.
 */
using UnityEngine;

public class RescueArea : MonoBehaviour
{
    public Enemy[] enemies;
    public GameObject shield;
    public FamilyMember memberToRescue;
    private int totalEnemies;
    private int killedEnemies;

	// Use this for initialization
	void Start ()
    {
        totalEnemies = enemies.Length;

        for (int i = 0; i < totalEnemies; i++)
        {
            enemies[i].onDeath += OnEnemyDeath;
        }
	}

    private void OnEnemyDeath(Enemy enemy)
    {
        // Unsubscribing here counts each enemy once. With an empty enemies array no death arrives,
        // so Rescue never runs.
        enemy.onDeath -= OnEnemyDeath;
        killedEnemies++;

        if(killedEnemies == totalEnemies)
        {
            Rescue();
        }   
    }

    private void Rescue()
    {
        shield.gameObject.SetActive(false);

        memberToRescue.enabled = true;
        memberToRescue.GetComponent<BoxCollider>().enabled = true;
        memberToRescue.GetComponent<Rigidbody>().isKinematic = false;
        memberToRescue.GetComponent<FamilyInteraction>().enabled = true;
    }
}
