/*
 * Forces the z position back to 0 after every frame's updates.
 */
using UnityEngine;

public class LockZAxis : MonoBehaviour
{
    private void LateUpdate()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }
}
