using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every ability an Animal gathers from its children. Active unless something has
/// deactivated it.
/// </summary>
public class Ability : MonoBehaviour
{
    public Animal animal;
    public int level;
    public bool active;
    public bool inMenu;

    private List<object> deactivators = new List<object>();

    /// <summary>
    /// True when the owner is the Player.
    /// </summary>
    public bool playerAbility
    {
        get { return animal is Player; }
    }

    public virtual void AbilityAwake()
    {
    }

    /// <summary>
    /// Activates the ability unless a deactivator was added first.
    /// </summary>
    public virtual void AbilityStart()
    {
        if (deactivators.Count == 0)
        {
            OnActivate();
        }
    }

    public virtual void UpdateLevel()
    {
    }

    protected virtual void OnActivate()
    {
        active = true;
    }

    protected virtual void OnDeactivate()
    {
        active = false;
    }

    protected virtual void Act()
    {
    }

    /// <summary>
    /// Remembers each deactivator once and deactivates the ability if it is active.
    /// </summary>
    public void AddDeactivator(object deactivator)
    {
        if (!deactivators.Contains(deactivator))
        {
            deactivators.Add(deactivator);
        }
        if (active)
        {
            OnDeactivate();
        }
    }

    public T GetAbility<T>() where T : Ability
    {
        return animal.GetAbility<T>();
    }

    public List<T> GetAbilities<T>() where T : Ability
    {
        return animal.GetAbilities<T>();
    }
}
