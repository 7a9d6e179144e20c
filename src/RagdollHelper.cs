/*
 * Serializable holder for a ragdoll's joints, rigidbodies and colliders under a root object. The
 * constructor freezes every rigidbody by making it kinematic, applying all constraints and turning
 * gravity off. TurnOn releases them and applies an explosion force with a radius of 100; the
 * overloads default to the root position and zero force.
 */
using UnityEngine;
using System;

[Serializable]
public class RagdollHelper
{
    public GameObject rootObject;

	public void TurnOn()
	{
		TurnOn (0f);
	}

	public void TurnOn(Vector3 explosionPosition, float explosionForce)
	{
		// All bodies are released and brought to rest before any force is added, so each one
		// starts from zero velocity.
		foreach(var rb in rbs)
		{
			rb.constraints = RigidbodyConstraints.None;
			rb.isKinematic = false;
			rb.useGravity = true;
			rb.velocity = Vector3.zero;
		}

		foreach(var rb in rbs)
		{
			rb.AddExplosionForce(explosionForce, explosionPosition, 100f);
		}
	}

	public void TurnOn(float explosionForce)
	{
		TurnOn (rootObject.transform.position, explosionForce);
	}

	public CharacterJoint[] joints;
	public Rigidbody[] rbs;
	public Collider[] colliders;

	public RagdollHelper(GameObject _rootObject)
    {
        rootObject = _rootObject;
        joints = rootObject.GetComponentsInChildren<CharacterJoint>();
        rbs = rootObject.GetComponentsInChildren<Rigidbody>();
        colliders = rootObject.GetComponentsInChildren<Collider>();


        foreach (var rb in rbs)
        {
			rb.isKinematic = true;
        	rb.constraints = RigidbodyConstraints.FreezeAll;
        	rb.useGravity = false;
		}
	}
}
