/*
 * Collects the fruitsHolder children into fruitsList during Awake and exposes this component
 * through the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    public GameObject fruitsHolder;

    public static GamePlayManager instance;

    [HideInInspector]
    public List<GameObject> fruitsList = new List<GameObject>();

    void Awake()
    {
        for (int i = 0; i < fruitsHolder.transform.childCount; i++)
        {
            fruitsList.Add(fruitsHolder.transform.GetChild(i).gameObject);
        }
    }

    void Start()
    {
        // Set in Start, so another script's Awake still sees the old value or null.
        instance = this;
    }

    void Update()
    {
  
    }
}
