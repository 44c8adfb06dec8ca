/*
 * Each time the object is enabled, starts its animator after a random delay of 0 to 1.9 seconds in
 * 0.1-second steps, so several copies fall out of step.
 */
using UnityEngine;
using System.Collections;

public class RobotPlay : MonoBehaviour
{

    Animator Myanim;

    void OnEnable()
    {
        Myanim = gameObject.GetComponent<Animator>();
        Myanim.enabled = false;
        int _RandomNum = Random.Range(0, 20);
        float _RandomFloat = _RandomNum / 10f;
        StartCoroutine(RandomStart(_RandomFloat));

    }

    IEnumerator RandomStart(float _Time)
    {
        yield return new WaitForSeconds(_Time);
        Myanim.enabled = true;
    }
}
