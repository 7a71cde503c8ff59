using UnityEngine;

/// <summary>
/// Empty behaviour; bridge crossing is handled in DamageController by object name.
/// </summary>
public class Bridge : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
