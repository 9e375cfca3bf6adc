/*
 * Plays the attack1 animation on a loop from the start.
 */
using UnityEngine;

public class MonsterAnimationPlay : MonoBehaviour
{

    void Start()
    {
        animation["attack1"].wrapMode = WrapMode.Loop;
        animation.Play("attack1");
    }
}
