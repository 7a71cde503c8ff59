/*
 * Lets a player open one of three shop NPC menus. Every frame, Update checks the distance to each
 * NPC, shows that NPC's speech prompt when the player is within one unit on both axes, and tries
 * to open a menu; it then clears the interacting flag. Interacting sets that flag, so a press only
 * counts during the next Update's checks. When several NPCs are in reach, the first in the order
 * 1, 2, 3 is opened.
 */
using UnityEngine;
using Rewired;

public class Interaction : MonoBehaviour
{
    private O1Controller oldman1controller;
    private O2Controller oldman2controller;
    private O3Controller oldman3controller;

    public GameObject Oldman1;
    public GameObject Oldman2;
    public GameObject Oldman3;
    public GameObject SpeechOpenMenu_01;
    public GameObject SpeechOpenMenu_02;
    public GameObject SpeechOpenMenu_03;

    public int playerId;
    private Player player;
    public bool interacting;

    private bool inReach1;
    private bool inReach2;
    private bool inReach3;

    private float started;
    void Start()
    {
        oldman1controller = FindObjectOfType<O1Controller>();
        oldman2controller = FindObjectOfType<O2Controller>();
        oldman3controller = FindObjectOfType<O3Controller>();
}

    // Update is called once per frame
    void Update()
    {
        reachCheckOldman1();
        reachCheckOldman2();
        reachCheckOldman3();
        // Clearing the flag after the checks means one set by Interacting lasts through at most
        // one Update.
        interacting = false;
    }

    public void Interacting()
    {
        interacting = true;
    }
    
    void reachCheckOldman1()
    {
        float xdifference = transform.position.x - Oldman1.transform.position.x;
        float ydifference = transform.position.y - Oldman1.transform.position.y;

        // The reach area is a 2 by 2 square centred on the NPC. A player offset by (0.8, -1.2) is
        // out of reach because y is below -1.
        if (xdifference > 1 || xdifference < -1 || ydifference > 1 || ydifference < -1)
        {
            SpeechOpenMenu_01.SetActive(false);
            inReach1 = false;
        }
        else
        {
            SpeechOpenMenu_01.SetActive(true);
            inReach1 = true;
            // Called only while this NPC is in reach; openInv clears interacting once a menu
            // opens, so one press opens one menu.
            openInv();
        }
    }

    void reachCheckOldman2()
    {
        float xdifference = transform.position.x - Oldman2.transform.position.x;
        float ydifference = transform.position.y - Oldman2.transform.position.y;

        if (xdifference > 1 || xdifference < -1 || ydifference > 1 || ydifference < -1)
        {
            SpeechOpenMenu_02.SetActive(false);
            inReach2 = false;
        }
        else
        {
            SpeechOpenMenu_02.SetActive(true);
            inReach2 = true;
            openInv();
        }
    }

    void reachCheckOldman3()
    {
        float xdifference = transform.position.x - Oldman3.transform.position.x;
        float ydifference = transform.position.y - Oldman3.transform.position.y;

        if (xdifference > 1 || xdifference < -1 || ydifference > 1 || ydifference < -1)
        {
            SpeechOpenMenu_03.SetActive(false);
            inReach3 = false;
        }
        else
        {
            SpeechOpenMenu_03.SetActive(true);
            inReach3 = true;
            openInv();
        }
    }

    void openInv()
    {
        if (inReach1 && interacting == true)
        {
            interacting = false;
            oldman1controller.openInv(playerId);
        }
        else if (inReach2 && interacting == true)
        {
            interacting = false;
            oldman2controller.openInv(playerId);
        }
        else if (inReach3 && interacting == true)
        {
            interacting = false;
            oldman3controller.openInv(playerId);
        }
    }
}
