/*
 * Base for creatures. Awake grabs the Animator, AudioSource and Rigidbody from its children and
 * collects every child Ability, linking each one back to this animal. Abilities are found by type
 * through an exact-type cache backed by a scan of the list. Each frame the optional map mark
 * follows the body, and the mark is destroyed along with the animal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Animal : MonoBehaviour
{
    public enum Side
    {
        Ally,
        Neutral,
        Enemie
    }

    public Side side;

    [HideInInspector]
    public List<Ability> abilities;

    protected Dictionary<Type, Ability> abilitiesDictionary;

    public Animator animator;
    public AudioSource audioSource;
    public Rigidbody rb;

    public GameObject mapMark;

    public float size;

    protected void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        audioSource = GetComponentInChildren<AudioSource>();
        rb = GetComponentInChildren<Rigidbody>();
        InitializeAbilities();
    }

    /// <summary>
    /// Sums the diagonal of each child renderer's world bounds, then scales by the animator's local
    /// x scale. Two renderers with bounds (1,2,2) give 3 + 3 = 6, and a scale of 0.5 gives 3.
    /// </summary>
    protected virtual void CalculateSize()
    {
        size = 0;
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer rend in renderers)
        {
            size += rend.bounds.size.magnitude;
        }
        size *= animator.transform.localScale.x;
    }

    /// <summary>
    /// The separate passes make sure every ability is linked and awakened before any AbilityStart
    /// runs.
    /// </summary>
    protected void InitializeAbilities()
    {
        abilities = new List<Ability>(GetComponentsInChildren<Ability>());
        foreach (Ability ability in abilities)
        {
            ability.animal = this;
        }
        abilitiesDictionary = new Dictionary<Type, Ability>();
        foreach (var ability in abilities)
        {
            // Only the first ability of each exact type is cached.
            if (!abilitiesDictionary.ContainsKey(ability.GetType()))
            {
                abilitiesDictionary.Add(ability.GetType(), ability);
            }
        }
        foreach (var ability in abilities)
        {
            ability.AbilityAwake();
        }
        foreach (var ability in abilities)
        {
            ability.AbilityStart();
        }
    }

    public T GetAbility<T>() where T : Ability
    {
        Ability result;
        if (abilitiesDictionary.TryGetValue(typeof(T), out result))
        {
            return result as T;
        }
        // Falls back to the first ability assignable to T and caches it. GetAbility<ItemAbility>()
        // with only a FloorAbility stores that FloorAbility under ItemAbility.
        foreach (Ability ability in abilities)
        {
            T item = ability as T;
            if (item != null)
            {
                abilitiesDictionary.Add(typeof(T), item);
                return item;
            }
        }
        return null;
    }

    public List<T> GetAbilities<T>() where T : Ability
    {
        List<T> abilityList = new List<T>();

        foreach (Ability ability in abilities)
        {
            T item = ability as T;
            if (item != null)
            {
                abilityList.Add(item);
            }
        }
        return abilityList;
    }

    protected virtual void Update()
    {
        if (mapMark != null)
        {
            mapMark.transform.position = transform.position.XZ(mapMark.transform.position);
            mapMark.transform.eulerAngles = transform.eulerAngles.Y();
        }
    }

    protected virtual void OnDestroy()
    {
        Destroy(mapMark);
    }
}
