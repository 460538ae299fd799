/*
 * Shows one weapon choice on screen. SetWeapon must run before Setup, which reads the weapon's
 * config to load its image and seed the bullet count. Clicking passes this button to the player's
 * weapon controller, and ActiveGun and DeactiveGun switch its look between selected and
 * unselected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonChangeGun : MonoBehaviour
{
    public Button buttonChange;
    public Image backgroundImage;
    public Image weaponImage;
    public Text currentBulletTxt;
    public Sprite activeSprite;
    public Sprite deactiveSprite;

    WeaponBehaviour weaponChange;

    int currentButllet;


    public int CurrentBullet
    {
        get
        {
            return currentButllet;
        }
        set
        {
            currentButllet = value;
            currentBulletTxt.text = currentButllet.ToString();
            // Zero or fewer bullets disables the button, so an empty weapon can't be chosen.
            buttonChange.interactable = currentButllet > 0;

        }
    }
    public void Setup()
    {
        ConfigWeaponRecord config = ConfigManager.configWeapon.GetRecord(weaponChange.weaponID);
        weaponImage.sprite = Resources.Load<Sprite>("image/Weapon/" + config.name);
        CurrentBullet = weaponChange.totalBullets;

        //CurrentBullet infinity bullet
        if (weaponChange.weaponID == 1)
        {
            currentBulletTxt.gameObject.SetActive(false);
        }
    }

    public void SetWeapon(WeaponBehaviour _weaponChange)
    {
        weaponChange = _weaponChange;
    }

    public void ChangeGun()
    {
        PlayerControl.instance.weaponController.ChangeGun(this ,true);
    }

    public void ActiveGun()
    {
        // The selected weapon's button stays unclickable whatever its ammo, and DeactiveGun
        // restores the ammo-based rule.
        buttonChange.interactable = false;
        backgroundImage.sprite = activeSprite;
        transform.localScale = Vector3.one;
        PlayerControl.instance.weaponController.currentWeapon = weaponChange;
    }

    public void DeactiveGun()
    {
        buttonChange.interactable = currentButllet > 0;
        backgroundImage.sprite = deactiveSprite;
        transform.localScale = Vector3.one * 0.8f;
    }

}
