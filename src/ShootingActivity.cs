/*
 * Applies the effects of a raycast hit: barrels are hidden and replaced by a pooled debris effect,
 * other surfaces get a pooled bullet hole, and enemies get a green blood spray plus an
 * AquireDamage message. An enemy hit is stored in fields so that a close-range kick can send its
 * damage later through SendEnemyDamageSignal.
 */
using UnityEngine;

public class ShootingActivity
{
    public DamageManager.DamageType currentWeaponType;

    Vector3 _hittedPoint;
    Vector3 _Normal;
    GameObject objHitted;
    bool isKick;
    Vector3 plrPosition;

    public void ActivityBarrel(RaycastHit rayCastHit, Vector3 playerPosition)
    {
        GameObject BarrelGameObject = rayCastHit.collider.gameObject;
        Vector3 hittedPoint = rayCastHit.point;
        // The barrel is hidden, not destroyed, and recorded so LoadArea can restore it.
        GameObject go_BarrelExplosion = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.BARRELDEBRISPARTICLES, false);
        BarrelGameObject.SetActive(false);
        LoadArea.Instance.ListOfDestructedBarrels.Add(BarrelGameObject);
        go_BarrelExplosion.transform.position = hittedPoint;
        go_BarrelExplosion.SetActive(true);
    }

    public void ActivityOthers(RaycastHit rayCastHit, Vector3 playerPosition)
    {
        GameObject hittedObject = rayCastHit.collider.gameObject;
        Vector3 hittedPoint = rayCastHit.point;
        Vector3 Normal = rayCastHit.normal;
        GameObject go_PhaserBulletHole = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.BULLETHOLE, false);

        // The hole is offset 0.01 along the normal so it sits just in front of the surface, and it
        // faces outward.
        go_PhaserBulletHole.transform.position = hittedPoint + Normal * 0.01f;
        go_PhaserBulletHole.transform.LookAt(hittedPoint + Normal * 10f);
        go_PhaserBulletHole.SetActive(true);
    }

    public bool ActivityEnemy(RaycastHit rayCastHit, Vector3 playerPosition)
    {
        //play blood animation but deferred to when needed
        objHitted = rayCastHit.collider.gameObject;
        _hittedPoint = rayCastHit.point;
        _Normal = rayCastHit.normal;
        plrPosition = playerPosition;
        float distance = rayCastHit.distance;


        // Hits closer than 3 units count as a kick, and the caller sends its damage later; at
        // normal time speed there is a one-in-two chance of slowing time to 0.2.
        if (distance < 3f)
        {
            isKick = true;
            if (PlayerController.relativeTimeFactor == 1f)
            {

                if (Random.Range(0, 2) == 0)
                    TimeScaleEventManager.instance.SetTimeScale(0.2f);
            }
            return true;
        }
        else
        {
            isKick = false;

            // Farther hits take damage right away with the current weapon type.
            SendEnemyDamageSignal();
            return false;
        }
    }

    public void SendEnemyDamageSignal()
    {
        GameObject go_BloodAnimation = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.BLOODSPRAYGREEN, false);
        // The spray is placed 0.2 behind the surface and turned to face out along the normal.
        go_BloodAnimation.transform.position = _hittedPoint - _Normal * 0.2f;
        go_BloodAnimation.transform.LookAt(_hittedPoint + _Normal * 10f);
        go_BloodAnimation.SetActive(true);
        // isKick is cleared so that a later call without a new kick uses the weapon type.
        if (isKick)
        {
            isKick = false;
            DamageManager dm_kick = new DamageManager(plrPosition, _hittedPoint, DamageManager.DamageType.KICK);
            // With RequireReceiver, Unity logs an error if the hit object has no AquireDamage
            // handler.
            objHitted.SendMessage("AquireDamage", dm_kick, SendMessageOptions.RequireReceiver);
        }
        else
        {
            DamageManager dm = new DamageManager(plrPosition, _hittedPoint, currentWeaponType);
            objHitted.SendMessage("AquireDamage", dm, SendMessageOptions.RequireReceiver);
        }
    }
}
