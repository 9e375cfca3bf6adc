using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game scene hub: the current weapon and its properties, the power counters, shared sounds and effects.
/// The scene creates it first, so its Awake runs before the scripts that read Instance in theirs.
/// </summary>
public class UniversalLinker : MonoBehaviour
{
    public static UniversalLinker Instance;

    public WeaponProperty Bullet_NormalProp, Bullet_LaserProp, Bullet_PhaserProp, Bullet_BlackRadionProp;
    public DamageManager.DamageType currentWeaponType;
    public WeaponProperty currentWeaponProperty;
    public List<DamageManager.DamageType> AvailableWeapons = new List<DamageManager.DamageType>();

    public ShootingController currentShootingCntrl;
    public WeaponAndFunctions mainPlrWpnAndFnctns;
    public AudioSource ShootingAudioSource;
    public TextMesh CurrentWeaponText;

    public GameObject PowerNumberGUI;
    public TextMesh GravitonNumberText, TimeWrapNumberText;

    public AudioClip BtnClickSound, TeleportSound, PickUpSound;
    public GameObject BlackRadiationObject;

    void Awake()
    {
        Instance = this;
    }

    public void SetWeapon(DamageManager.DamageType weaponType)
    {
        currentWeaponType = weaponType;
        if (weaponType == DamageManager.DamageType.LASER)
            currentWeaponProperty = Bullet_LaserProp;
        else if (weaponType == DamageManager.DamageType.ENERYBLAST)
            currentWeaponProperty = Bullet_PhaserProp;
        else if (weaponType == DamageManager.DamageType.BLACKRADIATION)
            currentWeaponProperty = Bullet_BlackRadionProp;
        else
            currentWeaponProperty = Bullet_NormalProp;

        ShootingAudioSource.clip = currentWeaponProperty.audioClip;
        MonsterAIParametersAndCommunication.thunderMatAnimator.myLineRenderer.SetWidth(currentWeaponProperty.width, currentWeaponProperty.width);
        // The flash stays visible for the delay, and no shot fires while it shows.
        mainPlrWpnAndFnctns.VisibilityTimer = currentWeaponProperty.DelayBetweenFire;
    }

    /// <summary>
    /// The weapon after the current one in AvailableWeapons, back to the first after the last.
    /// </summary>
    public DamageManager.DamageType SwitchWeapon()
    {
        int index = AvailableWeapons.IndexOf(currentWeaponType) + 1;
        if (index >= AvailableWeapons.Count)
            index = 0;
        return AvailableWeapons[index];
    }

    public void UpdatePowerNumberGUI()
    {
        GravitonNumberText.text = Constants.Instance.weaponsData.GravitonAvailable.ToString();
        TimeWrapNumberText.text = Constants.Instance.weaponsData.TimeWrapAvailable.ToString();
    }

    public void ShowHidePowerNumberGUI(bool show)
    {
        PowerNumberGUI.SetActive(show);
    }

    public void PlayBtnClickSound()
    {
        AudioSource.PlayClipAtPoint(BtnClickSound, Vector3.zero);
    }

    public void HideLineRendererObject()
    {
        MonsterAIParametersAndCommunication.thunderMatAnimator.gameObject.SetActive(false);
    }

    public void DebrisHitParticle(AudioSource source, Vector3 position)
    {
        GameObject dust = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.ROCKDEBRISPARTICLES, false);
        dust.transform.position = position;
        dust.SetActive(true);
        source.PlayOneShot(MonsterAIParametersAndCommunication.JumpSound);
    }
}
