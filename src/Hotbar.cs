/*
 * Uses the selected potion or ability for one player and runs their cooldowns. usePotion reads the
 * active potion name and counts from the player's PlayerInventory and asks the PotionController on
 * GameController to apply the effect. It then spawns a particle object and starts a cooldown that
 * drains and refills all three potion icons together. useAbility only handles dash: it sets a flag
 * on Abilities and starts a separate cooldown shown on dashSprite. Each cooldown flag blocks reuse
 * until its coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hotbar : MonoBehaviour
{
    /// <summary>
    /// Seconds for the potion cooldown. The fill grows by deltaTime divided by this value each
    /// frame, so 10 means about ten seconds; a value of 0 makes the first step infinite and ends
    /// the cooldown after one frame.
    /// </summary>
    public float potionCooldown = 10;
    public float abilityCooldown = 10;

    /// <summary>
    /// Passed to PotionController so the effect is applied to this player.
    /// </summary>
    public int playerIndex;

    private PlayerInventory playerInventory;
    private PotionController potionController;
    private Abilities abilities;

    public GameObject alertPopup;
    public Text alertPopupText;

    public GameObject healAnimation;
    public GameObject speedAnimation;
    public GameObject strengthAnimation;
    private GameObject particles;

    public Image healthSprite;
    public Image speedSprite;
    public Image strengthSprite;
    public Image dashSprite;

    private bool cooldownPot = false;
    private bool cooldownAbi = false;

    void Start()
    {
        playerInventory = GetComponent<PlayerInventory>();
        abilities = GetComponent<Abilities>();
        potionController = GameObject.Find("GameController").GetComponent<PotionController>();
        healthSprite.fillAmount = 1;
        speedSprite.fillAmount = 1;
        strengthSprite.fillAmount = 1;
    }

    public void usePotion()
    {
        // While a potion cooldown is running, the call does nothing and shows no alert.
        if (cooldownPot == false)
        {
            string activePotion = playerInventory.activePotion;


            if (activePotion == "heal")
            {
                if (playerInventory.healPotionAmount > 0)
                {
                    potionController.healPotion(playerIndex);
                    playerInventory.healPotionAmount--;
                    // All three icons empty together, since every potion type shares one cooldown.
                    healthSprite.fillAmount = 0;
                    speedSprite.fillAmount = 0;
                    strengthSprite.fillAmount = 0;
                    // Particles spawn at the player's position with z -1, and the cooldown
                    // coroutine keeps moving them along with the player.
                    Vector3 pos = new Vector3(transform.position.x, transform.position.y, -1);
                    particles = Instantiate(healAnimation, pos, Quaternion.identity);
                    StartCoroutine(potionCooldown1());
                }
                else
                {
                    StartCoroutine(noMore());
                }
            }
            else if (activePotion == "strength")
            {
                if (playerInventory.strengthPotionAmount > 0)
                {
                    potionController.strengthPotion(playerIndex);
                    playerInventory.strengthPotionAmount--;
                    healthSprite.fillAmount = 0;
                    speedSprite.fillAmount = 0;
                    strengthSprite.fillAmount = 0;
                    Vector3 pos = new Vector3(transform.position.x, transform.position.y, -1);
                    particles = Instantiate(strengthAnimation, pos, Quaternion.identity);
                    StartCoroutine(potionCooldown1());
                }
                else
                {
                    StartCoroutine(noMore());
                }
            }
            else if (activePotion == "speed")
            {
                if (playerInventory.speedPotionAmount > 0)
                {
                    potionController.speedPotion(playerIndex);
                    playerInventory.speedPotionAmount--;
                    healthSprite.fillAmount = 0;
                    speedSprite.fillAmount = 0;
                    strengthSprite.fillAmount = 0;
                    Vector3 pos = new Vector3(transform.position.x, transform.position.y, -1);
                    particles = Instantiate(speedAnimation, pos, Quaternion.identity);
                    StartCoroutine(potionCooldown1());
                }
                else
                {
                    StartCoroutine(noMore());
                }
            }
            else
            {
                // An empty or unrecognised active potion name shows the no-selection alert.
                StartCoroutine(noneSelected());
            }
        }
    }

    public void useAbility()
    {
        // Any active ability other than dash, or a call during a running ability cooldown, is
        // ignored without an alert.
        if (playerInventory.activeAbility == "dash" && cooldownAbi == false)
        {
            abilities.dash = true;
            StartCoroutine(abilityCooldown1());
        }
    }

    private IEnumerator noneSelected()
    {
        alertPopupText.text = "Aucune potion sélectionnée";
        alertPopup.SetActive(true);

        yield return new WaitForSeconds(2f);

        alertPopup.SetActive(false);
        alertPopupText.text = "";
    }

    private IEnumerator noMore()
    {
        alertPopupText.text = "Vous n'avez plus assez de potion";
        alertPopup.SetActive(true);

        yield return new WaitForSeconds(2f);

        alertPopup.SetActive(false);
        alertPopupText.text = "";
    }

    private IEnumerator potionCooldown1()
    {
        cooldownPot = true;
        float t = 0f;
        // Loops until t passes 1, so the last frame may overshoot; the fills are set to exactly 1
        // afterwards. With potionCooldown 10 at 60 frames per second, t grows by about 0.00167 per
        // frame and finishes after about 600 frames.
        while (t <= 1.0)
        {
            t += Time.deltaTime / potionCooldown;
            healthSprite.fillAmount = t;
            speedSprite.fillAmount = t;
            strengthSprite.fillAmount = t;
            // Relies on the particles object set by usePotion, which follows the player for the
            // whole cooldown and is not destroyed here.
            particles.transform.position = new Vector3(transform.position.x, transform.position.y, -1);
            yield return null;
        }
        healthSprite.fillAmount = 1;
        speedSprite.fillAmount = 1;
        strengthSprite.fillAmount = 1;
        cooldownPot = false;
    }

    private IEnumerator abilityCooldown1()
    {
        cooldownAbi = true;
        float t = 0f;
        while (t <= 1.0)
        {
            // Same timing as the potion cooldown, but using abilityCooldown and only the dash
            // icon.
            t += Time.deltaTime / abilityCooldown;
            dashSprite.fillAmount = t;
            yield return null;
        }
        dashSprite.fillAmount = 1;
        cooldownAbi = false;
    }
}
