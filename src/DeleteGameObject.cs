/*
 * Destroys either this object or, when it has one, its parent object on request.
 */
using UnityEngine;

public class DeleteGameObject : MonoBehaviour {
    public void DeleteThisGameObject() {
        Destroy(gameObject);
    }

    public void DeleteParentGameObject() {
        if (gameObject.transform.parent != null) {
            Destroy(gameObject.transform.parent.gameObject);
        }
    }
}
