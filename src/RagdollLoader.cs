/*
 * Replaces this object with a ragdoll copy posed to match it. Load spawns the ragdoll prefab at
 * this transform under the same parent and copies each transform's position, rotation and scale.
 * It then deactivates this object and returns the last transform whose name contains "Hips" or
 * "hips". ExplosionLoad and PunchLoad then push the new model's rigidbodies.
 */
using UnityEngine;

public class RagdollLoader : MonoBehaviour
{
    public GameObject ragdoll;
    public GameObject newModel;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

	public Transform Load()
    {
	    newModel = Instantiate(ragdoll, transform.position, transform.rotation);
	    newModel.transform.parent = transform.parent;

        Transform[] oldObjects = GetComponentsInChildren<Transform>();
        Transform[] newObjects = newModel.GetComponentsInChildren<Transform>();

		Transform hips = null;

        // Transforms are paired by their position in GetComponentsInChildren order. Both
        // hierarchies must therefore list matching bones in the same order, and the ragdoll needs
        // at least as many transforms as this object.
        for (int i = 0; i < oldObjects.Length; i++)
        {
            newObjects[i].position = oldObjects[i].position;
            newObjects[i].rotation = oldObjects[i].rotation;
            newObjects[i].localScale = oldObjects[i].localScale;

			if (newObjects[i].name.Contains ("Hips") || newObjects[i].name.Contains ("hips"))
            {
				hips = newObjects[i];
            }
        }
       
        gameObject.SetActive(false);

		return hips;
    }

	public void ExplosionLoad(Vector3 explosionPosition, float explosionForce)
    {
		Load ();

		var rbs = newModel.GetComponentsInChildren<Rigidbody> ();

        foreach (var rb in rbs)
        {
			rb.AddExplosionForce(explosionForce, explosionPosition, 100f);
        }
    }

	public void PunchLoad(Vector3 explosionPosition, float explosionForce)
	{
		var hips = Load ();
		
		if (hips != null)
		{
			var rb = hips.GetComponent<Rigidbody>();
			
			if (rb != null)
			{
				// Sets a speed of explosionForce directly away from the point: hips at (0,1,0),
				// point (0,1,-2) and force 5 give a velocity of (0,0,5).
				rb.velocity = (hips.position - explosionPosition).normalized * explosionForce;
			}
		}
	}
}
