/*
 * Shows each player's bubble while that player is within 3 units of this object in the x-y plane,
 * and hides it otherwise, checking every frame.
 */
using UnityEngine;

public class ShowInReach : MonoBehaviour
{
    public GameObject buble_1;
    public GameObject buble_2;
    public GameObject player_1;
    public GameObject player_2;

    private float threshold = 3f;

    // Start is called before the first frame update
    void Start()
    {
        buble_1.SetActive(false);
        buble_2.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pos_1 = player_1.gameObject.transform.position;
        Vector2 pos_2 = player_2.gameObject.transform.position;

        // Converting to Vector2 drops z. A player at an offset of (2, 2), about 2.83 away, sees
        // the bubble; one at (3, 1), about 3.16 away, does not. Exactly 3 still shows it.
        if(Vector2.Distance(pos_1, transform.position) > threshold)
        {
            buble_1.SetActive(false);
        }
        else
        {
            buble_1.SetActive(true);
        }

        if(Vector2.Distance(pos_2, transform.position) > threshold)
        {
            buble_2.SetActive(false);
        }
        else
        {
            buble_2.SetActive(true);
        }
    }
}
