/*
 * On Awake, combines the meshes under this GameObject for static batching.
 */
using UnityEngine;

public class AwakeBatch : MonoBehaviour {
	
	void Awake () {
        StaticBatchingUtility.Combine(this.gameObject);
    }
}
