/*
 * Tells the optional death listener, then destroys the enemy's whole object.
 */
using System;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Action<Enemy> onDeath;

    public void Die()
    {
        if (onDeath != null)
        {
            onDeath(this);
        }

        Destroy(gameObject);
    }
}
