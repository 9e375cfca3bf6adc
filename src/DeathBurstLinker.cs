/*
 * Plays its audio and detaches from its parent, then five seconds later returns under MyParent at
 * the local origin and deactivates itself.
 */
using UnityEngine;

[AddComponentMenu("PrileTec/Add DeathBurstLinker")]
public class DeathBurstLinker : MonoBehaviour
{
    public Transform MyParent;

    void OnEnable()
    {
        audio.Play();
        transform.parent = null;
        Invoke("ReturnToParentAfterTimeOut", 5);
    }

    void ReturnToParentAfterTimeOut()
    {
        transform.parent = MyParent;
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
    }
}
