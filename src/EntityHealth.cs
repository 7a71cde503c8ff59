/*
 * Holds an entity's current health value for other components to read.
 */
using UnityEngine;

public class EntityHealth : MonoBehaviour
{
    public float entityHealth;

}
