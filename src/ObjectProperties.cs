/*
 * Returns its object to the pool slot named by ListIndex after a delay.
 */
using UnityEngine;

public class ObjectProperties : MonoBehaviour
{
    public TheGamePoolManager.PoolPropertyIndex ListIndex;

    void OnDisable()
    {
        // Drops any pending return once the object is disabled.
        CancelInvoke();
    }

    public void InvokeDestruction(int delay)
    {
        Invoke("DestroySelf", delay);
    }
    public void DestroySelf()
    {
        TheGamePoolManager.PutObjectInPool((int)ListIndex, gameObject);
    }
}
