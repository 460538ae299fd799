/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class NewBehaviourScript : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
      
    }
}
