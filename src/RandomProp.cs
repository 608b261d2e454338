/*
 * On Start, hides every object in props and shows one picked at random.
 */
using System;
using UnityEngine;

public class RandomProp : MonoBehaviour
{
    public GameObject[] props;

    public GameObject choosen;

    void Start()
    {
        for (int i = 0; i < props.Length; i++)
        {
            props[i].SetActive(false);
        }

        // The int Range excludes its maximum, so the index runs from 0 to Length-1; an empty array
        // makes this lookup throw.
        choosen = props[UnityEngine.Random.Range(0, props.Length)];

        choosen.SetActive(true);
    }
}
