/*
 * Component with empty Start and Update; it adds no behaviour.
 */
using UnityEngine;

public class Draletia : MonoBehaviour
{

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
