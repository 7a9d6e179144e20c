/*
 * In Awake, applies one material, picked with RandomItem from materials, to this object's
 * renderer; SetMaterial also records the choice in appliedMaterial. Nothing is applied when
 * materials is null or empty.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class RandomTexture : MonoBehaviour
{
    public Material[] materials;

    public Material appliedMaterial;

    private new Renderer renderer;

    void Awake()
    {
        renderer = GetComponent<Renderer>();

        if (materials != null && materials.Length > 0)
        {
            SetMaterial(materials.RandomItem());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMaterial(Material mat)
    {
        appliedMaterial = mat;
        renderer.material = mat;
    }
}
