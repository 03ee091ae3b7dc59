/*
 * Links the "gunchange" and "bullet" child buttons to the main player's PlayerInput and shows the
 * current gun's ammo as "remaining/total" every frame, e.g. "12/90". A click sets the matching
 * button state to DOWN and calls UpdateInput at once.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using UnityEngine.UI;

public class AttackButtonControl : BaseInput
{
    Button switchGunBtn;
    Button addAmmoBtn;
    PlayerInput pi;
    Text bullets;
    

    // Use this for initialization
    void Start()
    {
        switchGunBtn = transform.Find("gunchange").GetComponent<Button>();
        addAmmoBtn = transform.Find("bullet").GetComponent<Button>();

        pi = GunBloodGameData.Instance.MainPlayer.GetComponent<PlayerInput>();
        bullets = transform.Find("bullet/num").GetComponent<Text>();

        switchGunBtn.onClick.AddListener(OnClickSwitchGunButton);
        addAmmoBtn.onClick.AddListener(OnClickAddAmmoButton);
    }

    void LateUpdate()
    {
        // While there is no gun info, this is skipped and the last text stays.
        if (GunBloodGameData.Instance.IGunInfo!=null)
        {
            bullets.text = GunBloodGameData.Instance.IGunInfo.CurrentAmmoRemain + "/" + GunBloodGameData.Instance.IGunInfo.TotalAmmo;
        }       
    }

    void OnClickSwitchGunButton()
    {
        pi.SwitchGunButton = ButtonState.DOWN;
        pi.UpdateInput();
    }

    void OnClickAddAmmoButton()
    {
        pi.AddAmmoButton = ButtonState.DOWN;
        pi.UpdateInput();
    }

}
