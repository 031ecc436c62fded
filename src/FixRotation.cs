/*
 * Keeps the world rotation captured in Awake, reapplying it after every frame's updates.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour
{
    private Quaternion rotation;

    private void Awake()
    {
        rotation = transform.rotation;
    }

    private void LateUpdate()
    {
        transform.rotation = rotation;
    }
}
